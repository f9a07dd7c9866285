using LifeStyle.Models;
using LifeStyle.Services;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.WaterPages.PopUpPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrinkWaterDone : PopupPage
    {


        AppSetting AppLanguage { get; set; }
        public DrinkWaterDone()
        {
            try
            {
                InitializeComponent();
                // Must run after InitializeComponent, which creates the button field it sets.
                DetectLanguage();
            }
            catch (Exception ex)
            {

            }
        }
        void CloseClicked(object sender, EventArgs e)
        {
            try
            {
                // The pop is not awaited, so the catch only sees synchronous failures.
                PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
            }
        }
        public void DetectLanguage()
        {
            try
            {
                // With no setting row the language falls back to Arabic, as on the other pages.
                AppLanguage = SqliteService.GetOneObject<AppSetting>() ?? new AppSetting { language = "ar" };
                // Only the exact code "ar" selects the Arabic label; any other saved language
                // shows "Close".
                if (AppLanguage.language.Equals("ar"))
                {
                    button.Text = "إغلاق";
                }
                else
                {
                    button.Text = "Close";
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
