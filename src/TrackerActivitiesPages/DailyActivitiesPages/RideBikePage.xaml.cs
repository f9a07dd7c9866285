/*
 * Ride-bike activity page: the user types minutes into the Arabic or English panel, and the page
 * turns them into calories as minutes × 0.16 × the stored user weight. DetectLanguage runs from
 * the constructor. It reads the stored AppSetting, keeps it in AppLanguage, and shows one panel
 * while hiding the other. Both button handlers then branch on which panel is visible.
 * CalculateClicked only displays the result, while AddClicked also packs it into a GenericModel
 * and saves it through the AllViewModel held in BindingContext before closing the modal page.
 */
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using LifeStyle.Views.User;
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RideBikePage : ContentPage
    {
        List<RideBikeModel> AllData;
        /// <summary>
        /// Filled by DetectLanguage from SQLite, or set to Arabic when nothing is stored. The
        /// handlers read its language to pick the language of the no-account and error toasts.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public RideBikePage()
        {
            try
            {
                // InitializeComponent has to run first, because DetectLanguage toggles the
                // XAML-named EnglishStack and ArabicStack, which exist only after it.
                InitializeComponent();
                DetectLanguage();
                // AddClicked casts BindingContext back to AllViewModel to save, so the page relies
                // on this being an AllViewModel.
                BindingContext = new AllViewModel();

            }
            catch (Exception ex)
            {
                // Failures are swallowed here, and the steps after the failing one do not run.
                return;
            }
        }
        /// <summary>
        /// Shows the calorie estimate for the typed minutes without saving anything.
        /// </summary>
        private void CalculateClicked(object sender, EventArgs e)
        {
            try
            {
                // The user is read from SQLite on every click rather than kept on the page, so a
                // record removed meanwhile sends the user to login.
                RegisterModel UserObject = SqliteService.GetOneObject<RegisterModel>();
                if (UserObject != null)
                {
                    AllData = new List<RideBikeModel>();
                    // The panel made visible by DetectLanguage decides which entry field and which
                    // result label are used.
                    if (ArabicStack.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                arabicCaloriesStack.IsVisible = true;
                                // Worked example: 25 minutes and a weight of 70 give 25 × 0.16 =
                                // 4, then 4 × 70 = 280, shown as 280 followed directly by the
                                // Arabic unit with no space.
                                calories.Text = ((double.Parse(duration.Text) * 0.16) * double.Parse(UserObject.Weight)) + "سعر حرارى";
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(2));
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(2));
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(englsihDuration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                            {
                                englishCaloriesStack.IsVisible = true;
                                // Same formula as the Arabic branch, but the English unit has a
                                // leading space, so 25 minutes at weight 70 reads "280 Calory".
                                englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.16) * double.Parse(UserObject.Weight)) + " Calory";
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(2));
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(2));
                        }
                    }
                }
                else
                {
                    // Replacing MainPage drops this page together with its navigation stack. The
                    // toast is still shown afterwards, in the stored language.
                    Application.Current.MainPage = new LoginPage();
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(2));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(2));
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage.language.Equals("ar"))
                {
                    UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(2));
                }
                else
                {
                    UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(2));
                }
            }
        }
        /// <summary>
        /// Public and called from the constructor. It picks the language from the stored AppSetting
        /// and sets the panel visibility to match.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {

                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Only an exact, case-sensitive "ar" selects Arabic; any other stored value
                    // shows the English panel.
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
                    // With no stored setting, Arabic is the default, and the page reads it as Arabic.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }


        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // Expects this page to have been pushed modally. The pop is started without being
                // awaited, so the handler returns at once.
                Navigation.PopModalAsync();
            }
            catch (Exception)
            {
                return;
            }
        }
        /// <summary>
        /// Validates the minutes and shows the same estimate as CalculateClicked. It then saves the
        /// result as a ride-bike GenericModel and closes the page on success. As an async void
        /// event handler, its own try/catch is the only place its exceptions are handled, including
        /// those raised after the awaits.
        /// </summary>
        private async void AddClicked(object sender, EventArgs e)
        {
            try
            {
                RegisterModel UserObject = SqliteService.GetOneObject<RegisterModel>();
                if (UserObject != null)
                {

                    // ArabicStack visibility, not the stored language, selects the entry field
                    // read in this branch.
                    if (ArabicStack.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            if (!string.IsNullOrEmpty(duration.Text))
                            {
                                if (ValidationServices.OnlyNumberVaildation(duration.Text))
                                {
                                    arabicCaloriesStack.IsVisible = true;
                                    calories.Text = ((double.Parse(duration.Text) * 0.16) * double.Parse(UserObject.Weight)) + "سعر حرارى";

                                    // One calorie value is stored three ways: AllTotalCalories as
                                    // the raw number, TotalCalories with an English unit, and
                                    // TotalCaloriesAr with the Arabic unit and a trailing space.
                                    // Minutes always gets the English " Minutes" suffix, even when
                                    // the input comes from the Arabic panel. Date1 keeps the raw
                                    // timestamp next to the formatted Date text, whose day and
                                    // month names follow the current culture.
                                    GenericModel model = new GenericModel
                                    {
                                        AllTotalCalories = (double.Parse(duration.Text) * 0.16) * double.Parse(UserObject.Weight),
                                        Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                        Date1 = DateTime.Now,
                                        Minutes = duration.Text + " Minutes",
                                        UserId = App.UserId,
                                        Image = "ride_bike",
                                        TotalCalories = ((double.Parse(duration.Text) * 0.16) * double.Parse(UserObject.Weight)) + " Calories",
                                        TotalCaloriesAr = ((double.Parse(duration.Text) * 0.16) * double.Parse(UserObject.Weight)) + "سعر حرارى "
                                    };
                                    // The save is awaited before the success toast and the pop, so
                                    // the page closes only after the save succeeds. A failed save
                                    // is shown and the page stays open.
                                    if (await ((AllViewModel)BindingContext).SaveOneActivity(model))
                                    {
                                        UserDialogs.Instance.Toast("تمت الإضافة بنجاح", TimeSpan.FromSeconds(2));
                                        await Navigation.PopModalAsync();
                                    }
                                    else
                                    {
                                        UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(2));
                                    }
                                }
                                else
                                {
                                    UserDialogs.Instance.Toast("أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(2));
                                    return;
                                }
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(2));
                                return;
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(2));
                            return;
                        }

                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(englsihDuration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))

                            {
                                englishCaloriesStack.IsVisible = true;
                                englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.16) * double.Parse(UserObject.Weight)) + " Calory";
                                // Built the same way as the Arabic branch's model, and only the
                                // source entry differs, so a change to one record layout belongs
                                // in both.
                                GenericModel model = new GenericModel
                                {
                                    AllTotalCalories = (double.Parse(englsihDuration.Text) * 0.16) * double.Parse(UserObject.Weight),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = englsihDuration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "ride_bike",
                                    TotalCalories = ((double.Parse(englsihDuration.Text) * 0.16) * double.Parse(UserObject.Weight)) + " Calories",
                                    TotalCaloriesAr = ((double.Parse(englsihDuration.Text) * 0.16) * double.Parse(UserObject.Weight)) + "سعر حرارى "
                                };
                                if (await ((AllViewModel)BindingContext).SaveOneActivity(model))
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
                            {
                                UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(2));
                                return;
                            }
                        }
                        else
                        {
                            // This branch runs with the English panel visible, yet the message
                            // language follows the stored setting.
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(2));
                                return;
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(2));
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Same no-account path as CalculateClicked: the app root becomes LoginPage and
                    // nothing is saved.
                    Application.Current.MainPage = new LoginPage();
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(2));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(2));
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage.language.Equals("ar"))
                {
                    UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(2));
                }
                else
                {
                    UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(2));
                }
            }
        }
    }
}
