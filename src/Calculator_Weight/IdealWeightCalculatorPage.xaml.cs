/*
 * Computes an ideal weight and a body mass index from height, weight and a chosen gender, places
 * the index in one of eight bands with Arabic or English text, and opens a popup with the three
 * results. The constructor builds the XAML, attaches the slide menu and calls DetectLanguage.
 * DetectLanguage loads the saved AppSetting from SQLite, switches between the two layout stacks
 * and keeps that setting in AppLanguage, which every later toast and status text reads.
 * OnAppearing then fills the entries and gender from a saved CaloryCalculatorModel, and the gender
 * buttons set Gender, which CalculateClicked needs to be 1 or 2 before it computes. Every method
 * except OnBackButtonPressed catches and discards any exception, so a failure leaves the page
 * unchanged and shows no message.
 */
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views.Calculator_Weight.PopUpPages;
using Rg.Plugins.Popup.Services;
using SlideOverKit;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LifeStyle.Views.Calculator_Weight
{
    [XamlCompilation(XamlCompilationOptions.Compile)] 
    public partial class IdealWeightCalculatorPage : MenuContainerPage
    {
        /// <summary>
        /// Ideal weight from the last calculation, derived from height alone: a male of height 180
        /// gets (180 - 80) * 70 / 100 = 70.
        /// </summary>
        public double NaturalWeight { get; set; }
        /// <summary>
        /// Weight divided by the square of the height in metres, from the last calculation: weight
        /// 72 and height 180 give 72 / (1.8 * 1.8) ≈ 22.2.
        /// </summary>
        public double BodyMass { get; set; }
        /// <summary>
        /// Band text for BodyMass, in Arabic when AppLanguage.language is "ar" and in English
        /// otherwise.
        /// </summary>
        public string BodyMassStatus { get; set; }
        /// <summary>
        /// 0 until a gender is chosen, 1 for male, 2 for female; any other value makes
        /// CalculateClicked show the gender toast instead of computing.
        /// </summary>
        public int Gender { get; set; }
        /// <summary>
        /// Set by DetectLanguage. Status texts compare language with "ar" but toasts compare it
        /// with "en", so a value that is neither gives English statuses and Arabic toasts. If this
        /// stays null, CalculateClicked throws on its first read and its catch ends the click
        /// silently.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public IdealWeightCalculatorPage()
        {
            try
            {
                InitializeComponent();
                // InitializeComponent must run first because DetectLanguage writes to the named
                // controls it creates; if it throws, neither the menu nor the language is set.
                SlideMenu = new SlideMenu();
                DetectLanguage();
            }
            catch (Exception ex)
            {
            }
        }
      
        /// <summary>
        /// Shows the SlideMenu assigned in the constructor.
        /// </summary>
        private void OpenSlideMenu(object sender,EventArgs e)
        {
            try
            {
                ShowMenu();
            }
            catch (Exception ex)
            {
            }
        }
     
        /// <summary>
        /// Keeps the two images and Gender in step; OnAppearing sets the same pairs from saved
        /// data.
        /// </summary>
        private void FemaleClicked(object sender,EventArgs e)
        {
            try
            {
                englishMaleImage.Source = "male_en";
                englishFemaleImage.Source = "female_selected_en";
                Gender = 2;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Mirror of FemaleClicked with the selected image swapped and Gender set to 1.
        /// </summary>
        private void MaleClicked(object sender, EventArgs e)
        {
            try
            {
                englishFemaleImage.Source = "female_en";
                englishMaleImage.Source = "male_selected_en"; 
                Gender = 1;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Checks run in this order: all three fields non-empty, all three numbers above zero,
        /// all three passing OnlyNumberVaildation, then a chosen gender. Age is only checked
        /// here and takes no part in either formula.
        /// </summary>
        private void CalculateClicked(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(englishWeightEntry.Text)&&!string.IsNullOrEmpty(englishAgeEntry.Text)&&!string.IsNullOrEmpty(englishLengthEntry.Text))
                {
                    // Text that is not a number fails here too, and gets the numbers toast below.
                    if(double.TryParse(englishWeightEntry.Text, out double weightValue) && weightValue > 0 && double.TryParse(englishAgeEntry.Text, out double ageValue) && ageValue > 0 && double.TryParse(englishLengthEntry.Text, out double lengthValue) && lengthValue > 0)
                    {
                        if(ValidationServices.OnlyNumberVaildation(englishWeightEntry.Text) && ValidationServices.OnlyNumberVaildation(englishAgeEntry.Text) && ValidationServices.OnlyNumberVaildation(englishLengthEntry.Text))
                        {
                            // The two gender branches differ only in the ideal-weight formula; the
                            // index and band code is repeated in both, so a change to one must be
                            // made in the other.
                            if (Gender == 1)
                            {


                                // Example: height 175 gives 95 * 70 / 100 = 66.5. Heights under 80
                                // give a negative value, e.g. 70 gives -7.
                                NaturalWeight = (double.Parse(englishLengthEntry.Text) - 80) * 70 / 100;
                                // Parse cannot fail here because TryParse already accepted the
                                // same text. Height is above zero, so the divisor is non-zero for
                                // any ordinary height.
                                BodyMass = double.Parse(englishWeightEntry.Text) / (double.Parse(englishLengthEntry.Text) / 100 * (double.Parse(englishLengthEntry.Text) / 100));
                                // Each band includes its lower bound and excludes its upper one,
                                // so exactly 18.5 is Normal Weight and exactly 24.9 is Overweight.
                                // Together the bands cover every value, so BodyMassStatus is
                                // always set before the popup opens.
                                if (BodyMass < 15)
                                {
                                    // Equals is case-sensitive, so only the exact text "ar"
                                    // selects Arabic.
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "ناقص الوزن للغاية";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Underweight Extremely";

                                    }
                                }
                                else if (BodyMass >= 15 && BodyMass < 16)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "ناقص الوزن جدا";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Very Underweight";

                                    }
                                }
                                else if (BodyMass >= 16 && BodyMass < 18.5)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "ناقص الوزن";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Underweight";

                                    }
                                }
                                else if (BodyMass >= 18.5 && BodyMass < 24.9)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "الوزن الطبيعي";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Normal Weight";

                                    }
                                }
                                else if (BodyMass >= 24.9 && BodyMass < 29.9)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "وزن زائد";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Overweight";

                                    }
                                }
                                else if (BodyMass >= 29.9 && BodyMass < 34.9)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "سمنة خفيفة";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Light Obesity";

                                    }
                                }
                                else if (BodyMass >= 34.9 && BodyMass < 39.9)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "سمنة متوسطة";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Average Obesity";

                                    }
                                }
                                else if (BodyMass >= 39.9)
                                {

                                    // The top band has no upper bound. It also catches an infinite
                                    // index from a height so small that its square underflows to
                                    // zero.
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "سمين للغاية";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Extreme Obesity";

                                    }
                                }




                                // The push is not awaited, so the handler returns before the popup
                                // has opened. The three values are passed by value, and the
                                // properties keep them until the next calculation.
                                PopupNavigation.Instance.PushAsync(new IdealWeightResultPopUp(NaturalWeight,BodyMass,BodyMassStatus));
                            }else if(Gender == 2)
                            {

                                // Example: height 170 gives (170 - 70) * 60 / 100 = 60. Heights
                                // under 70 give a negative value.
                                NaturalWeight = (double.Parse(englishLengthEntry.Text) - 70) * 60 / 100;
                                // Same index formula as the male branch.
                                BodyMass = double.Parse(englishWeightEntry.Text) / (double.Parse(englishLengthEntry.Text) / 100 * (double.Parse(englishLengthEntry.Text) / 100));
                                if (BodyMass < 15)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "ناقص الوزن للغاية";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Underweight Extremely";

                                    }
                                }
                                else if (BodyMass >= 15 && BodyMass < 16)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "ناقص الوزن جدا";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Very Underweight";

                                    }
                                }
                                else if (BodyMass >= 16 && BodyMass < 18.5)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "ناقص الوزن";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Underweight";

                                    }
                                }
                                else if (BodyMass >= 18.5 && BodyMass < 24.9)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "الوزن الطبيعي";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Normal Weight";

                                    }
                                }
                                else if (BodyMass >= 24.9 && BodyMass < 29.9)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "وزن زائد";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Overweight";

                                    }
                                }
                                else if (BodyMass >= 29.9 && BodyMass < 34.9)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "سمنة خفيفة";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Light Obesity";

                                    }
                                }
                                else if (BodyMass >= 34.9 && BodyMass < 39.9)
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "سمنة متوسطة";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Average Obesity";

                                    }
                                }
                                else if (BodyMass >= 39.9)
                                {

                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        BodyMassStatus = "سمين للغاية";
                                    }
                                    else
                                    {
                                        BodyMassStatus = "Extreme Obesity";

                                    }
                                }




                                // Same popup as the male branch.
                                PopupNavigation.Instance.PushAsync(new IdealWeightResultPopUp(NaturalWeight, BodyMass, BodyMassStatus));


                            }
                            else
                            {

                                // Reached when Gender is still 0, which happens when no button was
                                // pressed and OnAppearing found no saved inputs.
                                if (AppLanguage.language.Equals("en"))
                                {
                                    UserDialogs.Instance.Toast("Dectect Your Gender Please",TimeSpan.FromSeconds(3));
                                }
                                else
                                {
                                    UserDialogs.Instance.Toast("أختر النوع من فضلك", TimeSpan.FromSeconds(3));
                                }
                                    
                                

                            }
                        }
                        else
                        {

                            // Reached when all three values parse as positive numbers but
                            // OnlyNumberVaildation rejects one of them. It shows the same text as
                            // the empty-field case, not the numbers toast.
                            if (AppLanguage.language.Equals("en"))
                            {
                                UserDialogs.Instance.Toast("Fill All Fields Please", TimeSpan.FromSeconds(3));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("أملا كل البيانات من فضلك", TimeSpan.FromSeconds(3));
                            }



                        }
                                    

                    }
                    else
                    {

                        // A zero or negative value, such as an age of 0, also lands here even
                        // though it is numeric.
                        if (AppLanguage.language.Equals("en"))
                        {
                            UserDialogs.Instance.Toast("Enter Only Numbers", TimeSpan.FromSeconds(3));
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("أدخل ارقام فقط", TimeSpan.FromSeconds(3));
                        }
                        

                    }
                }
                else
                {

                    // Reached when any of the three entries is null or empty.
                    if (AppLanguage.language.Equals("en"))
                    {
                        UserDialogs.Instance.Toast("Fill All Fields Please", TimeSpan.FromSeconds(3));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("أملا كل البيانات من فضلك", TimeSpan.FromSeconds(3));
                    }


                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// The result of base.OnBackButtonPressed is ignored. Returning true tells Xamarin.Forms
        /// the press is handled, so it does no back navigation of its own. The false returned on an
        /// exception lets the default handling run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                base.OnBackButtonPressed();

                // Open popups are closed first, so with the result popup showing, one press closes
                // it and a second press leaves the page.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    try
                    {
                        // Not awaited, so the inner catch only sees exceptions thrown before the
                        // call returns its task. In that case it pops the page instead.
                        PopupNavigation.Instance.PopAllAsync(true);


                    }
                    catch (Exception ex)
                    {
                        Navigation.PopModalAsync();
                    }
                }
                else
                {
                    // Pops this page off the modal stack, as GoBack does.
                    Navigation.PopModalAsync();
                }
               

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Must run after InitializeComponent, since every branch writes to named controls.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                // A null result, when no setting is stored, is handled by the else branch below.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        // The entries named english* get Arabic placeholders here, and they are
                        // the same entries CalculateClicked reads, so both layouts feed one set of
                        // inputs.
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                        // Right-to-left flow is set for each relabelled control so the Arabic text
                        // reads correctly.
                        allNumbers.FlowDirection = FlowDirection.RightToLeft;
                        allNumbers.Text = "يجب إدخال كل الأرقام باللغة الإنجليزية وليس العربية من فضلك";
                        genderLabel.FlowDirection = FlowDirection.RightToLeft;
                        genderLabel.Text = "النوع";
                        ageLabel.FlowDirection = FlowDirection.RightToLeft;
                        ageLabel.Text = "العمر";
                        englishAgeEntry.Placeholder = "العمر";
                        weightLabel.FlowDirection = FlowDirection.RightToLeft;
                        weightLabel.Text = "الوزن";
                        englishWeightEntry.Placeholder = "كجم";
                        heightLabel .FlowDirection = FlowDirection.RightToLeft;
                        heightLabel.Text = "الطول";
                        englishLengthEntry.Placeholder = "سم";
                        computeButton.Text = "إحسب";
                    }
                    else
                    {
                        // Any language other than "ar" only toggles the stacks, so the labels,
                        // placeholders and button keep the text they were given in XAML.
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                    }
                }
                else
                {
                    // With no saved setting, the layout falls back to Arabic, and the page reads
                    // it as Arabic. This block mirrors the "ar" branch, so keep the two in step.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                    allNumbers.FlowDirection = FlowDirection.RightToLeft;
                    allNumbers.Text = "يجب إدخال كل الأرقام باللغة الإنجليزية وليس العربية من فضلك";
                    genderLabel.FlowDirection = FlowDirection.RightToLeft;
                    genderLabel.Text = "النوع";
                    ageLabel.FlowDirection = FlowDirection.RightToLeft;
                    ageLabel.Text = "العمر";
                    englishAgeEntry.Placeholder = "العمر";
                    weightLabel.FlowDirection = FlowDirection.RightToLeft;
                    weightLabel.Text = "الوزن";
                    englishWeightEntry.Placeholder = "كجم";
                    heightLabel.FlowDirection = FlowDirection.RightToLeft;
                    heightLabel.Text = "الطول";
                    englishLengthEntry.Placeholder = "سم";
                    computeButton.Text = "إحسب";
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs each time the page appears, after the constructor. Each time, it overwrites
        /// whatever is typed in the entries with the saved values.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                // The saved age, weight and height are assigned straight to Text, so they are
                // stored as strings. A null result leaves the entries and Gender untouched.
                var calculatorInputs = SqliteService.GetOneObject<CaloryCalculatorModel>();

                if (calculatorInputs != null)
                {
                    englishAgeEntry.Text = calculatorInputs.age;
                    englishWeightEntry.Text = calculatorInputs.weight;
                    englishLengthEntry.Text = calculatorInputs.height;
                    // Any saved gender other than 1, including 0, selects female, so a saved
                    // record always leaves a gender chosen.
                    if (calculatorInputs.gender==1)
                    {
                        Gender = 1;
                        englishMaleImage.Source = "male_selected_en";
                        englishFemaleImage.Source = "female_en";
                    }
                    else
                    {
                        Gender = 2;
                        englishFemaleImage.Source = "female_selected_en";
                        englishMaleImage.Source = "male_en";
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Pops the page without closing open popups, unlike OnBackButtonPressed.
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
    }
}
