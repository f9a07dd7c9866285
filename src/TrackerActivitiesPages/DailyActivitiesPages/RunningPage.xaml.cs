/*
 * Turns minutes of running into calories burned, using the signed-in user's stored weight, and can
 * save the result as an activity. The constructor loads the XAML, then DetectLanguage reads the
 * stored AppSetting and shows either the Arabic or the English input stack. Both click handlers
 * later use whichever stack is visible to choose the entry field and labels they read and write.
 * CalculateClicked only shows the figure. AddClicked also builds a GenericModel, saves it through
 * the AllViewModel set as BindingContext, and closes the modal page on success. When no
 * RegisterModel is stored, both handlers replace the app's main page with LoginPage.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using LifeStyle.Views.User;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunningPage : ContentPage
    {
        private List<RunningModel> AllData;
        /// <summary>
        /// Set by DetectLanguage, which substitutes an Arabic default when no setting is stored. It
        /// stays null only if reading the setting throws, and the catch blocks of both handlers
        /// test for that.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public RunningPage()
        {
            try
            {
                // InitializeComponent must run first because DetectLanguage toggles the stacks it
                // creates. An exception from any of these three steps is swallowed, leaving the
                // page with whatever was set before the failure.
                InitializeComponent();
                DetectLanguage();
                BindingContext = new AllViewModel();


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Shows calories for the entered minutes without saving anything. Checks run in order: a
        /// stored user must exist, the field for the visible language must be non-empty, and it
        /// must pass OnlyNumberVaildation. Only then is anything parsed.
        /// </summary>
        private void CalculateClicked(object sender, EventArgs e)
        {
            try
            {
                var userData = SqliteService.GetOneObject<RegisterModel>();
                if (userData != null)
                {
                    // The visible stack, not AppLanguage, selects the Arabic entry field and
                    // labels, so this handler follows whatever DetectLanguage showed.
                    if (ArabicStack.IsVisible)
                    {
                        if(!string.IsNullOrEmpty(duration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                // The result stack is revealed before the text is set, so a parse
                                // failure on the next line still leaves it shown.
                                arabicCaloriesStack.IsVisible = true;
                                // Calories are minutes × 0.134 × stored weight. For example, 30
                                // minutes at weight 70 gives about 281.4. Weight is stored as a
                                // string and parsed here, so a value that doesn't parse throws and
                                // lands in the catch, which shows the error.
                                calories.Text = ((double.Parse(duration.Text) * 0.134) * double.Parse(userData.Weight)).ToString() + "سعر حرارى";
                            }
                            else
                            {
                                // A failed number check is shown for three seconds, an empty field
                                // for one.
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
                        if(!string.IsNullOrEmpty(englsihDuration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                            {
                                englishCaloriesStack.IsVisible = true;
                                // Same formula as the Arabic branch; only the target label and the
                                // unit text differ.
                                englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.134) * double.Parse(userData.Weight)).ToString() + " Calory";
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
                    // The main page is replaced rather than pushed, so there is no back step to
                    // this page. The toast that follows uses the stored language.
                    Application.Current.MainPage = new LoginPage();
                    // If AppLanguage is null, this line throws after the main page has already
                    // switched, and the catch then shows the Arabic error toast.
                    if(AppLanguage.language.Equals("ar"))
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
                if (AppLanguage == null || AppLanguage.language.Equals("ar"))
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
        /// Called from the constructor after InitializeComponent, and it sets the stack visibility
        /// that both click handlers rely on.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Equals is an exact, case-sensitive match, so only the value "ar" gives
                    // Arabic and any other stored value shows the English stack. If this
                    // completes, exactly one stack is visible.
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
                    // With no stored setting, Arabic is the default, and the page reads it as Arabic.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // The pop is not awaited, so the handler returns at once and the catch sees only
                // exceptions thrown before the task is returned.
                Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs the same checks and calculation as CalculateClicked, then saves the result. Because
        /// the save and the pop are awaited inside the try, their exceptions also reach the catch
        /// of this async void handler.
        /// </summary>
        private async void AddClicked(object sender, EventArgs e)
        {
            try
            {
                var userData = SqliteService.GetOneObject<RegisterModel>();
                if (userData != null)
                {
                    if (ArabicStack.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                arabicCaloriesStack.IsVisible = true;
                                calories.Text = ((double.Parse(duration.Text) * 0.134) * double.Parse(userData.Weight)).ToString() + "سعر حرارى";
                                // One record keeps the calories three ways: as a number, as
                                // English text and as Arabic text. For example, 10 minutes at
                                // weight 80 gives about 107.2, stored as AllTotalCalories; its
                                // ToString text plus " Calories" becomes TotalCalories, and
                                // Minutes becomes "10 Minutes" even in this Arabic branch. Date is
                                // a display string formatted with the current culture, while Date1
                                // keeps the raw DateTime.
                                GenericModel data = new GenericModel
                                {
                                    AllTotalCalories = (double.Parse(duration.Text) * 0.134) * double.Parse(userData.Weight),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = duration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "main_running",
                                    TotalCalories = ((double.Parse(duration.Text) * 0.134) * double.Parse(userData.Weight)).ToString() + " Calories",
                                    TotalCaloriesAr = ((double.Parse(duration.Text) * 0.134) * double.Parse(userData.Weight)).ToString() + "سعر حرارى ",

                                };
                                // The cast relies on the constructor setting BindingContext to an
                                // AllViewModel. The save is awaited before the success toast and
                                // the pop. If it fails, the failure is shown and the page stays.
                                if (await ((AllViewModel)BindingContext).SaveOneActivity(data))
                                {
                                    UserDialogs.Instance.Toast("تمت الإضافة بنجاح", TimeSpan.FromSeconds(2));
                                    // Closes the page only after a save has succeeded.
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
                                englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.134) * double.Parse(userData.Weight)).ToString() + " Calory";
                                // Built the same way as in the Arabic branch, but from the English
                                // entry field.
                                GenericModel data = new GenericModel
                                {
                                    AllTotalCalories = (double.Parse(englsihDuration.Text) * 0.134) * double.Parse(userData.Weight),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = englsihDuration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "main_running",
                                    TotalCalories = ((double.Parse(englsihDuration.Text) * 0.134) * double.Parse(userData.Weight)).ToString() + " Calories",
                                    TotalCaloriesAr = ((double.Parse(englsihDuration.Text) * 0.134) * double.Parse(userData.Weight)).ToString() + "سعر حرارى ",

                                };
                                if (await ((AllViewModel)BindingContext).SaveOneActivity(data))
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
                            // Unlike the Arabic branch, this empty-field toast takes its language
                            // from AppLanguage, not from the visible stack.
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(1)); ;

                            }
                            else
                            {
                                UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(1));
                            }
                        }
                    }
                }
                else
                {
                    // As in CalculateClicked, a missing user sends the app to LoginPage before any
                    // input is checked.
                    Application.Current.MainPage = new LoginPage();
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
                if (AppLanguage == null || AppLanguage.language.Equals("ar"))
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
