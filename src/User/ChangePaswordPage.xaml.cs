using LifeStyle.Models;
using LifeStyle.Renders;
using LifeStyle.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePaswordPage : ContentPage
    {
        public AppSetting AppLanguage { get; set; }
        public ChangePaswordPage()
        {
            // Any failure, including one in InitializeComponent, is swallowed, so the page can
            // open with neither header visible.
            try
            {
                InitializeComponent();
                DetectLanguage();
            }
            catch (Exception) { }
        }
        private async void GoBack(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }
        private void EnsureClicked(object sender, EventArgs e)
        {

        }
        protected override bool OnBackButtonPressed()
        {
            try
            {
                base.OnBackButtonPressed();
                // Back returns to a new HomePage pushed as a modal, not by popping this one.
                // Returning true marks the press as handled, so the system never also pops this
                // page.
                Navigation.PushModalAsync(new HomePage());
                return true;
            }
            catch (Exception) { return false; }
        }
        public void DetectLanguage()
        {
            try
            {
                // Reads the single stored AppSetting row. When none exists, the else branch below
                // shows the Arabic header and leaves the XAML's Arabic placeholders in place.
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
                        // Only the English branch swaps placeholders, because the XAML defaults
                        // are Arabic.
                        password.Placeholder = "New Password";
                        RePassword.Placeholder = "Re-Entre Password";
                    }
                }
                else
                {
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception) { }
        }
    }
}
