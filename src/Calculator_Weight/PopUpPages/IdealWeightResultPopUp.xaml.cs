/*
 * Shows an ideal-weight result popup in either Arabic or English. The constructor builds the UI,
 * picks the visible language stack from the stored app setting, and stores the three result
 * values. OnAppearing then writes those values into the labels of whichever stack is visible.
 * Closing pops the popup, while the back button also replaces the main page with a new HomePage.
 * Every method catches and discards exceptions.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.Calculator_Weight.PopUpPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class IdealWeightResultPopUp : Rg.Plugins.Popup.Pages.PopupPage
	{
		public double NaturalWeight { get; set; }
		public double BodyMass { get; set; }
		public string BodyMassStatus { get; set; }
		public bool isMale { get; set; }
		public AppSetting AppLanguage { get; set; }
        

		public IdealWeightResultPopUp (double naturalWeight,double bodyMass,string bodyMassStatus)
		{
			try
			{
				InitializeComponent();
                // This must follow InitializeComponent because it sets visibility on the
                // XAML-created stacks.
                DetectLanguage();
				NaturalWeight = naturalWeight;
				BodyMass = bodyMass;
				BodyMassStatus = bodyMassStatus;

			}
			catch (Exception) { }
		}
		protected override void OnAppearing()
		{
			try
			{

				base.OnAppearing();
			
				// The visibility chosen by DetectLanguage decides which labels get filled; the
				// hidden stack's labels stay unset.
				if (ArabicStack.IsVisible)
				{
				
					naturalWeight.Text = NaturalWeight.ToString() + "كجم ";
					bodyMass.Text = BodyMass.ToString() + " كجم / متر ";
					bodyStatus.Text = BodyMassStatus;
					
				}
				else
				{
				
					bodyStatusEnglish.Text = BodyMassStatus;
					bodyMassEnglish.Text = BodyMass.ToString() + " Kgm / M";
					naturalWeightEnglish.Text = NaturalWeight.ToString() + " Kgm";
				
				}
             
              

			}
			catch (Exception) { }
		}
	
		private void CloseClicked(object sender ,EventArgs e)
		{
			try
			{
				Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
          
               
			}
			catch (Exception) { }
		}
		protected override bool OnBackButtonPressed()
		{
			try
			{
				base.OnBackButtonPressed();
                // Both branches end on a fresh HomePage; returning true marks the back press as
                // handled instead of leaving it to the default.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    try
                    {
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                    }
                    catch (Exception) { }
                    Application.Current.MainPage = new HomePage();
                }
                else
                {
                    Application.Current.MainPage = new HomePage();
                }
                return true;


            }
			catch (Exception) { return false; }
		}
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Only the exact value "ar" selects Arabic; any other stored language shows
                    // English.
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
                    // With no stored setting, the page defaults to Arabic.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }

            }
            catch (Exception) { }
        }
    }
}
