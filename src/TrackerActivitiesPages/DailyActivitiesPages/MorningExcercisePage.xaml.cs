using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views.User;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MorningExcercisePage : ContentPage
    {
        /// <summary>
        /// Not read or written by any method shown here, so it holds nothing unless other code
        /// assigns it.
        /// </summary>
        public List<MorningExcerciseModel> AllData;
        /// <summary>
        /// Loaded once by DetectLanguage in the constructor. It is null when no AppSetting row is
        /// stored, and every language check below treats null the same as "ar", so Arabic is the
        /// default.
        /// </summary>
        public AppSetting AppLanguage { get; set; }

        public MorningExcercisePage()
        {
            try
            {
                InitializeComponent();
                // Must run after InitializeComponent, because it toggles EnglishStack and
                // ArabicStack, which the XAML creates.
                DetectLanguage();
                // AddClicked casts this BindingContext back to AllViewModel to call
                // SaveOneActivity. If anything earlier in the try throws, this line is skipped and
                // the page keeps no view model.
                this.BindingContext = new ViewModels.AllViewModel();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Shows the calories for the entered minutes without saving anything. Calories are minutes
        /// × 0.1 × the user's stored weight; for example, 20 minutes with a stored weight of 80
        /// gives 20 × 0.1 × 80 = 160.
        /// </summary>
        private void CalculateClicked(object sender, EventArgs e)
        {
            try
            {
                // The stored RegisterModel row serves as the "logged in" check. When it is null,
                // the else branch sends the user to the login page instead of calculating.
                var User = SqliteService.GetOneObject<RegisterModel>();

                if (User != null)
                {
                    // Whichever language stack DetectLanguage made visible decides which entry and
                    // result label are read: duration and calories for Arabic, englsihDuration and
                    // englishCalories for English.
                    if (ArabicStack.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            // Validation runs before double.Parse. Empty text is caught by the
                            // check above, non-numeric text is caught here, and each gets its own
                            // toast in the page's language.
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                arabicCaloriesStack.IsVisible = true;
                                // The result label is revealed only once a value exists. The
                                // number is printed with the default double formatting followed by
                                // the Arabic unit text.
                                calories.Text = ((double.Parse(duration.Text) * 0.1) * double.Parse(User.Weight)).ToString() + "سعر حرارى";
                            }
                            else
                                UserDialogs.Instance.Toast("أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(3));
                        }
                        else
                            UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(englsihDuration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                            {
                                englishCaloriesStack.IsVisible = true;
                                // Same formula as the Arabic branch, but the text is read from the
                                // English entry and the English unit is appended.
                                englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.1) * double.Parse(User.Weight)).ToString() + " Calory";
                            }
                            else
                                UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(3));
                        }
                        else
                            UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(1));
                    }
                }
                else
                {
                    // Replaces the whole navigation root rather than pushing, so this page is
                    // dropped. The toast that follows still appears over the login page.
                    App.Current.MainPage = new LoginPage();
                    // AppLanguage is evaluated after the page swap. It was loaded in the
                    // constructor, so a null setting falls to the Arabic message.
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب إنشاء حساب",
                      TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Create Account",
                      TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception)
            {
                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                {
                    UserDialogs.Instance.Toast("حدث خطأ",
                      TimeSpan.FromSeconds(1));
                }
                else
                {
                    UserDialogs.Instance.Toast("Error Happened",
                  TimeSpan.FromSeconds(1));
                }
            }
        }

        /// <summary>
        /// Chooses which of the two input layouts is visible from the stored AppSetting. Exactly
        /// one of EnglishStack and ArabicStack ends up visible, and both click handlers depend on
        /// that.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                // Also caches the setting in AppLanguage, which the error and login toasts use
                // later to pick their language.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                    }
                }
                else
                {
                    // With no stored setting, the page falls back to the Arabic layout, matching
                    // the null checks in the toast code.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception)
            {

            }

        }

        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // The page is expected to be shown modally. The returned task is not awaited, so
                // the catch only sees exceptions thrown synchronously by the call.
                Navigation.PopModalAsync();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Repeats CalculateClicked's validation and calculation, then saves the result as an
        /// activity record through the view model. On a successful save it closes the modal page.
        /// </summary>
        private async void AddClicked(object sender, EventArgs e)
        {
            try
            {
                var User = SqliteService.GetOneObject<RegisterModel>();

                if (User != null)
                {
                    if (ArabicStack.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                arabicCaloriesStack.IsVisible = true;
                                calories.Text = ((double.Parse(duration.Text) * 0.1) * double.Parse(User.Weight)).ToString() + "سعر حرارى";
                                // Each calorie field recomputes the same value from the same
                                // inputs. AllTotalCalories keeps it as a number, while
                                // TotalCalories and TotalCaloriesAr store English and Arabic text,
                                // so the saved record can be shown in either language. Date holds
                                // a formatted day string and Date1 the exact timestamp.
                                GenericModel AddActivity = new GenericModel()
                                {

                                    AllTotalCalories = ((double.Parse(duration.Text) * 0.1) * double.Parse(User.Weight)),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = duration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "morning_exercises",
                                    TotalCalories = ((double.Parse(duration.Text) * 0.1) * double.Parse(User.Weight)).ToString() + " Calories",
                                    TotalCaloriesAr = ((double.Parse(duration.Text) * 0.1) * double.Parse(User.Weight)).ToString() + "سعر حرارى "
                                };
                                // The save is awaited before the success toast and the pop, so the
                                // page closes only after SaveOneActivity succeeds.
                                if (await (BindingContext as ViewModels.AllViewModel).SaveOneActivity(AddActivity))
                                {
                                    // Success feedback is given before the await on PopModalAsync,
                                    // so the toast is already requested when the page closes.
                                    UserDialogs.Instance.Toast("تمت الإضافة بنجاح", TimeSpan.FromSeconds(2));
                                    await Navigation.PopModalAsync();
                                }
                                else
                                {
                                    // A false result from SaveOneActivity leaves the page open
                                    // with the entered minutes, so the user can retry.
                                    UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(2));
                                }
                            }
                            else
                                UserDialogs.Instance.Toast("أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(3));
                        }
                        else
                            UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(englsihDuration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                            {
                                englishCaloriesStack.IsVisible = true;
                                englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.1) * double.Parse(User.Weight)).ToString() + " Calory";
                                // Builds the same record as the Arabic branch from the English
                                // entry. Minutes is suffixed with " Minutes" and Image is
                                // "morning_exercises" in both branches.
                                GenericModel AddActivity = new GenericModel()
                                {

                                    AllTotalCalories = ((double.Parse(englsihDuration.Text) * 0.1) * double.Parse(User.Weight)),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = englsihDuration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "morning_exercises",
                                    TotalCalories = ((double.Parse(englsihDuration.Text) * 0.1) * double.Parse(User.Weight)).ToString() + " Calories",
                                    TotalCaloriesAr = ((double.Parse(englsihDuration.Text) * 0.1) * double.Parse(User.Weight)).ToString() + "سعر حرارى "
                                };
                                // The `as` cast yields null if the BindingContext is not an
                                // AllViewModel. The resulting exception is then reported by the
                                // generic catch below.
                                if (await (BindingContext as ViewModels.AllViewModel).SaveOneActivity(AddActivity))
                                {
                                    UserDialogs.Instance.Toast("Added Successfully", TimeSpan.FromSeconds(2));
                                    await Navigation.PopModalAsync();
                                }
                                else
                                {
                                    UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(2));
                                }
                            }
                            else
                                UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(3));
                        }
                        else
                            UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(1));
                    }
                }
                else
                {
                    // Same login redirect as in CalculateClicked. No activity is built or saved
                    // when no registered user exists.
                    App.Current.MainPage = new LoginPage();
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب إنشاء حساب",
                     TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Create Account",
                     TimeSpan.FromSeconds(1));
                    }

                }
            }
            catch (Exception)
            {
                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                {
                    UserDialogs.Instance.Toast("حدث خطأ",
                     TimeSpan.FromSeconds(1));
                }
                else
                {
                    UserDialogs.Instance.Toast("Error Happened",
                 TimeSpan.FromSeconds(1));
                }
            }
        }
    }
}
