/*
 * Drives the sign-in screen. The constructor picks the Arabic or English form from the stored
 * AppSetting. The login handler reads whichever form is visible, validates it and calls
 * AllViewModel.LoginUser. On success it replaces the locally stored RegisterModel row with the
 * returned user, sets App.UserId and switches the app's main page to HomePage. Browsing without an
 * account clears App.UserId and drops any stored user, water and calorie tables before opening
 * HomePage. The other handlers open the registration and forgot-password pages modally, and the
 * back button ends the app.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views.User.Register;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using LifeStyle.ViewModels;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginPage : ContentPage
    {
        #region @@ Properites @@
        /// <summary>
        /// Holds the AppSetting last read by DetectLanguage. It stays null when nothing is stored
        /// or when the read throws.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        #endregion
   
        #region @@ Constructor @@
        public LoginPage()
        {
            try
            {
	            InitializeComponent();
                // LoginClicked casts BindingContext back to AllViewModel, so it must stay that
                // type. DetectLanguage runs after InitializeComponent because it sets named stacks
                // and labels that exist only once the XAML is loaded. Any exception here is
                // swallowed and leaves the page partly set up.
                BindingContext = new AllViewModel();
                DetectLanguage();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region @@ Events @@
        private async void ForgetPassword(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushModalAsync(new ForgetPasswordPage());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Enters the app as a guest. It wipes the locally saved profile data so that HomePage
        /// starts without a signed-in user.
        /// </summary>
        private void BrowseApp(object sender, EventArgs e)
        {
            try
            {
                // An empty string, not null, is what marks that no user is signed in. LoginClicked
                // later overwrites it with the server's id.
                App.UserId = "";
                // Each table is cleared in its own try block. A failure on one table does not stop
                // the others or the switch to HomePage.
                try
                {
                    // If GetOneObject returns null, reading Id throws and the empty catch skips
                    // the drop. The table is also kept when the stored Id is empty.
                    if(!string.IsNullOrEmpty(SqliteService.GetOneObject<RegisterModel>().Id))
                    {
                        SqliteService.DropTable<RegisterModel>();
                    }
                }
                catch
                {
                }

                try
                {
                    if(SqliteService.GetOneObject<WaterSettingModel>() != null)
                    {
                        SqliteService.DropTable<WaterSettingModel>();
                    }
                }
                catch
                {
                }
                try
                {
                    if(SqliteService.GetOneObject<CaloryCalculatorModel>() != null)
                    {
                        SqliteService.DropTable<CaloryCalculatorModel>();
                    }
                }
                catch
                {
                }
                try
                {
                    if (SqliteService.GetOneObject<WaterListDurations>() != null)
                    {
                        SqliteService.DropTable<WaterListDurations>();
                    }
                }
                catch
                {
                }
                // Replacing MainPage instead of pushing a page drops the login page from the
                // navigation stack.
                Application.Current.MainPage = new HomePage();
            }
            catch (Exception)
            {
            }
        }

        private async void OpenRegisterPage(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushModalAsync(new RegisterPage());
            }
            catch (Exception)
            {
            }
        }

        private async void LoginClicked(object sender, EventArgs e)
        {
            try
            {
                // DetectLanguage sets which form is visible. That choice decides which pair of
                // entries is read and which language the toasts use. Both branches otherwise
                // follow the same steps.
                if (ArabicStack.IsVisible)
                {
                    // The checks run in order: both fields filled, then email format, then the
                    // server call. Each failure shows a two-second toast and stops there.
                    if (!string.IsNullOrEmpty(email.Text) && !string.IsNullOrEmpty(password.Text))
                    {
                        if (ValidationServices.EmailValidation(email.Text))
                        {
                            // The push-notification token is read at click time and sent with the
                            // credentials.
                            var loginModel = new LoginModel
                            {
                                Email = email.Text,
                                Password = password.Text,
                                FCMToken = CrossFirebasePushNotification.Current.Token
                            };
                            var result = await ((AllViewModel)BindingContext).LoginUser(loginModel);
                            // In this branch, a null result and a response whose IsSucess is not
                            // true both show the same fixed toast.
                            if (result != null)
                            {
                                if (result.IsSucess == true)
                                {
                                    UserDialogs.Instance.Toast("تم تسجيل الدخول بنجاح", TimeSpan.FromSeconds(2));
                                    try
                                    {
                                        // Removes any earlier stored user before the new row is
                                        // written. A failure here is ignored, and the insert still
                                        // runs.
                                        SqliteService.DropTable<RegisterModel>();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    // App.UserId carries the signed-in id for the rest of the app.
                                    // It is the counterpart of the empty string that BrowseApp
                                    // sets.
                                    App.UserId = result.data.Id;
                                    // Only these response fields are kept in the local
                                    // RegisterModel row. Everything else in the response is
                                    // discarded.
                                    RegisterModel m = new RegisterModel();
                                    m.Weight = result.data.Weight;
                                    m.Gender = result.data.Gender;
                                    m.MaritalStatus = result.data.MaritalStatus;
                                    m.Id = result.data.Id;
                                    m.Photo = result.data.Photo;
                                    m.UserName = result.data.UserName;
                                    m.Email = result.data.Email;
                                    m.activeSubscriper = result.data.activeSubscriper;
                                    m.currentConsultantId = result.data.currentConsultantId;
                                    m.ExpirationDate = result.data.ExpirationDate;
                                    SqliteService.Insert<RegisterModel>(ref m);
                                    // The page switch happens only after the user row has been
                                    // stored.
                                    Application.Current.MainPage = new HomePage();
                                }
                                else
                                {
                                    UserDialogs.Instance.Toast("المستخدم غير موجود", TimeSpan.FromSeconds(2));
                                }
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("المستخدم غير موجود", TimeSpan.FromSeconds(2));
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("أدخل بريد إلكترونى صحيح", TimeSpan.FromSeconds(2));
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("أدخل كل بياناتك من فضلك", TimeSpan.FromSeconds(2));
                    }
                }
                else
                {
                    // This mirrors the Arabic branch using the English entry controls and English
                    // toasts.
                    if (!string.IsNullOrEmpty(englishEmail.Text) && !string.IsNullOrEmpty(Englishpassword.Text))
                    {
                        if (ValidationServices.EmailValidation(englishEmail.Text))
                        {
                            var englishLoginModel = new LoginModel
                            {
                                Email = englishEmail.Text,
                                Password = Englishpassword.Text,
                                FCMToken = CrossFirebasePushNotification.Current.Token
                            };
                            var englishResult = await ((AllViewModel)BindingContext).LoginUser(englishLoginModel);
                            if (englishResult != null)
                            {
                                if (englishResult.IsSucess == true)
                                {
                                    UserDialogs.Instance.Toast("Login Successfully", TimeSpan.FromSeconds(2));
                                    try
                                    {
                                        // As in the Arabic branch, this clears the previous user
                                        // row first and ignores any failure.
                                        SqliteService.DropTable<RegisterModel>();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    App.UserId = englishResult.data.Id;
                                    RegisterModel user = new RegisterModel();
                                    user.Weight = englishResult.data.Weight;
                                    user.MaritalStatus = englishResult.data.MaritalStatus;
                                    user.Gender = englishResult.data.Gender;
                                    user.Id = englishResult.data.Id;
                                    user.Photo = englishResult.data.Photo;
                                    user.UserName = englishResult.data.UserName;
                                    user.Email = englishResult.data.Email;
                                    user.activeSubscriper = englishResult.data.activeSubscriper;
                                    user.currentConsultantId = englishResult.data.currentConsultantId;
                                    user.ExpirationDate = englishResult.data.ExpirationDate;
                                    SqliteService.Insert<RegisterModel>(ref user);
                                    Application.Current.MainPage = new HomePage();
                                }
                                else
                                {
                                    // Unlike the Arabic branch, a rejected login here shows the
                                    // server's Message text instead of a fixed message.
                                    UserDialogs.Instance.Toast(englishResult.Message, TimeSpan.FromSeconds(2));
                                }
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("User Not Found", TimeSpan.FromSeconds(2));
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Enter Valid Email", TimeSpan.FromSeconds(2));
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Enter All Fields Please", TimeSpan.FromSeconds(2));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        
        #endregion

        #region @@ Methods @@

        /// <summary>
        /// Returning true tells the platform the back press was handled, so no page is popped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                base.OnBackButtonPressed();
                // On Android the process is killed outright, and on iOS the current thread is
                // aborted. On any other platform the press is just consumed.
                if (Device.RuntimePlatform == "Android")
                {
                    Process.GetCurrentProcess().Kill();
                }
                else if (Device.RuntimePlatform == "iOS")
                {
                    Thread.CurrentThread.Abort();
                }
                return true;
            }
            catch (Exception)
            {
                // Returning false leaves the back press to the platform's default handling.
                return false;
            }
        }

        /// <summary>
        /// Decides which login form is shown, with Arabic as the fallback in every failure case. It
        /// is called from the constructor, so the choice is fixed when the page is built.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // A stored setting whose language is null throws here, and the catch falls
                    // back to Arabic. Any value other than "ar", for example "en", shows the
                    // English form.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        ArabicStack.IsVisible = true;
                        EnglishStack.IsVisible = false;
                    }
                    else
                    {
                        ArabicStack.IsVisible = false;
                        EnglishStack.IsVisible = true;
                        // Only these two labels are relabelled in code. In the Arabic case they
                        // keep the text they already have.
                        createNewAccount.Text = "Create New Account";
                        forgetPassword.Text = "Forgot Password ?";
                    }
                }
                else
                {
                    // When no setting is stored, the Arabic form is shown, the same as in the
                    // catch below.
                    ArabicStack.IsVisible = true;
                    EnglishStack.IsVisible = false;
                }
            }
            catch (Exception)
            {
                ArabicStack.IsVisible = true;
                EnglishStack.IsVisible = false;
            }
        }
        #endregion
    }
}
