/*
 * Gathers the app's back-end calls behind one view model. Nearly every public method wraps a
 * single ApiService request, passing two route strings and either a body model or a query string
 * built by interpolation. The one flow with several steps is the subscribe command. It fetches the
 * current user's profile and posts a SubscribeModel. It then replaces the locally cached
 * RegisterModel in SQLite and pops the modal page. DetectLanguage runs from the constructor and
 * loads the stored AppSetting that the command later reads to choose Arabic or English toasts.
 * Besides the command properties, AppLanguage is the only state the view model keeps.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LifeStyle.Models;
using LifeStyle.Services;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using Xamarin.Forms;
using LifeStyle.Views.User;

namespace LifeStyle.ViewModels
{
    /// <summary>
    /// Shared view model for the app's pages. Every back-end wrapper here catches all exceptions
    /// and returns false, an empty list or a new model instead (GetWaterSetting: null), so callers
    /// never see a thrown error.
    /// </summary>
    public class AllViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Loaded from SQLite by DetectLanguage. SubcribePackage compares its language with "ar" to pick the
        /// Arabic or the English toast.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public Command AddFoodCommand { get; set; }
        public Command MissedFoodCommand { get; set; }
        public Command NotificationFoodCommand { get; set; }
        public Command EnsureFoodCommand { get; set; }
        public Command SubcribeCommand { get; set; }
        /// <summary>
        /// Builds the subscribe command before reading the language, so a failure while reading the
        /// language cannot leave the command unset. The outer catch swallows anything else, so
        /// constructing the view model never throws.
        /// </summary>
        public AllViewModel()
        {
            try
            {
                SubcribeCommand = new Command(SubcribePackage);
                DetectLanguage();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Command handler for subscribing to a package. obj is the bound package and must be a
        /// JoinModel; otherwise the cast throws and the catch ends the call with no toast. Because
        /// the handler is async void, the Command gets no Task back, and the surrounding catch is
        /// what keeps errors from escaping.
        /// </summary>
        async void SubcribePackage(object obj)
        {
            try
            {
                var selectedPackage = (JoinModel)obj;
                // If the request fails, the wrapper gives a new RegisterModel rather than null. So
                // the Id check below, more than the null check, decides whether the user is
                // treated as logged in.
                var UserProfile = await GetUserProfile(App.UserId);
                if (UserProfile != null)
                {
                    // A profile without an Id takes the same path as a null profile: the main page
                    // becomes LoginPage and a login toast shows.
                    if (!string.IsNullOrEmpty(UserProfile.Id))
                    {
                        // Copies the package id, consultant id, question count and the Daily,
                        // Weekly and Monthly values straight from the JoinModel, with nothing
                        // computed.
                        SubscribeModel subscribeModel = new SubscribeModel()
                        {
                            PackageId = selectedPackage.Id,
                            UserId = App.UserId,
                            NoOfQuestions = selectedPackage.NoOfQuestions,
                            ConsultantId = selectedPackage.ConsultId,
                            Daily = selectedPackage.Daily,
                            Monthly = selectedPackage.Monthly,
                            Weekly = selectedPackage.Weekly
                        };
                        // Overload resolution picks the Task<bool> SubcribePackage(SubscribeModel)
                        // further down, not this handler, because SubscribeModel is a closer match
                        // than object. That wrapper returns false both when the server refuses and
                        // when the request throws, so either case shows the already-subscribed
                        // toast.
                        if (await SubcribePackage(subscribeModel))
                        {
                            // AppLanguage is null only if DetectLanguage failed on its first run.
                            // In that case this line throws, and the catch skips every remaining
                            // step, including the cache update.
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast("تم الأشتراك بنجاح", TimeSpan.FromSeconds(2));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("Subscribe Successfully", TimeSpan.FromSeconds(2));
                            }

                            // The cached user is rebuilt rather than updated. The RegisterModel
                            // table is dropped, then a new record is built from the server profile
                            // with the subscription flag set and the package's consultant id.
                            // Later reads of the local record then see the active subscription.
                            SqliteService.DropTable<RegisterModel>();
                            // Only the fields listed here are copied from the profile; any other
                            // RegisterModel field keeps the value a new instance has.
                            var registerModel = new RegisterModel()
                            {
                                Weight = UserProfile.Weight,
                                Id = UserProfile.Id,
                                Photo = UserProfile.Photo,
                                UserName = UserProfile.UserName,
                                Email = UserProfile.Email,
                                Address = UserProfile.Address,
                                PhoneNumber = UserProfile.PhoneNumber,
                                activeSubscriper = true,
                                currentConsultantId = selectedPackage.ConsultId
                            };
                            // Passed by ref, so SqliteService may assign back to registerModel.
                            SqliteService.Insert(ref registerModel);
                            // The modal is popped only after a successful subscribe and the cache
                            // write; on the already-subscribed path the modal stays open.
                            await Application.Current.MainPage.Navigation.PopModalAsync();
                        }
                        else
                        {
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast("انت بالفعل مشترك", TimeSpan.FromSeconds(2));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("You Already Subscribed", TimeSpan.FromSeconds(2));
                            }
                        }
                    }
                    else
                    {
                        // The main page is swapped before the toast shows, and this toast lasts
                        // one second instead of the two used after a subscribe attempt.
                        Application.Current.MainPage = new LoginPage();
                        if (AppLanguage.language.Equals("ar"))
                        {
                            UserDialogs.Instance.Toast("يجب التسجيل", TimeSpan.FromSeconds(1));
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Must Login", TimeSpan.FromSeconds(1));
                        }
                    }
                }
                else
                {
                    // Handled the same way as the empty-Id case above.
                    Application.Current.MainPage = new LoginPage();
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب التسجيل", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Login", TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Returns the server's boolean. A refused save and a failed request both give false, so
        /// callers cannot tell them apart.
        /// </summary>
        public async Task<bool> SaveWeight(WieghtModel wieghtModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<bool, WieghtModel>(wieghtModel, "Consultant", "WeightStatstic");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Arguments are interpolated into the query as written, so month 3 becomes month=3 with no
        /// zero padding.
        /// </summary>
        public async Task<List<WieghtModel>> GetWeightRecords(string UserId, int month,int year)
        {
            try
            {
                return await ApiService.GetOneWithoutData<List<WieghtModel>>("Consultant", $"WeightStatsticList?userId={UserId}&month={month}&year={year}");
            }
            catch (Exception)
            {
                return new List<WieghtModel>();
            }
        }
        /// <summary>
        /// On failure the caller gets an empty ResponseRegisterUser rather than null, so it has to
        /// inspect the response's contents instead of testing for null.
        /// </summary>
        public async Task<ResponseRegisterUser> RegisterUser(RegisterModel registerModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<ResponseRegisterUser, RegisterModel>(registerModel, "Account", "Register");
            }
            catch (Exception)
            {
                return new ResponseRegisterUser();
            }
        }
        /// <summary>
        /// LoginUser, ForgetPassword, ResetPassword and EditProfile follow the same pattern as
        /// RegisterUser and differ only in body type and route string; ResetPassword posts to
        /// SetPassword.
        /// </summary>
        public async Task<ResponseRegisterUser> LoginUser(LoginModel loginModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<ResponseRegisterUser, LoginModel>(loginModel, "Account", "Login");
            }
            catch (Exception)
            {
                return new ResponseRegisterUser();
            }
        }
        public async Task<ResponseRegisterUser> ForgetPassword(ForgetPasswordModel forgetPassword)
        {
            try
            {
                return await ApiService.GetOneWithPost<ResponseRegisterUser, ForgetPasswordModel>(forgetPassword, "Account", "ForgetPassword");
            }
            catch (Exception)
            {
                return new ResponseRegisterUser();
            }
        }
        public async Task<ResponseRegisterUser> ResetPassword( VerifivcationModel verifivcationModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<ResponseRegisterUser, VerifivcationModel>(verifivcationModel, "Account", "SetPassword");
            }
            catch (Exception)
            {
                return new ResponseRegisterUser();
            }
        }
        public async Task<ResponseRegisterUser> EditProfile(RegisterModel registerModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<ResponseRegisterUser, RegisterModel>(registerModel, "Account", "EditProfile");
            }
            catch (Exception)
            {
                return new ResponseRegisterUser();
            }
        }
        /// <summary>
        /// A failed call gives an empty WaterSettingModelVM. SaveDailyWaterQuantity below returns
        /// the same type for the AddRecord route.
        /// </summary>
        public async Task<WaterSettingModelVM> SaveWaterSetting(WaterSettingModel waterSettingModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<WaterSettingModelVM, WaterSettingModel>(waterSettingModel, "Settings", "AddSetting");
            }
            catch (Exception)
            {
                return new WaterSettingModelVM();
            }
        }
        /// <summary>
        /// Uses GetDataWithoutLoading, unlike most reads here, which use GetOneWithoutData.
        /// A failed call gives null, so that HomePage stores no setting.
        /// </summary>
        public async Task<WaterSettingModel> GetWaterSetting(string userId)
        {
            try
            {
                return await ApiService.GetDataWithoutLoading<WaterSettingModel>("Settings", $"GetSetting?userId={userId}");
            }
            catch (Exception)
            {
                return null;
            }
        }
        public async Task<WaterSettingModelVM> SaveDailyWaterQuantity(WaterListDurations waterListDurations)
        {
            try
            {
                return await ApiService.GetOneWithPost<WaterSettingModelVM, WaterListDurations>(waterListDurations, "Settings", "AddRecord");
            }
            catch (Exception)
            {
                return new WaterSettingModelVM();
            }
        }
        /// <summary>
        /// Although this is a read, it and the other Settings list reads send their filter as a
        /// posted body rather than a query string.
        /// </summary>
        public async Task<GetDailyWaterDrinkVM> GetDailyWaterDrink(GetDailyWaterDrink getDailyWaterDrink)
        {
            try
            {
                return await ApiService.GetOneWithPost<GetDailyWaterDrinkVM, GetDailyWaterDrink>(getDailyWaterDrink, "Settings", "GetDailyWaterRecord");
            }
            catch (Exception)
            {
                return new GetDailyWaterDrinkVM();
            }
        }
        public async Task<WaterListDurationsVM> GetUserListRecord(GetUserListRecord getUserListRecord)
        {
            try
            {
                return await ApiService.GetOneWithPost<WaterListDurationsVM, GetUserListRecord>(getUserListRecord, "Settings", "GetUserListRecord");
            }
            catch (Exception)
            {
                return new WaterListDurationsVM();
            }
        }
        /// <summary>
        /// Returns a WaterListDurationsVM, the same type GetUserListRecord uses, even though it
        /// posts a TotalCaloriesVM.
        /// </summary>
        public async Task<WaterListDurationsVM> SendDailyActivitiesList(TotalCaloriesVM totalCaloriesVM)
        {
            try
            {
                return await ApiService.GetOneWithPost<WaterListDurationsVM, TotalCaloriesVM>(totalCaloriesVM, "Settings", "AddActivityCalleroy");
            }
            catch (Exception)
            {
                return new WaterListDurationsVM();
            }
        }
        public async Task<TotalCaloriesVM> GetDailyActivitiesList(GetDailyWaterDrink getDailyWaterDrink)
        {
            try
            {
                return await ApiService.GetOneWithPost<TotalCaloriesVM, GetDailyWaterDrink>(getDailyWaterDrink, "Settings", "GetActivityCalleroyList");
            }
            catch (Exception)
            {
                return new TotalCaloriesVM();
            }
        }
        /// <summary>
        /// The only post here that goes through GetOneWithOutLoading; false means either a refused
        /// save or a failed request.
        /// </summary>
        public async Task<bool> SaveOneActivity(GenericModel genericModel)
        {
            try
            {
                return await ApiService.GetOneWithOutLoading<bool, GenericModel>(genericModel, "Settings", "AddCurrentActivityCalleroy");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Takes a GetUserListRecord as its filter, unlike GetDailyActivitiesList, which takes a
        /// GetDailyWaterDrink.
        /// </summary>
        public async Task<TotalCaloriesVM> GetDailyActivitiesListByMonth(GetUserListRecord getUserListRecord)
        {
            try
            {
                return await ApiService.GetOneWithPost<TotalCaloriesVM, GetUserListRecord>(getUserListRecord, "Settings", "GetActivityCalleroyListByMonth");
            }
            catch (Exception)
            {
                return new TotalCaloriesVM();
            }
        }
        /// <summary>
        /// GetAboutUs, GetTermsAndConditions and GetPrivacy share GenericSetting and differ only in
        /// the route string, which is used exactly as written, casing included.
        /// </summary>
        public async Task<GenericSetting> GetAboutUs()
        {
            try
            {
                return await ApiService.GetOneWithoutData<GenericSetting>("Settings", "About");
            }
            catch (Exception)
            {
                return new GenericSetting();
            }
        }
        public async Task<GenericSetting> GetTermsAndConditions()
        {
            try
            {
                return await ApiService.GetOneWithoutData<GenericSetting>("Settings", "Terms");
            }
            catch (Exception)
            {
                return new GenericSetting();
            }
        }
        public async Task<GenericSetting> GetPrivacy()
        {
            try
            {
                return await ApiService.GetOneWithoutData<GenericSetting>("Settings", "privcy");
            }
            catch (Exception)
            {
                return new GenericSetting();
            }
        }
        /// <summary>
        /// The subscribe command also calls this. On failure it returns a new RegisterModel rather
        /// than null, so callers check the Id.
        /// </summary>
        public async Task<RegisterModel> GetUserProfile(string UserId)
        {
            try
            {
                return await ApiService.GetOneWithoutData<RegisterModel>("Consultant", $"GetUserData?userId={UserId}");
            }
            catch (Exception)
            {
                return new RegisterModel();
            }
        }
        public async Task<List<DoctorModel>> GetConsultants()
        {
            try
            {
                return await ApiService.GetOneWithoutData<List<DoctorModel>>("Consultant", $"GetConsultants");
            }
            catch (Exception)
            {
                return new List<DoctorModel>();
            }
        }

        /// <summary>
        /// Uses the same route as GetConsultants but goes through GetDataWithoutLoading; both give
        /// an empty list on failure.
        /// </summary>
        public async Task<List<DoctorModel>> CheckConsultants()
        {
            try
            {
                return await ApiService.GetDataWithoutLoading<List<DoctorModel>>("Consultant", $"GetConsultants");
            }
            catch (Exception)
            {
                return new List<DoctorModel>();
            }
        }
        /// <summary>
        /// consultantId is placed into the query as given, with no encoding.
        /// </summary>
        public async Task<DoctorModel> GetConsultantById(string consultantId)
        {
            try
            {
                return await ApiService.GetOneWithoutData<DoctorModel>("Consultant", $"GetConsultant?id={consultantId}");
            }
            catch (Exception)
            {
                return new DoctorModel();
            }
        }
        public async Task<List<FoodModel>> GetProgramByUserId(string userId)
        {
            try
            {
                return await ApiService.GetOneWithoutData<List<FoodModel>>("Consultant", $"GetProgramByUserId?userId={userId}");
            }
            catch (Exception)
            {
                return new List<FoodModel>();
            }
        }
        /// <summary>
        /// The command handler above reaches this method through overload resolution; any exception
        /// turns into false.
        /// </summary>
        public async Task<bool> SubcribePackage(SubscribeModel subscribeModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<bool, SubscribeModel>(subscribeModel, "Consultant", $"UserSubscripe");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// A null consaltantId interpolates as an empty string, giving consultId= with no value.
        /// UserId u1 with id 5 gives userId=u1&amp;consultId=5.
        /// </summary>
        public async Task<List<DoctorQuestionsModel>> GetDoctorQuestions(string UserId, int? consaltantId)
        {
            try
            {
                return await ApiService.GetOneWithoutData<List<DoctorQuestionsModel>>("Consultant", $"GetConsultantQuestions?userId={UserId}&consultId={consaltantId}");
            }
            catch (Exception)
            {
                return new List<DoctorQuestionsModel>();
            }
        }
        public async Task<bool> SendDoctorQuestions(SendDoctorQuestionsModel sendDoctorQuestionsModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<bool, SendDoctorQuestionsModel>(sendDoctorQuestionsModel, "Consultant", $"AnswerConsultantQuestions");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The same null rule applies here: a null id produces Id= in the query.
        /// </summary>
        public async Task<DoctorModel> GetDoctorDetails(int? consaltantId)
        {
            try
            {
                return await ApiService.GetOneWithoutData<DoctorModel>($"Consultant", $"GetConsultApi?Id={consaltantId}");
            }
            catch (Exception)
            {
                return new DoctorModel();
            }
        }
        /// <summary>
        /// Returns the server's boolean, or false if the post throws.
        /// </summary>
        public async Task<bool> SendMessage(SupportModel supportModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<bool, SupportModel>(supportModel, "Settings", "CustomerSupport");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Gives an empty list on failure, so an empty history and a failed request look the same
        /// to the caller.
        /// </summary>
        public async Task<List<SubscriptionModel>> GetSubscriptionsHistory(string userId)
        {
            try
            {
                return await ApiService.GetOneWithoutData<List<SubscriptionModel>>($"Consultant", $"GetUserSubscripes?UserId={userId}");
            }
            catch (Exception)
            {
                return new List<SubscriptionModel>();
            }
        }
        /// <summary>
        /// Posts the whole FoodModel and returns the server's boolean, or false on any exception.
        /// </summary>
        public async Task<bool> SendStatusFood(FoodModel foodModel)
        {
            try
            {
                return await ApiService.GetOneWithPost<bool, FoodModel>(foodModel, "Consultant", "Programmealhistory");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Uses the lowercase "account" route, unlike the "Account" used by the other account
        /// calls.
        /// </summary>
        public async Task<ResponseModel> GetImages(DeviceInfo deviceInfo)
        {
            try
            {
                return await ApiService.GetOneWithPost<ResponseModel,DeviceInfo>(deviceInfo, "account", "AppImages");
            }
            catch (Exception)
            {
                return new ResponseModel();
            }
        }
        /// <summary>
        /// Uses the variant with neither a body nor loading. A failed request gives false, so a
        /// true result can only come from the server.
        /// </summary>
        public async Task<bool> LogOut(string userId)
        {
            try
            {
                return await ApiService.GetOneWithoutDataWithoutLoading<bool>("Account", $"logout?userId={userId}");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Both values are interpolated as given: userId u1 with langApp en gives
        /// ChangeLangApp?userId=u1&amp;langApp=en.
        /// </summary>
        public async Task<bool> ChangeLangApp(string userId,string langApp)
        {
            try
            {
                return await ApiService.GetOneWithoutDataWithoutLoading<bool>("Account", $"ChangeLangApp?userId={userId}&langApp={langApp}");
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// When called without an argument, CallerMemberName fills propertyName with the calling
        /// member's name. The null-conditional invoke makes the call a no-op when nothing is
        /// subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Reads the single stored AppSetting; with none stored the language reads as Arabic, as on
        /// the pages. On any error AppLanguage keeps its previous value, which is null the first time.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>() ?? new AppSetting { language = "ar" };
            }
            catch (Exception)
            {
            }
        }
    }
}
