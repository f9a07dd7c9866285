/*
 * Shows a daily calorie figure in a popup, in either Arabic or English. The constructor builds the
 * view, reads the saved language setting to pick which of two stacks is visible, and stores the
 * figure. OnAppearing then writes the figure into the label of the visible stack. The close button
 * pops the popup, while the back button also replaces the main page with a new home page.
 */
using LifeStyle.Services;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using System;

namespace LifeStyle.Views.Calculator_Weight.PopUpPages
{
    public partial class CalorieResultPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        private double CaloriesDaily { get; set; }
        public Models.AppSetting AppLanguage { get; set; }
        public CalorieResultPopUp(double caloriesDaily)
        {
            try
            {
                InitializeComponent();
                // DetectLanguage must run after InitializeComponent because it sets visibility on
                // the stacks created there.
                DetectLanguage();
                CaloriesDaily = caloriesDaily;
            }
            catch (Exception e)
            {

            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // The branch follows the visibility DetectLanguage set, so a stored language of
                // "ar" fills the Arabic label and any other language fills the English one.
                if (ArabicStack.IsVisible == true)
                {
                    caloriesDaily.Text = CaloriesDaily.ToString() + " سعر حرارى";
                }
                else
                {
                    englishCaloriesDialy.Text = CaloriesDaily.ToString() + " Calory";
                }

            }
            catch (Exception e)
            {

                throw;
            }
        }

        void CloseClicked(object sender, EventArgs e)
        {
            try
            {
                PopupNavigation.Instance.PopAsync();
            }
            catch (Exception e1)
            {

            }
        }

        protected override bool OnBackButtonPressed()
        {
            try
            {
                base.OnBackButtonPressed();
                if ( PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    try
                    {
                        PopupNavigation.Instance.PopAsync();
                    }
                    catch (Exception ex1)
                    {

                    }
                    // The main page is replaced in both branches, so the back button leads to a
                    // fresh HomePage whether or not a popup is still on the stack.
                    App.Current.MainPage = new Views.HomePage();
                }
                else
                {
                    App.Current.MainPage = new Views.HomePage();
                }
                // Returning true tells the platform the back press was handled here.
                return true;
            }
            catch (Exception CantCloseThePopup)
            {
                return false;
            }
        }

        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<Models.AppSetting>();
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
                    }
                }
                else
                {
                    // With no saved setting, Arabic is shown, the same as a stored "ar".
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception e)
            {

            }
        }
    }
}
