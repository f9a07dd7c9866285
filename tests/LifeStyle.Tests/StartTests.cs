/*
 * Launch tests for the first screen: on a bare start the app shows ChooseLanguagePage, and the
 * choice is stored in AppSetting and selects which login layout is visible. A stored RegisterModel
 * row instead opens Home directly, with App.UserId taken from that row's Id.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views;
using LifeStyle.Views.User;
using Xamarin.Forms;
using Xunit;

namespace LifeStyle.Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData("englishButton", "en")]
        [InlineData("arabicButton", "ar")]
        public void FirstRunAsksTheLanguageThenOpensLogin(string button, string language)
        {
            AppScreen.Start();
            Assert.IsType<ChooseLanguagePage>(AppScreen.Page);

            AppScreen.Tap(button);

            var login = AppScreen.WaitFor<LoginPage>();
            // The tap persists the language before login opens.
            Assert.Equal(language, SqliteService.GetOneObject<AppSetting>().language);
            // Exactly one of the two login stacks is visible for the chosen language.
            Assert.Equal(language == "en", login.FindByName<StackLayout>("EnglishStack").IsVisible);
            Assert.Equal(language == "ar", login.FindByName<StackLayout>("ArabicStack").IsVisible);
        }

        [Fact]
        public void AStoredProfileOpensHomeWithItsUser()
        {
            AppScreen.Start("en", _ =>
            {
                var user = new RegisterModel { Id = "user-1", MaritalStatus = "Sara", Gender = "Female" };
                SqliteService.Insert(ref user);
            });

            var home = AppScreen.WaitFor<HomePage>();
            Assert.Equal("user-1", App.UserId);
            // The greeting is filled after Home appears, so the test waits for it instead of
            // reading it at once.
            AppScreen.Until(() => home.FindByName<Label>("welcome").Text == "Welcome Sara", "the greeting");
        }
    }
}
