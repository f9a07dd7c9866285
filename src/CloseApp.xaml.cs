/*
 * A confirmation popup for leaving the app: construction loads the XAML, then switches its texts
 * to English when the stored setting's language is "en". No removes the popup from the
 * Rg.Plugins.Popup stack with animation, and Yes ends the app in a platform-specific way.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using Rg.Plugins.Popup.Services;
using System;
using System.Diagnostics;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views
{ [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseApp
    {
        public AppSetting AppLanguage { get; set; }
        public CloseApp()
        {
            try
            {
                InitializeComponent();
               
                 // Must run after InitializeComponent, because it writes to label and the buttons
                 // that the XAML creates.
                 DetectAppLanguage();
            }
            catch (Exception ex)
            {
            }
        }
        void NoClicked(object sender, EventArgs e)
        {
            try
            {
                PopupNavigation.Instance.PopAsync(true);

            }
            catch (Exception ex)
            {

            }
        }
        void OkClicked(object sender, EventArgs e)
        {
            try
            {
                // Platforms other than Android and iOS fall through, so Yes does nothing there.
                if (Device.RuntimePlatform == "Android")
                {

                    Process.GetCurrentProcess().Kill();
                }
                else if (Device.RuntimePlatform == "iOS")
                {
                    Thread.CurrentThread.Abort();
                }
            }
            catch (Exception ex)
            {
            }
        }
        void DetectAppLanguage()
        {
            AppLanguage = SqliteService.GetOneObject<AppSetting>();

            // Any other language value keeps the texts defined in the XAML.
            if (AppLanguage.language.Equals("en"))
            {
                label.Text = "Do You Want Exit ?";
                okButton.Text = "Yes";
                noButton.Text = "No";

            }
        }
    }
}
