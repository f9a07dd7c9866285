/*
 * A slide-menu page whose buttons open the settings, daily report and record pages as modals, and
 * whose back button and hardware back close the current modal. The constructor builds the XAML,
 * attaches a SlideMenu, then reads the stored AppSetting to choose between the English and Arabic
 * label stacks. Each handler catches every exception and discards it, so a failure leaves the page
 * unchanged with no message.
 */
using System;
using LifeStyle.Models;
using LifeStyle.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.WaterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainWaterButtonsPage : SlideOverKit.MenuContainerPage
    {
        public AppSetting AppLanguage { get; set; }

        public MainWaterButtonsPage()
        {
            try
            {
                InitializeComponent();

                // DetectLanguage must run after InitializeComponent, because the named XAML
                // elements it sets are only assigned there.
                this.SlideMenu = new SlideMenu();

                DetectLanguage();
            }
            catch (Exception) { }
        }


        private void OpenSettingPage(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new SettingPage());
            }
            catch (Exception) { }
        }

        private void OpenDailyReportPage(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new DailyReport());
            }
            catch (Exception) { }
        }

        private void OpenRecordPage(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new RecordPage());
            }
            catch (Exception) { }
        }
        public void DetectLanguage()
        {
            try
            {
                // With no stored setting the else branch falls back to Arabic; only the exact,
                // case-sensitive value "ar" also selects Arabic, so "AR" or "en" both show
                // English. A null language makes Equals throw, and the catch leaves the XAML
                // defaults.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();

                if (AppLanguage != null)
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                        setting.Text = "الإعدادات";
                        daily.Text = "التقرير اليومى";
                        record.Text = "السجل";
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                    }
                }
                else
                {
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                    setting.Text = "الإعدادات";
                    daily.Text = "التقرير اليومى";
                    record.Text = "السجل";

                }

            }
            catch (Exception ) {  }
        }

        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopModalAsync();
            }
            catch (Exception ) { }
        }

        protected override bool OnBackButtonPressed()
        {
            try
            {
                // The base result is ignored; returning true marks the press handled so the
                // platform skips its own back action, and false on an exception lets it proceed.
                base.OnBackButtonPressed();

                Navigation.PopModalAsync();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
