/*
 * Menu page with three buttons, each pushing a modal page for daily activities, the activity chart
 * or total calories. The constructor builds the XAML, attaches a slide menu and then calls
 * DetectLanguage. DetectLanguage reads the stored AppSetting from SQLite and shows either the
 * English or the Arabic button stack. GoBack pops the modal, while the hardware back button resets
 * the app's main page to HomePage.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages;
using SlideOverKit;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.TrackerActivitiesPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainTrakerButtonsPage : MenuContainerPage
	{
		#region Global

		public AppSetting AppLanguage { get; set; }

		#endregion

		#region Constructor

		public MainTrakerButtonsPage()
        {
			try
			{
                InitializeComponent();
				SlideMenu = new SlideMenu();
                DetectLanguage();
            }
			catch (Exception exception) { }
		}

		#endregion

		#region Page Event method

		private void OpenActivitiesPage(object sender, EventArgs e)
        {
			try
			{
                // The push is not awaited, so this catch only sees exceptions raised before the
                // call returns its task.
                Navigation.PushModalAsync(new MainDailyActivitiesPage());
            }
			catch (Exception exception) { }

		}

		private void OpenDailyActivityChartPage(object sender, EventArgs e)
		{
			try
			{
				Navigation.PushModalAsync(new DailyActivityChartPage());
			}
			catch (Exception exception) { }
		}

		private void OpenDailyTotalCaloriesPage(object sender, EventArgs e)
		{
			try
			{
				Navigation.PushModalAsync(new DailyActivityTotalCaloriesPage());
			}
			catch (Exception exception) { }
		}

		public void DetectLanguage()
		{
			try
			{
				AppLanguage = SqliteService.GetOneObject<AppSetting>();
				// A missing settings row falls to the else branch and gets the same Arabic layout
				// as language "ar".
				if (AppLanguage != null)
				{
					// The comparison is exact and case-sensitive, so only "ar" selects Arabic and
					// any other value shows English.
					if (AppLanguage.language.Equals("ar"))
					{
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
						activities.Text = "الأنشطة";
                        dailyChart.Text = "السجل الشهرى";
						dailyCalories.Text = "الأنشطة اليومية";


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
					activities.Text = "الأنشطة";
					dailyChart.Text = "السجل الشهرى";
					dailyCalories.Text = "الأنشطة اليومية";
				}
			}
			catch (Exception exception) { }
		}

		private void GoBack(object sender, EventArgs e)
		{
			try
			{
				Navigation.PopModalAsync();
			}
			catch (Exception exception) { }
		}

		#endregion

		#region Physical button Overriden events

		protected override bool OnBackButtonPressed()
		{
			try
			{
				// The base result is ignored, and returning true marks the press as handled after
				// HomePage replaces the main page.
				base.OnBackButtonPressed();
				Application.Current.MainPage = new HomePage();
				return true;
			}
			catch (Exception e) { return false; }
		}

		#endregion
	}
}
