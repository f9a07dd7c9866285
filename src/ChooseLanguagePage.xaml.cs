/*
 * Lets the user pick English or Arabic, saves the choice as an AppSetting row through
 * SqliteService, then makes LoginPage the app's main page. Each language handler highlights its
 * own button, drops the AppSetting table and inserts a row with "en" or "ar". The confirm handler
 * moves on only when a stored setting exists and shows a toast otherwise. Exceptions in the
 * constructor and in every handler are caught and ignored.
 */
using System;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using LifeStyle.Models;
using LifeStyle.Views.User;
using Acr.UserDialogs;
using LifeStyle.Services;

namespace LifeStyle.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseLanguagePage : ContentPage
    {
        public ChooseLanguagePage()
        {
            try
            {
                InitializeComponent();

            }
            catch (Exception ex)
            {
            }
        }

        void EnglishClicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                englishButton.TextColor = Color.White;
                englishButton.BackgroundColor = Color.FromHex("#BF1E6E");
                arabicButton.TextColor = Color.Gray;
                arabicButton.BackgroundColor = Color.White;
                // A failed drop is caught on its own, so the new setting is still inserted and the
                // page still switches.
                try
                {
                    SqliteService.DropTable<AppSetting>();
                }
                catch (Exception ex)
                {
                    //nothing tp do
                }
                AppSetting temp = new AppSetting()
                {
                    language = "en"
                };
                SqliteService.Insert(ref temp);
                // Setting MainPage replaces the page stack rather than pushing onto it, so there
                // is no back navigation to this page.
                Application.Current.MainPage = new LoginPage();
            }
            catch (Exception ex)
            {
            }
        }

        void ArabicClicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                arabicButton.TextColor = Color.White;
                arabicButton.BackgroundColor = Color.FromHex("#BF1E6E");
                englishButton.TextColor = Color.Gray;
                englishButton.BackgroundColor = Color.White;
                // Same steps as the English handler, with the colours swapped and "ar" as the
                // code.
                try
                {
                    SqliteService.DropTable<AppSetting>();
                }
                catch (Exception ex)
                {
                    //nothing tp do
                }
                AppSetting temp = new AppSetting()
                {
                    language = "ar"
                };
                SqliteService.Insert(ref temp);
                Application.Current.MainPage = new LoginPage();
            }
            catch (Exception ex)
            {
            }
        }

        void EnsureClicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Any stored AppSetting row counts as a chosen language; its language value is not
                // checked.
                if (SqliteService.GetOneObject<AppSetting>() != null)
                {
                    Application.Current.MainPage = new LoginPage();
                }
                else
                {
                    UserDialogs.Instance.Toast("Choose Language Please", TimeSpan.FromSeconds(3.0));
                }
            }
            catch (Exception ef)
            {
            }
        }
    }
}
