using System;
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User.Register.MyQuestionsPages
{
    /// <summary>
    /// First questionnaire step, pushed by RegisterPage once the account exists. It asks the
    /// weight in kg, the only step that sets App.registerUserModel.Weight, which the water and
    /// activity pages read back from the stored RegisterModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartPage : ContentPage
    {
        // To Detect Language (Arabic Or English)
        public AppSetting AppLanguage { get; set; }

        public StartPage()
        {
            try
            {
                InitializeComponent();
                DetectLanguage();
            }
            catch (Exception)
            {
            }
        }

        private void NextClicked(object sender, EventArgs e)
        {
            try
            {
                // Same test as MotionRatePage: English only for a saved "en", Arabic otherwise.
                bool english = AppLanguage != null && AppLanguage.language.Equals("en");
                string weight = weightEntry.Text;

                if (string.IsNullOrEmpty(weight))
                {
                    UserDialogs.Instance.Toast(english ? "Enter Your Weight Please" : "أدخل وزنك من فضلك", TimeSpan.FromSeconds(1));
                }
                else if (!ValidationServices.OnlyNumberVaildation(weight))
                {
                    UserDialogs.Instance.Toast(english ? "Enter Only Numbers Please" : "أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(1));
                }
                else
                {
                    App.registerUserModel.Weight = weight;
                    Navigation.PushModalAsync(new MotionRatePage());
                }
            }
            catch (Exception)
            {
            }
        }

        // A saved "ar" or no saved setting gives the Arabic layout (the XAML texts); any other
        // value gives English.
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                bool arabic = AppLanguage == null || AppLanguage.language.Equals("ar");

                ArabicStack.IsVisible = arabic;
                EnglishStack.IsVisible = !arabic;

                if (!arabic)
                {
                    weightLabel.Text = "What is your weight (kg) ?";
                    weightEntry.Placeholder = "Kg";
                    button.Text = "Continue";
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
                Navigation.PopModalAsync();
            }
            catch (Exception)
            {
            }
        }
    }
}
