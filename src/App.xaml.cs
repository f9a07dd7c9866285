using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views;
using LifeStyle.Views.User;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// The signed-in user's id; empty for a guest.
        /// </summary>
        public static string UserId { get; set; }
        /// <summary>
        /// The screen size in device-independent units, set by the platform at start.
        /// </summary>
        public static int ScreenWidth { get; set; }
        public static int ScreenHeight { get; set; }
        /// <summary>
        /// The account being registered, filled by the registration page and the questionnaire.
        /// </summary>
        public static RegisterModel registerUserModel { get; set; } = new RegisterModel { QuestionSystems = new List<UserAnswer>() };

        public App()
        {
            InitializeComponent();

            // The first run asks for the language; afterwards a stored profile opens Home.
            if (SqliteService.GetOneObject<AppSetting>() == null)
            {
                MainPage = new ChooseLanguagePage();
            }
            else
            {
                var user = SqliteService.GetOneObject<RegisterModel>();
                if (!string.IsNullOrEmpty(user?.Id))
                {
                    UserId = user.Id;
                    MainPage = new HomePage();
                }
                else
                {
                    MainPage = new LoginPage();
                }
            }
        }
    }
}
