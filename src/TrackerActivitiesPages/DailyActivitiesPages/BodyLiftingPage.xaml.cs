/*
 * Estimates the calories burned by body lifting from the minutes typed in and the registered
 * user's stored weight, using minutes × 0.17 × weight, and can save the result as an activity
 * record. The stored language setting is read once when the page is built and decides whether the
 * Arabic or the English input stack is visible. Both button handlers then branch on whether the
 * Arabic stack is visible, not on the setting itself, so the stack that is shown is the one whose
 * fields are read. Each handler first loads the registered user from SQLite and sends the app to
 * the login page if there is none. Calculate only fills in the result label. Add also saves a
 * GenericModel through the AllViewModel bound as the page's context, then closes this modal page
 * on success.
 */
using LifeStyle.ViewModels;
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views.User;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BodyLiftingPage : ContentPage
    {
        public List<BodyLiftingModel> AllData;
        /// <summary>
        /// Holds the setting loaded by DetectLanguage, or null if none is stored. The handlers
        /// treat null the same as "ar" when choosing the language of a toast.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public BodyLiftingPage()
        {
            try
            {
                InitializeComponent();
                // Runs after InitializeComponent because it sets the visibility of the named
                // stacks, which exist only once the XAML is loaded.
                DetectLanguage();
                // AddClicked casts this context back to AllViewModel to save. CalculateClicked
                // does not use it.
                BindingContext = new AllViewModel();
            }
            catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// Shows the estimate without saving anything. Only the label of the visible language stack
        /// is filled in.
        /// </summary>
        void CalculateClicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The user is read again on each press, so a weight changed since the page opened
                // is picked up.
                var user = SqliteService.GetOneObject<RegisterModel>();
                if( user != null )
                {
                    // The visible stack decides which entry is read. With no stored setting,
                    // DetectLanguage shows the Arabic stack, so this branch is taken.
                    if(ArabicStack.IsVisible)
                    {
                        if(!string.IsNullOrEmpty(duration.Text))
                        {
                            // double.Parse below runs only after this check passes. An empty entry
                            // is caught by the test before it with its own message.
                            if(ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                arabicCaloriesStack.IsVisible = true;
                                // user.Weight is parsed on every press. If the stored text is not
                                // a number, the exception goes to the outer catch, which shows it.
                                calories.Text = ((double.Parse(duration.Text)) * (0.17) * (double.Parse(user.Weight))).ToString() + "سعر حرارى";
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
                        // The English path mirrors the Arabic one, reading englsihDuration and
                        // writing englishCalories with English messages.
                        if(!string.IsNullOrEmpty(englsihDuration.Text))
                        {
                            if(ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                            {
                                englishCaloriesStack.IsVisible = true;
                                // For example, 30 minutes and a stored weight of 70 give 30 × 0.17
                                // × 70, roughly 357. The printed double can show extra digits from
                                // floating-point rounding.
                                englishCalories.Text = ((double.Parse(englsihDuration.Text)) * (0.17) * (double.Parse(user.Weight))).ToString() + " Calory";
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(3));
                            }
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(3));
                        }
                    }
                }
                else
                {
                    // The main page is replaced before the toast is shown, so the message appears
                    // over the login page rather than this one.
                    App.Current.MainPage = new LoginPage();
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(4));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(4));
                    }
                }
            }
            catch (Exception ex) 
            {
                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                {
                    UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(4));
                }
                else
                {
                    UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(4));
                }
            }

        }
        /// <summary>
        /// Arabic is the default: the Arabic stack is shown when no setting is stored or when it
        /// equals "ar". Any other language value shows the English stack.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                // The else at the same indent below pairs with this null test, not with the inner
                // language test, since the inner if/else is one statement.
                if (AppLanguage != null)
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
                else
                {
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Removes the top modal page, which is this page when it was opened modally.
        /// </summary>
        void GoBack(System.Object sender, System.EventArgs e)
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
        /// Repeats the checks and calculation of CalculateClicked, then stores the result. The page
        /// closes only after the view model reports a successful save.
        /// </summary>
        async void AddClicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                var user = SqliteService.GetOneObject<RegisterModel>();
                if (user != null)
                {
                    if (ArabicStack.IsVisible)
                    {
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                arabicCaloriesStack.IsVisible = true;
                                // The label is updated before saving, so the user sees the value
                                // even if the save then fails.
                                calories.Text = ((double.Parse(duration.Text)) * (0.17) * (double.Parse(user.Weight))).ToString() + "سعر حرارى";
                                // The same product is computed three times: as the raw number in
                                // AllTotalCalories, and as English and Arabic labelled text. Date
                                // holds the formatted day name and date in the current culture,
                                // while Date1 keeps the full DateTime.
                                GenericModel model = new GenericModel
                                {
                                    AllTotalCalories = (double.Parse(duration.Text)) * (0.17) * (double.Parse(user.Weight)),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = duration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "body_lifting",
                                    TotalCalories = ((double.Parse(duration.Text)) * (0.17) * (double.Parse(user.Weight))).ToString() + " Calories",
                                    TotalCaloriesAr = ((double.Parse(duration.Text)) * (0.17) * (double.Parse(user.Weight))).ToString() + " سعر حرارى",
                                };
                                // If the binding context is not an AllViewModel, the conditional
                                // access yields null, and awaiting null throws. That exception is
                                // caught below and shown.
                                if (await (BindingContext as AllViewModel)?.SaveOneActivity(model))
                                {
                                    UserDialogs.Instance.Toast("تمت الإضافة بنجاح", TimeSpan.FromSeconds(2));
                                    // The page is popped only after the success toast is queued.
                                    // On failure the page stays open so the entry can be retried.
                                    await Navigation.PopModalAsync();
                                }
                                else
                                {
                                    // Reached when SaveOneActivity completes with false, as
                                    // opposed to an exception, which goes to the outer catch.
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
                        if (!string.IsNullOrEmpty(englsihDuration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                            {
                                englishCaloriesStack.IsVisible = true;
                                // A parse failure here only leaves the label unchanged. The same
                                // parse repeats when the model is built and throws there instead,
                                // which sends control to the outer catch.
                                try
                                {
                                    englishCalories.Text = ((double.Parse(englsihDuration.Text)) * (0.17) * (double.Parse(user.Weight))).ToString() + " Calory";
                                }
                                catch(Exception)
                                {
                                }
                                
                                // Uses the same fields as the Arabic model. Only the spacing
                                // around the Arabic unit text in TotalCaloriesAr differs.
                                GenericModel model = new GenericModel
                                {
                                    AllTotalCalories = (double.Parse(englsihDuration.Text)) * (0.17) * (double.Parse(user.Weight)),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = englsihDuration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "body_lifting",
                                    TotalCalories = ((double.Parse(englsihDuration.Text)) * (0.17) * (double.Parse(user.Weight))).ToString() + " Calories",
                                    TotalCaloriesAr = ((double.Parse(englsihDuration.Text)) * (0.17) * (double.Parse(user.Weight))).ToString() + "سعر حرارى ",
                                };
                                // Like the Arabic branch, this awaits the view model's save
                                // result, and a binding context of any other type ends in the
                                // outer catch.
                                if (await (BindingContext as AllViewModel)?.SaveOneActivity(model))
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
                            UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(3));
                        }
                    }
                }
                else
                {
                    // Same handling as in CalculateClicked: with no registered user nothing is
                    // calculated or saved, and the app moves to the login page.
                    App.Current.MainPage = new LoginPage();
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(4));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(4));
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                {
                    UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(4));
                }
                else
                {
                    UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(4));
                }
            }
        }
    }
}
