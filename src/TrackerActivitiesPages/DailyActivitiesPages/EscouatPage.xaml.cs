/*
 * Calculates the calories burned for a number of minutes the user enters, and can save the result
 * as an activity record. DetectLanguage runs from the constructor and reads the stored setting to
 * show either the Arabic or the English input stack. Both click handlers then use that stack's
 * visibility to choose which entry box and result label to work with, and use AppLanguage only for
 * the language of messages. Each calculation reads the stored user for the weight and computes
 * minutes × 0.134 × weight. AddClicked also passes a filled GenericModel to the AllViewModel set
 * as BindingContext, and closes the modal page once the save reports success.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EscouatPage : ContentPage
    {
        public System.Collections.Generic.List<EscouatModel> AllData;
        /// <summary>
        /// Set by DetectLanguage, and not null once that method finishes without an exception. The
        /// handlers read its language field only to choose the message language; the input branch
        /// follows ArabicStack instead.
        /// </summary>
        public AppSetting AppLanguage { get; set; }

        /// <summary>
        /// DetectLanguage has to run after InitializeComponent, because it sets IsVisible on the
        /// named stacks that InitializeComponent creates. An exception from InitializeComponent is
        /// swallowed here, which skips both DetectLanguage and the BindingContext assignment.
        /// </summary>
        public EscouatPage()
        {
            try
            {
                InitializeComponent();

                DetectLanguage();
                // Register AllViewModel ViewModel Instance
                this.BindingContext = new AllViewModel();

            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Shows the calories for the entered minutes without saving anything. The stored user
        /// supplies the weight; with no user, the app switches to the login page instead. Example:
        /// 30 minutes at a weight of 70 gives 30 × 0.134 × 70, about 281.4. It is shown with
        /// default double formatting and no rounding, so extra decimal digits can appear.
        /// </summary>
        private void CalculateClicked(object sender, EventArgs e)
        {
            try
            {
                //check user
               RegisterModel userObj= SqliteService.GetOneObject<RegisterModel>();
                if (userObj != null)
                {              //ar
                    // The visible stack, set by DetectLanguage, decides which entry and label are
                    // used, not AppLanguage directly.
                    if (ArabicStack.IsVisible == true)
                    {
                        //validate if string is empty or not
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            // Parsing happens only after OnlyNumberVaildation accepts the text.
                            // double.Parse on the minutes and on the stored Weight string uses the
                            // current culture, and a failure in either one lands in the catch
                            // below.
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                // Nothing in this page hides the result stack again, so a later
                                // invalid entry leaves the previous result showing.
                                arabicCaloriesStack.IsVisible = true;
                                calories.Text = (double.Parse(duration.Text) * 0.134 * double.Parse(userObj.Weight)).ToString()+ "سعر حرارى";
                            }
                            else
                            {
                                //Toast
                                Acr.UserDialogs.UserDialogs.Instance.Toast("أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(3));
                            }

                        }
                        else
                        {
                            //Toast
                            Acr.UserDialogs.UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(3));
                        }
                    }
                    else//eng
                    {
                        {
                            //validate if string is empty or not
                            if (!string.IsNullOrEmpty(englsihDuration.Text))
                            {
                                // Mirrors the Arabic branch, but reads englsihDuration and writes
                                // englishCalories with an English suffix.
                                if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                                {
                                    englishCaloriesStack.IsVisible = true;
                                    englishCalories.Text = ((double.Parse(englsihDuration.Text) * 0.134 * double.Parse(userObj.Weight)).ToString())+ " Calory";
                                }
                                else
                                {
                                    //Toast
                                    Acr.UserDialogs.UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(3));
                                }

                            }
                            else if (AppLanguage.language.Equals("ar"))
                            {
                                //Toast
                                Acr.UserDialogs.UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(1));
                            }
                            else
                            {
                                //Toast
                                Acr.UserDialogs.UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(1));
                            }
                        }
                    }
                }

                else
                {
                    //go to login page
                    Application.Current.MainPage = new Views.User.LoginPage();
                    // MainPage is replaced before the toast, so the message appears over the login
                    // page. AppLanguage is read here, so this branch relies on DetectLanguage
                    // having set it.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        //Toast
                        Acr.UserDialogs.UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        //Toast
                        Acr.UserDialogs.UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception ex)
            {

                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage.language.Equals("ar"))
                {
                    //Toast
                    Acr.UserDialogs.UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(1));
                }
                else
                {
                    //Toast
                    Acr.UserDialogs.UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(1));
                }
            }
        }

        /// <summary>
        /// Reads the single stored AppSetting and shows exactly one of the two stacks: ArabicStack
        /// when language equals "ar", and EnglishStack for any other value. With no stored setting,
        /// it uses an in-memory Arabic setting, which this method does not save. Any exception is
        /// swallowed, leaving the visibility of the stacks as it was.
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
                    // When no setting is stored, the page falls back to Arabic, and reads it as Arabic.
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
        /// Closes this page by popping the modal stack, so the page is expected to have been pushed
        /// modally. The returned task is not awaited.
        /// </summary>
        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                this.Navigation.PopModalAsync();

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Uses the same validation and formula as CalculateClicked, then saves the result and
        /// closes the page. It is async void because it is an event handler. Because the awaits sit
        /// inside the try, an exception thrown by SaveOneActivity or PopModalAsync is caught and
        /// shown as a toast rather than escaping.
        /// </summary>
        private async void AddClicked(object sender, EventArgs e)
        {
            try
            {
                //check user
                RegisterModel userObj = SqliteService.GetOneObject<RegisterModel>();
                if (userObj != null)
                {              //ar
                    if (ArabicStack.IsVisible == true)
                    {
                        //validate if string is empty or not
                        if (!string.IsNullOrEmpty(duration.Text))
                        {
                            if (ValidationServices.OnlyNumberVaildation(duration.Text))
                            {
                                arabicCaloriesStack.IsVisible = true;
                                // The label is updated before the save, so the value stays visible
                                // if the save fails.
                                calories.Text = (double.Parse(duration.Text) * 0.134 * double.Parse(userObj.Weight)).ToString()+ "سعر حرارى";

                                // The same product is computed four times from the entry text.
                                // AllTotalCalories keeps the number, while TotalCalories and
                                // TotalCaloriesAr hold formatted text with English and Arabic
                                // suffixes. Minutes always gets the English suffix. Date stores
                                // the weekday and date as text in the current culture, alongside
                                // the DateTime in Date1.
                                GenericModel result = new GenericModel()
                                {
                                    AllTotalCalories = double.Parse(duration.Text) * 0.134 * double.Parse(userObj.Weight),
                                    Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                    Date1 = DateTime.Now,
                                    Minutes = duration.Text + " Minutes",
                                    UserId = App.UserId,
                                    Image = "escouat_image",
                                    TotalCalories = (double.Parse(duration.Text) * 0.134 * double.Parse(userObj.Weight)).ToString() + " Calories",
                                    TotalCaloriesAr = (double.Parse(duration.Text) * 0.134 * double.Parse(userObj.Weight)).ToString()+ "سعر حرارى "
                                };

                                // The toast and the pop only run after the save succeeds. A
                                // failed save is reported and the page stays open.
                                if (await ((AllViewModel)BindingContext).SaveOneActivity(result))
                                {
                                    //Toast
                                    Acr.UserDialogs.UserDialogs.Instance.Toast("تمت الإضافة بنجاح", TimeSpan.FromSeconds(2));
                                    //go back
                                    await this.Navigation.PopModalAsync();
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(2));
                                }
                            }
                            else
                            {
                                //Toast
                                Acr.UserDialogs.UserDialogs.Instance.Toast("أدخل أرقام فقط من فضلك", TimeSpan.FromSeconds(3));
                            }

                        }
                        else
                        {
                            //Toast
                            Acr.UserDialogs.UserDialogs.Instance.Toast("أدخل عدد الدقائق من فضلك", TimeSpan.FromSeconds(1));
                        }
                    }
                    else//eng
                    {
                        {
                            //validate if string is empty or not
                            if (!string.IsNullOrEmpty(englsihDuration.Text))
                            {
                                if (ValidationServices.OnlyNumberVaildation(englsihDuration.Text))
                                {
                                    englishCaloriesStack.IsVisible = true;
                                    englishCalories.Text = (double.Parse(englsihDuration.Text) * 0.134 * double.Parse(userObj.Weight)).ToString() + " Calory";

                                    // Builds the same record from englsihDuration; both the
                                    // English and the Arabic suffix forms are stored regardless of
                                    // which branch runs.
                                    GenericModel result = new GenericModel()
                                    {
                                        AllTotalCalories = double.Parse(englsihDuration.Text) * 0.134 * double.Parse(userObj.Weight),
                                        Date = DateTime.Now.ToString("dddd, dd MMMM yyyy"),
                                        Date1 = DateTime.Now,
                                        Minutes = englsihDuration.Text + " Minutes",
                                        UserId = App.UserId,
                                        Image = "escouat_image",
                                        TotalCalories = (double.Parse(englsihDuration.Text) * 0.134 * double.Parse(userObj.Weight)).ToString()+ " Calories",
                                        TotalCaloriesAr = (double.Parse(englsihDuration.Text) * 0.134 * double.Parse(userObj.Weight)).ToString()+ "سعر حرارى "
                                    };

                                    // This relies on the constructor having set an AllViewModel as
                                    // BindingContext. If BindingContext is null, the call throws
                                    // and the catch below reports an error.
                                    if (await ((AllViewModel)BindingContext).SaveOneActivity(result))
                                    {
                                        //Toast
                                        Acr.UserDialogs.UserDialogs.Instance.Toast("Added Successfully", TimeSpan.FromSeconds(2));
                                        //go back
                                        await this.Navigation.PopModalAsync();
                                    }
                                    else
                                    {
                                        Acr.UserDialogs.UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(2));
                                    }
                                }
                                else
                                {
                                    //Toast
                                    Acr.UserDialogs.UserDialogs.Instance.Toast("Enter Only Numbers Please", TimeSpan.FromSeconds(3));
                                }

                            }
                            else
                            {
                                //Toast
                                Acr.UserDialogs.UserDialogs.Instance.Toast("Enter Minutes Please", TimeSpan.FromSeconds(1));
                            }
                        }
                    }
                }

                else
                {
                    //go to login page
                    Application.Current.MainPage = new Views.User.LoginPage();
                    // Same login redirect and message choice as in CalculateClicked.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        //Toast
                        Acr.UserDialogs.UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        //Toast
                        Acr.UserDialogs.UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception ex)
            {

                // A missing user takes the else above; any other failure (e.g. a stored weight that
                // is not a number) is reported here, and the user stays on this page.
                if (AppLanguage.language.Equals("ar"))
                {
                    //Toast
                    Acr.UserDialogs.UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(1));
                }
                else
                {
                    //Toast
                    Acr.UserDialogs.UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(1));
                }
            }
        }
    }
}
