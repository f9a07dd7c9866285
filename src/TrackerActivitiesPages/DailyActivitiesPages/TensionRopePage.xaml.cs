using System;
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages
{
    /// <summary>
    /// Skipping (jump rope), in WalkPage's shape: the minutes entered give the calories burnt,
    /// which Add saves as one activity.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TensionRopePage : ContentPage
    {
        /// <summary>
        /// Formula: minutes × 0.164 × weight. Example: 30 minutes at weight 70 gives 30 × 0.164 ×
        /// 70 = 344.4. The result is unrounded, so it can show many decimal digits.
        /// </summary>
        private const double Factor = 0.164;

        public AppSetting AppLanguage { get; set; }

        public TensionRopePage()
        {
            try
            {
                InitializeComponent();
                DetectLanguage();
                BindingContext = new AllViewModel();
            }
            catch (Exception)
            {
            }
        }

        private void CalculateClicked(object sender, EventArgs e)
        {
            try
            {
                TryCalculate(out _, out _);
            }
            catch (Exception)
            {
                MustCreateAccount();
            }
        }

        /// <summary>
        /// Repeats the calculation, then saves it. The server's answer is not checked, as on the
        /// other activity pages.
        /// </summary>
        private async void AddClicked(object sender, EventArgs e)
        {
            try
            {
                if (TryCalculate(out string minutes, out double kcal))
                {
                    GenericModel oneActivity = new GenericModel
                    {
                        AllTotalCalories = kcal,
                        Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                        Date1 = DateTime.Now,
                        Minutes = minutes + " Minutes",
                        UserId = App.UserId,
                        Image = "tension_rope",
                        TotalCalories = kcal.ToString() + " Calories",
                        TotalCaloriesAr = kcal.ToString() + "سعر حرارى "
                    };
                    await ((AllViewModel)BindingContext).SaveOneActivity(oneActivity);
                    Toast("تمت الإضافة بنجاح", "Added Successfully", 2);
                    await Navigation.PopModalAsync();
                }
            }
            catch (Exception)
            {
                MustCreateAccount();
            }
        }

        /// <summary>
        /// Reads the minutes from the visible language stack and shows the calories under it.
        /// Returns false after a toast when the input is empty or not digits, or after
        /// MustCreateAccount when no user is stored. A weight that does not parse throws, and
        /// the callers then send the user to the login page.
        /// </summary>
        private bool TryCalculate(out string minutes, out double kcal)
        {
            bool arabic = ArabicStack.IsVisible;
            minutes = arabic ? duration.Text : englsihDuration.Text;
            kcal = 0;

            var user = SqliteService.GetOneObject<RegisterModel>();
            if (user == null)
            {
                MustCreateAccount();
                return false;
            }
            if (string.IsNullOrEmpty(minutes))
            {
                Toast("أدخل عدد الدقائق من فضلك", "Enter Minutes Please", 1);
                return false;
            }
            if (!ValidationServices.OnlyNumberVaildation(minutes))
            {
                Toast("أدخل أرقام فقط من فضلك", "Enter Only Numbers Please", 3);
                return false;
            }

            kcal = (double.Parse(minutes) * Factor) * double.Parse(user.Weight);
            (arabic ? arabicCaloriesStack : englishCaloriesStack).IsVisible = true;
            (arabic ? calories : englishCalories).Text = kcal.ToString() + (arabic ? "سعر حرارى" : " Calory");
            return true;
        }

        // Without a stored account (or on any error) the app goes back to the login page.
        private void MustCreateAccount()
        {
            Application.Current.MainPage = new LifeStyle.Views.User.LoginPage();
            Toast("يجب إنشاء حساب", "Must Create Account", 1);
        }

        // The language of a toast follows the visible stack, as the entry read does.
        private void Toast(string arabicText, string englishText, int seconds)
        {
            UserDialogs.Instance.Toast(ArabicStack.IsVisible ? arabicText : englishText, TimeSpan.FromSeconds(seconds));
        }

        /// <summary>
        /// With no saved setting the Arabic stack is shown, so Arabic is the default layout. Both
        /// stacks start hidden in XAML, so if this method fails the page stays blank.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                bool arabic = AppLanguage == null || AppLanguage.language.Equals("ar");

                ArabicStack.IsVisible = arabic;
                EnglishStack.IsVisible = !arabic;
            }
            catch (Exception)
            {
            }
        }

        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopModalAsync();
            }
            catch (Exception)
            {
            }
        }
    }
}
