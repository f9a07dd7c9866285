/*
 * Asks the user whether to update the app. Update opens the app's store listing and then closes
 * the popup, while No only closes it. The constructor loads the stored app setting to pick the
 * display language, and every exception in the constructor and the handlers is swallowed.
 */
using System;
using LifeStyle.Models;
using LifeStyle.Services;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Plugin.LatestVersion;

namespace LifeStyle.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateAppPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        public AppSetting AppLanguage { get; set; }


        public UpdateAppPopUp()
        {
            try
            {
                InitializeComponent();
                DetectLanguage();
            }
            catch { }
        }



        async void OkClicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // If opening the store throws, the catch skips PopAsync and the popup stays open.
                await CrossLatestVersion.Current.OpenAppInStore();
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch { }
        }

        async void NoClicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch { }
        }

        void DetectLanguage()
        {
            AppLanguage = SqliteService.GetOneObject<AppSetting>();
            // Only "en" sets the texts here; any other language keeps the texts defined in the
            // XAML.
            if (AppLanguage.language.Equals("en"))
            {
                label.Text = "Do you want update app ?";
                updateButton.Text = "Update";
                noButton.Text = "No";
            }
        }
    }
}
