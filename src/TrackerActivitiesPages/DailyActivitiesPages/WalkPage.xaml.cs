/*
 * Lets a signed-in user enter how many minutes they walked and turns that into burned calories,
 * using the weight stored with their account. The constructor calls DetectLanguage, which shows
 * either the Arabic or the English input stack. CalculateClicked and AddClicked read the duration
 * from whichever stack is visible and apply the same formula. AddClicked also builds a walk
 * activity and saves it through the AllViewModel that the constructor set as the BindingContext.
 * Both handlers send the user to the login page when no account is stored, and they use
 * AppLanguage to pick the language of their toasts.
 */
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WalkPage : ContentPage
	{
		List<WalkModel> AllData;
		/// <summary>
		/// Filled by DetectLanguage, either from the saved AppSetting or, when none is stored, with
		/// an in-memory setting whose language is "ar". The click handlers and their catch blocks
		/// read it to choose toast text.
		/// </summary>
		public AppSetting AppLanguage { get; set; }
		public WalkPage()
		{
			try
			{
				// InitializeComponent has to run before DetectLanguage, because DetectLanguage
				// sets the visibility of the stacks that this call creates from the XAML.
				InitializeComponent();
				DetectLanguage();
				// AddClicked casts BindingContext back to AllViewModel to save an activity, so
				// this has to stay an AllViewModel.
				BindingContext = new AllViewModel();
			}
			catch(Exception ex)
			{

			}
		}

		/// <summary>
		/// Shows the calories without saving anything: minutes × 0.083 × weight. For example, 30
		/// minutes at a weight of 70 gives 30 × 0.083 = 2.49, then 2.49 × 70 ≈ 174.3, followed by
		/// the unit text.
		/// </summary>
		private void CalculateClicked(object sender, EventArgs e)
		{
			try
			{
				// Reads the single stored RegisterModel; null means no account has been registered
				// on this device.
				var user = SqliteService.GetOneObject<RegisterModel>();

				if (user != null)
				{
					// The branch follows which stack DetectLanguage made visible, not AppLanguage
					// itself, so each branch reads and writes only its own layout's controls.
					if (ArabicStack.IsVisible == true)
					{
						if (!string.IsNullOrEmpty(duration.Text))
						{
							// Input is checked in two steps: an empty box gets a "enter minutes"
							// toast, while text that fails the numeric check gets an "only
							// numbers" toast.
							if (ValidationServices.OnlyNumberVaildation(duration.Text))
							{
								arabicCaloriesStack.IsVisible = true;
								// double.Parse uses the current culture, and user.Weight is parsed
								// here too; a weight that does not parse throws and ends in the
								// catch below, which shows the error.
								calories.Text = ((double.Parse(duration.Text) * 0.083) * double.Parse(user.Weight)).ToString() + "سعر حرارى";
							}
							else
							{
								UserDialogs.Instance.Toast("أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(3));
							}

						}
						else
						{
							UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(1));
						}

					}
					else
					{
						if (!string.IsNullOrEmpty(englsihDuration.Text))
						{
							if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
							{
								englishCaloriesStack.IsVisible = true;
								// Same formula as the Arabic branch; only the controls and the
								// unit suffix differ.
								englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.083) * double.Parse(user.Weight)).ToString() + " Calory";
							}
							else
							{
								UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(3));
							}

						}
						else
						{
							UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(1));
						}
					}
				}
				else
				{
					// Replaces the app's root page with the login page instead of pushing it, so
					// the user leaves this modal page and its navigation stack.
					Application.Current.MainPage = new LifeStyle.Views.User.LoginPage();

					if (AppLanguage.language.Equals("ar"))
					{
						UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(1));
					}
					else
					{
						UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(1));
					}
				}
			}
			catch (Exception ex)
			{
				// A missing user takes the else above; any other failure (e.g. a stored weight that
				// is not a number) is reported here, and the user stays on this page.

				if (AppLanguage.language.Equals("ar"))
				{
					UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(1));
				}
				else
				{
					UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(1));
				}
			}
		}

		/// <summary>
		/// Picks the layout from the stored AppSetting. "ar" shows the Arabic stack, any other
		/// stored value shows the English stack, and when no setting exists it defaults to Arabic
		/// without saving one.
		/// </summary>
		public void DetectLanguage()
		{
			try
			{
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
					}
				}
				else
				{
					AppLanguage = new AppSetting { language = "ar" };
					EnglishStack.IsVisible = false;
					ArabicStack.IsVisible = true;
				}

			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// The pop is not awaited, so this handler returns before the page is removed.
		/// </summary>
		private void GoBack(object sender, EventArgs e)
		{
			try
			{
				Navigation.PopModalAsync();
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Runs the same checks and formula as CalculateClicked, then saves the result as a walk
		/// activity. Being async void, it finishes any awaited work after the event has already
		/// returned.
		/// </summary>
		private async void AddClicked(object sender, EventArgs e)
		{
			try
			{
				var user = SqliteService.GetOneObject<RegisterModel>();

				if (user != null)
				{
					if (ArabicStack.IsVisible == true)
					{
						if (!string.IsNullOrEmpty(duration.Text))
						{
							if (ValidationServices.OnlyNumberVaildation(duration.Text))
							{
								arabicCaloriesStack.IsVisible = true;
								calories.Text = ((double.Parse(duration.Text) * 0.083) * double.Parse(user.Weight)).ToString() + "سعر حرارى";
								// Each field is derived from the same minutes and weight: the
								// number goes in AllTotalCalories, and text copies with English
								// and Arabic suffixes go in TotalCalories and TotalCaloriesAr. The
								// date is stored both as a formatted string and as a DateTime.
								// With 30 minutes at a weight of 70, AllTotalCalories is about
								// 174.3.
								GenericModel oneActivity = new GenericModel
								{
									AllTotalCalories = ((double.Parse(duration.Text) * 0.083) * double.Parse(user.Weight)),
									Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
									Date1 = DateTime.Now,
									Minutes = duration.Text + " Minutes",
									UserId = App.UserId,
									Image = "walk",
									TotalCalories = ((double.Parse(duration.Text) * 0.083) * double.Parse(user.Weight)).ToString() + " Calories",
									TotalCaloriesAr = ((double.Parse(duration.Text) * 0.083) * double.Parse(user.Weight)).ToString() + "سعر حرارى "
								};
								// The page is closed only after the save succeeds; a failed save
								// is reported and the page stays open.
								if (await ((AllViewModel)BindingContext).SaveOneActivity(oneActivity))
								{
									UserDialogs.Instance.Toast("تمت الإضافة بنجاح", TimeSpan.FromSeconds(2));
									await Navigation.PopModalAsync();
								}
								else
								{
									UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(2));
								}

							}
							else
							{
								UserDialogs.Instance.Toast("أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(3));
							}

						}
						else
						{
							// In the Arabic layout the empty-input toast still checks AppLanguage,
							// which DetectLanguage sets to Arabic when no setting is saved.
							if (AppLanguage.language.Equals("ar"))
							{
								UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(1));
							}
							else
							{
								UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(1));
							}
						}

					}
					else
					{
						if (!string.IsNullOrEmpty(englsihDuration.Text))
						{
							if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
							{
								englishCaloriesStack.IsVisible = true;
								englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.083) * double.Parse(user.Weight)).ToString() + " Calory";
								// Builds the same record as the Arabic branch, Arabic text field
								// included, so a saved walk looks the same whichever layout was
								// used.
								GenericModel oneActivity = new GenericModel
								{
									AllTotalCalories = ((double.Parse(englsihDuration.Text) * 0.083) * double.Parse(user.Weight)),
									Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
									Date1 = DateTime.Now,
									Minutes = englsihDuration.Text + " Minutes",
									UserId = App.UserId,
									Image = "walk",
									TotalCalories = ((double.Parse(englsihDuration.Text) * 0.083) * double.Parse(user.Weight)).ToString() + " Calories",
									TotalCaloriesAr = ((double.Parse(englsihDuration.Text) * 0.083) * double.Parse(user.Weight)).ToString() + "سعر حرارى "
								};
								if (await ((AllViewModel)BindingContext).SaveOneActivity(oneActivity))
								{
									UserDialogs.Instance.Toast("Added Successfully", TimeSpan.FromSeconds(2));
									await Navigation.PopModalAsync();
								}
								else
								{
									UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(2));
								}
							}
							else
							{
								UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(3));
							}

						}
						else
						{
							UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(1));
						}
					}
				}
				else
				{
					// Same handling as in CalculateClicked: with no stored user, the login page
					// becomes the root and a localized toast follows.
					Application.Current.MainPage = new LifeStyle.Views.User.LoginPage();

					if (AppLanguage.language.Equals("ar"))
					{
						UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(1));
					}
					else
					{
						UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(1));
					}
				}
			}
			catch (Exception ex)
			{
				// A missing user takes the else above; any other failure (e.g. a stored weight that
				// is not a number) is reported here, and the user stays on this page.

				if (AppLanguage.language.Equals("ar"))
				{
					UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(1));
				}
				else
				{
					UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(1));
				}
			}
		}
	}
}
