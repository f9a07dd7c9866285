/*
 * Lets the user choose English or Arabic and saves that choice as the only AppSetting row in
 * SQLite. The row is removed by dropping the table and then written again. At construction,
 * DetectLanguage reads the row to decide which of two stacks to show. Each language button
 * restyles both buttons and saves the choice. If a user id is set, it sends the language through
 * the view model and opens HomePage; otherwise it opens LoginPage. EnsureClicked continues only
 * once a language row exists.
 */
using System;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using LifeStyle.Views.User;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingPage : ContentPage
    {
        /// <summary>
        /// Holds the row that DetectLanguage read; it is null when no language has been saved.
        /// </summary>
        public AppSetting AppLanguage { get; set; }

        public SettingPage()
        {
            try
            {
                InitializeComponent();
                // Needs the named stacks created by InitializeComponent, so it must run after that
                // call.
                DetectLanguage();
                BindingContext = new AllViewModel();
            }
            catch (Exception)
            {
            }

        }
        async void EnglishClicked(object sender, EventArgs e)
        {
            try
            {
                englishButton.TextColor = Color.White;
                englishButton.BackgroundColor = Color.FromHex("#BF1E6E");
                arabicButton.TextColor = Color.Gray;
                arabicButton.BackgroundColor = Color.White;
                // Dropping the table first keeps only the new choice for GetOneObject to read. If
                // the drop fails, that is ignored and the insert still runs.
                try
                {
                    SqliteService.DropTable<AppSetting>();
                }
                catch (Exception)
                {
                }
                var model = new AppSetting()
                {
                    language = "en",

                };
                SqliteService.Insert<AppSetting>(ref model);
                if (!string.IsNullOrEmpty(App.UserId))
                {
                    // The cast relies on the constructor having set an AllViewModel as the binding
                    // context.
                    await ((AllViewModel)this.BindingContext).ChangeLangApp(App.UserId, "en");
                    Application.Current.MainPage = new HomePage();
                }
                else
                {
                    Application.Current.MainPage = new LoginPage();
                }

            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Same steps as EnglishClicked, but with "ar" and the button colours swapped.
        /// </summary>
        async void ArabicClicked(object sender, EventArgs e)
        {
            try
            {
                arabicButton.TextColor = Color.White;
                arabicButton.BackgroundColor = Color.FromHex("#BF1E6E");
                englishButton.TextColor = Color.Gray;
                englishButton.BackgroundColor = Color.White;
                try
                {
                    SqliteService.DropTable<AppSetting>();
                }
                catch (Exception)
                {
                }
                var model = new AppSetting()
                {
                    language = "ar",

                };
                SqliteService.Insert<AppSetting>(ref model);
                if (!string.IsNullOrEmpty(App.UserId))
                {
                    await ((AllViewModel)this.BindingContext).ChangeLangApp(App.UserId, "ar");

                    Application.Current.MainPage = new HomePage();
                }
                else
                {
                    Application.Current.MainPage = new LoginPage();
                }

            }
            catch (Exception)
            { }
        }

        void EnsureClicked(object sender, EventArgs e)
        {
            try
            {
                // Any saved language, English or Arabic, lets the user continue. Without one, a
                // three-second toast asks for a choice.
                if (SqliteService.GetOneObject<AppSetting>() != null)
                {
                    Application.Current.MainPage = new HomePage();

                }
                else
                { Acr.UserDialogs.UserDialogs.Instance.Toast("Choose Language Please", TimeSpan.FromSeconds(3)); }
            }
            catch
            {

            }
        }

        public void DetectLanguage()
        {
            try
            {
                this.AppLanguage = SqliteService.GetOneObject<AppSetting>();

                if (AppLanguage != null)
                {
                    // Any saved value other than "ar" shows the English stack.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        this.EnglishStack.IsVisible = false;
                        this.ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        this.EnglishStack.IsVisible = true;
                        this.ArabicStack.IsVisible = false;
                    }

                }
                else
                {
                    // With nothing saved, the page shows the Arabic stack, the same as a saved
                    // "ar".
                    this.EnglishStack.IsVisible = false;
                    this.ArabicStack.IsVisible = true;
                }
            }
            catch (Exception)
            {
            }

        }
        void GoBack(object sender, EventArgs e)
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
