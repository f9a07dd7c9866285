/*
 * Estimates the calories burned in a pool session and can save the result as an activity. The page
 * shows either an Arabic or an English input stack, chosen by DetectLanguage from the stored
 * AppSetting. Both click handlers branch on which stack is visible to pick the entry, the result
 * label and the toast texts. Each handler loads the stored RegisterModel for the user's weight,
 * multiplies the minutes by 0.162 and then by that weight, and shows the figure. AddClicked also
 * saves it through the AllViewModel set as BindingContext and closes the modal page, and with no
 * stored user both handlers send the app to the login page.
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
    public partial class PoolPage : ContentPage
    {
        /// <summary>
        /// Filled by DetectLanguage. The error and account toasts read it, and they treat a null
        /// setting as Arabic, the same default DetectLanguage uses.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        List<PoolModel> AllData;

        /// <summary>
        /// Any exception during setup is swallowed, so a failure here leaves the page as far as it
        /// got instead of crashing.
        /// </summary>
        public PoolPage ()
		{
            try
            {
                InitializeComponent ();
                // Must follow InitializeComponent, because it sets visibility on the named stacks
                // that the markup creates.
                DetectLanguage();
                // AddClicked casts this back to AllViewModel to save. If it were any other type,
                // the cast yields null and the save call throws into the handler's catch, which
                // shows the error toast.
                this.BindingContext = new AllViewModel();
            }
            catch (Exception)
            {

            }
		}
        /// <summary>
        /// Shows the estimate without saving it. The weight is read from storage on each click, so
        /// a changed profile weight takes effect at once.
        /// </summary>
        private void CalculateClicked(object sender, EventArgs e)
        {
            try
            {
                RegisterModel model = SqliteService.GetOneObject<RegisterModel>();
                if (model != null)
                {
                    // The visible stack, not AppLanguage, picks the branch, so the entry read is
                    // always the one the user could see and type into.
                    if ( ArabicStack.IsVisible )
                    {
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            // Empty input is rejected first, then non-numeric text; only text that
                            // passes both reaches double.Parse. For example, 30 minutes and a
                            // stored weight of 70 give 30 × 0.162 = 4.86, then 4.86 × 70 ≈ 340.2,
                            // shown with the Arabic unit text appended.
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                // Made visible here so the result label appears once a valid
                                // figure exists.
                                arabicCaloriesStack.IsVisible = true;
                                calories.Text = ((((double.Parse(duration.Text)) * 0.162) * double.Parse(model.Weight)) + "سعر حرارى");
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
                        // Mirrors the Arabic path with the other entry, label and messages. For
                        // example, 45 minutes at a weight of 80 give 45 × 0.162 = 7.29, then 7.29
                        // × 80 ≈ 583.2, followed by " Calory".
                        if (!string.IsNullOrEmpty(englsihDuration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                            {
                                englishCaloriesStack.IsVisible = true;
                                englishCalories.Text = ((((double.Parse(englsihDuration.Text)) * 0.162) * double.Parse(model.Weight)) + " Calory");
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
                    // MainPage is replaced before the toast, so the message appears as the app
                    // switches to the login page.
                    App.Current.MainPage = new Views.User.LoginPage();
                    // A null AppLanguage counts as Arabic here, the same default DetectLanguage
                    // uses when no setting is stored.
                    if (AppLanguage == null || "ar".Equals(AppLanguage.language))
                    {
                        UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception)
            {
                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage == null || "ar".Equals(AppLanguage.language))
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
        /// Only the exact value "ar" selects the Arabic stack, any other stored value selects
        /// English, and a missing setting falls back to Arabic. If the stored language is null,
        /// Equals throws, the catch swallows it, and both stacks keep their markup visibility.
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
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
                
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Closes this page by popping the modal stack. Any exception thrown while starting the pop
        /// is swallowed.
        /// </summary>
        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopModalAsync();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Uses the same validation and formula as CalculateClicked, then builds one activity
        /// record and saves it; the page closes only on a successful save. Because the try is
        /// inside this async method, exceptions from the awaited save or pop are also caught below.
        /// </summary>
        private async void AddClicked(object sender, EventArgs e)
        {
            try
            {

                // Without a user record there is no weight to compute with, so nothing is saved
                // and the user is sent to the login page.
                RegisterModel model = SqliteService.GetOneObject<RegisterModel>();
                if (model != null)
                {
                    if (ArabicStack.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            if (!string.IsNullOrEmpty(duration.Text))
                            {
                                if (ValidationServices.OnlyNumberVaildation(duration.Text))
                                {
                                    arabicCaloriesStack.IsVisible = true;
                                    calories.Text = ((((double.Parse(duration.Text)) * 0.162) * double.Parse(model.Weight)) + "سعر حرارى");
                                    // The record holds the calories both as a number
                                    // (AllTotalCalories) and as display strings with English and
                                    // Arabic unit text, whatever the page language; Minutes always
                                    // gets an English suffix. Date is text formatted with the
                                    // current culture, while Date1 keeps the raw DateTime. Each
                                    // double.Parse repeats the calculation on the same text, so
                                    // all fields carry the same figure.
                                    GenericModel generic = new GenericModel
                                    {
                                        AllTotalCalories = ((double.Parse(duration.Text)) * 0.162) * double.Parse(model.Weight),
                                        Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                        Date1 = DateTime.Now,
                                        Minutes = duration.Text + " Minutes",
                                        UserId = App.UserId,
                                        Image = "pool",
                                        TotalCalories = ((((double.Parse(duration.Text)) * 0.162) * double.Parse(model.Weight)) + " Calories"),
                                        TotalCaloriesAr = ((((double.Parse(duration.Text)) * 0.162) * double.Parse(model.Weight)) + "سعر حرارى "),
                                    };
                                    // The toast and the pop run only after the save succeeds; a
                                    // failed save is shown and the page stays open.
                                    if (await (BindingContext as AllViewModel).SaveOneActivity(generic))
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
                                UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(3));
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
                                englishCalories.Text = ((((double.Parse(englsihDuration.Text)) * 0.162) * double.Parse(model.Weight)) + " Calory");
                                // Same record as in the Arabic branch, built from the English
                                // entry. Image is the fixed "pool" value and UserId comes from
                                // App.UserId.
                                GenericModel generic = new GenericModel
                                {
                                    AllTotalCalories = ((double.Parse(englsihDuration.Text)) * 0.162) * double.Parse(model.Weight),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = englsihDuration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "pool",
                                    TotalCalories = ((((double.Parse(englsihDuration.Text)) * 0.162) * double.Parse(model.Weight)) + " Calories"),
                                    TotalCaloriesAr = ((((double.Parse(englsihDuration.Text)) * 0.162) * double.Parse(model.Weight)) + "سعر حرارى "),
                                };
                                // The toast and the pop follow only a true result from
                                // SaveOneActivity. On false, the page stays open with the entered
                                // minutes still in place.
                                if (await (BindingContext as AllViewModel).SaveOneActivity(generic))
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
                    // Same login redirect as in CalculateClicked, with the toast language chosen
                    // from AppLanguage.
                    App.Current.MainPage = new Views.User.LoginPage();
                    if (AppLanguage == null || "ar".Equals(AppLanguage.language))
                    {
                        UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception)
            {
                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage == null || "ar".Equals(AppLanguage.language))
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
