/*
 * Runs a two-step daily calorie calculator page. ContinueClicked checks age, weight and height,
 * computes a basal value from them with a constant chosen by gender, saves the raw inputs to
 * SQLite and swaps the input stack for the activity step. CalculateClicked then scales that value
 * by the chosen activity factor, shifts it by the chosen weight goal and shows the figure in a
 * popup. The steps share state through Gender and the three CaloriesDaily properties, so
 * CalculateClicked relies on ContinueClicked having run first. DetectLanguage picks Arabic or
 * English texts from the stored AppSetting, and every method wraps its body in a try that catches
 * all exceptions.
 */
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using SlideOverKit;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.Calculator_Weight
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalorieCalculatorPage : MenuContainerPage
    {
        /// <summary>
        /// Basal value written only by ContinueClicked. It stays 0 until that succeeds, and
        /// CalculateClicked multiplies it by the activity factor.
        /// </summary>
        public double CaloriesDaily { get; set; }
        /// <summary>
        /// CaloriesDaily times the activity factor. CalculateClicked writes it before checking the
        /// weight goal, so it is updated even when the goal toast is shown instead of a result.
        /// </summary>
        public double CaloriesDailyAfterPhysicalBodyExercise { get; set; }
        /// <summary>
        /// Final figure passed to the result popup. It is the activity value minus 298.65, plus
        /// 298.65, or unchanged, depending on which weight-goal option is checked.
        /// </summary>
        public double CaloriesDailyAfterDetectWeightStatus { get; set; }

        /// <summary>
        /// Stays 0 until a gender is clicked or restored by OnAppearing. 1 means male and 2 means
        /// female, and ContinueClicked shows the choose-gender toast for any other value.
        /// </summary>
        public int Gender { get; set; }
        /// <summary>
        /// Filled by DetectLanguage. When no AppSetting row exists it holds "ar", and the page
        /// shows in Arabic.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// Any exception here is swallowed, so a failed InitializeComponent leaves a page whose
        /// handlers will throw and be silently caught.
        /// </summary>
        public CalorieCalculatorPage()
        {
            try
            {
                // Must run first because DetectLanguage writes to the named controls that
                // InitializeComponent creates.
                InitializeComponent();
                // ShowMenu in OpenSlideMenu slides out this menu, so it must be assigned before
                // the user can tap the menu button.
                SlideMenu = new SlideMenu();
                // Sets AppLanguage, which every toast branch later dereferences. If this call
                // fails before the assignment, AppLanguage stays null and those toasts throw into
                // their handlers' catch blocks, so nothing is shown.
                DetectLanguage();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Runs on every appearance, not just the first, so the entries are refilled from the saved
        /// row each time and overwrite unsaved typing.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // The row read here is the one ContinueClicked writes. With no row, the entries
                // and Gender keep their current values.
                var calculatorInputs = SqliteService.GetOneObject<CaloryCalculatorModel>();
                if (calculatorInputs != null)
                {
                    // Values are stored as the raw entry text, so they come back exactly as typed,
                    // not as parsed numbers.
                    englishAgeEntry.Text = calculatorInputs.age;
                    englishWeightEntry.Text = calculatorInputs.weight;
                    englishLengthEntry.Text = calculatorInputs.height;
                    // Only 1 restores male. Any other stored value, including 0, restores female
                    // and sets Gender to 2.
                    if (calculatorInputs.gender == 1)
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
            catch (Exception)
            { }
        }

        /// <summary>
        /// Bound to the menu button. Relies on SlideMenu having been set in the constructor.
        /// </summary>
        void OpenSlideMenu(object sender, EventArgs e)
        {
            try
            {
                ShowMenu();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The image swap and Gender must change together. ContinueClicked reads only Gender to
        /// pick the formula, while the images are the only visible sign of the choice.
        /// </summary>
        void FemaleClicked(object sender, EventArgs e)
        {
            try
            {
                englishMaleImage.Source = "male_en";
                englishFemaleImage.Source = "female_selected_en";
                Gender = 2;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Mirror of FemaleClicked. It selects the male image and sets Gender to 1, which makes
        /// ContinueClicked use the +5 constant instead of -161.
        /// </summary>
        void MaleClicked(object sender, EventArgs e)
        {
            try
            {
                englishFemaleImage.Source = "female_en";
                englishMaleImage.Source = "male_selected_en";
                Gender = 1;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Checks that all three inputs are positive numbers and that a gender is chosen. It then
        /// computes the basal value, saves the inputs and moves to the activity step.
        /// </summary>
        void ContinueClicked(object sender, EventArgs e)
        {
            try
            {
                // double.TryParse uses the current culture. This check runs before the digit-only
                // and non-empty checks below, so it is the first to see the raw text: an empty
                // field or text that is not a number fails here and gets the greater-than-0 toast.
                if (double.TryParse(englishWeightEntry.Text, out double weightValue) && weightValue > 0 && double.TryParse(englishAgeEntry.Text, out double ageValue) && ageValue > 0 && double.TryParse(englishLengthEntry.Text, out double lengthValue) && lengthValue > 0)
                {
                    // Second gate. It runs only on text that already parsed as a positive number,
                    // and ValidationServices decides which characters count. A failure here shows
                    // the only-numbers toast, not the greater-than-0 one.
                    if (ValidationServices.OnlyNumberVaildation(englishWeightEntry.Text) && ValidationServices.OnlyNumberVaildation(englishAgeEntry.Text) && ValidationServices.OnlyNumberVaildation(englishLengthEntry.Text))
                    {
                        if (!string.IsNullOrEmpty(englishWeightEntry.Text) && !string.IsNullOrEmpty(englishAgeEntry.Text) && !string.IsNullOrEmpty(englishLengthEntry.Text))
                        {
                            // Gender picks the final constant of the basal formula. 1 adds 5 and 2
                            // subtracts 161, and any other value falls to the toast branch without
                            // changing stacks or storage.
                            if (Gender == 1)
                            {
                                // The stacks swap before the value is computed and saved. If the
                                // insert below throws, the outer catch swallows it, but the user
                                // has already moved to the activity step with CaloriesDaily set.
                                FirstStack.IsVisible = false;
                                EnglishSecondStack.IsVisible = true;
                                CaloriesDaily = 0;
                                // Worked example: weight 70, height 175, age 30 gives 700 +
                                // 1093.75 - 150 + 5 = 1648.75. double.Parse uses the same current
                                // culture as the earlier TryParse, so it reads the same numbers.
                                CaloriesDaily = (10 * double.Parse(englishWeightEntry.Text)) + (6.25 * double.Parse(englishLengthEntry.Text)) - (5 * double.Parse(englishAgeEntry.Text)) + 5;
                                try
                                {
                                    // Dropping the table before the insert makes these inputs
                                    // replace the earlier ones rather than sit beside them. The
                                    // drop has its own try so that a failure there does not skip
                                    // the insert.
                                    SqliteService.DropTable<CaloryCalculatorModel>();
                                }
                                catch (Exception)
                                {
                                }
                                // Stores the entry texts, not the parsed doubles, together with
                                // the gender code that OnAppearing reads back.
                                CaloryCalculatorModel calculatorInputs = new CaloryCalculatorModel()
                                {
                                    age = englishAgeEntry.Text,
                                    height = englishLengthEntry.Text,
                                    weight = englishWeightEntry.Text,
                                    gender = 1
                                };
                                SqliteService.Insert(ref calculatorInputs);
                            }
                            else if (Gender == 2)
                            {
                                FirstStack.IsVisible = false;
                                EnglishSecondStack.IsVisible = true;
                                CaloriesDaily = 0;
                                // Same formula with -161. Weight 70, height 175 and age 30 give
                                // 700 + 1093.75 - 150 - 161 = 1482.75.
                                CaloriesDaily = (10 * double.Parse(englishWeightEntry.Text)) + (6.25 * double.Parse(englishLengthEntry.Text)) - (5 * double.Parse(englishAgeEntry.Text)) - 161;
                                try
                                {
                                    SqliteService.DropTable<CaloryCalculatorModel>();
                                }
                                catch (Exception)
                                { }
                                // Same record as the male branch except gender is 2. OnAppearing
                                // restores any value other than 1 as female.
                                CaloryCalculatorModel calculatorInputs = new CaloryCalculatorModel()
                                {
                                    age = englishAgeEntry.Text,
                                    height = englishLengthEntry.Text,
                                    weight = englishWeightEntry.Text,
                                    gender = 2
                                };
                                SqliteService.Insert(ref calculatorInputs);
                            }
                            else
                            {
                                // The toasts in this method test for "en", so any stored language
                                // other than "en" gets the Arabic text here.
                                if (AppLanguage.language.Equals("en"))
                                {
                                    UserDialogs.Instance.Toast($"Dectect Your Gender Please", TimeSpan.FromSeconds(3));
                                }
                                else
                                {
                                    UserDialogs.Instance.Toast($"أختر النوع من فضلك", TimeSpan.FromSeconds(3));
                                }
                            }
                        }
                        else
                        {
                            if (AppLanguage.language.Equals("en"))
                            {
                                UserDialogs.Instance.Toast($"Fill All Fields Please", TimeSpan.FromSeconds(3));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast($"أملا كل البيانات من فضلك", TimeSpan.FromSeconds(3));
                            }
                        }
                    }
                    else
                    {
                        if (AppLanguage.language.Equals("en"))
                        {
                            UserDialogs.Instance.Toast($"Enter Only Numbers", TimeSpan.FromSeconds(3));
                        }
                        else
                        {
                            UserDialogs.Instance.Toast($"أدخل ارقام فقط", TimeSpan.FromSeconds(3));
                        }
                    }
                }
                else
                {
                    // Reached for empty fields, text that does not parse, and values of 0 or below
                    // in any of the three fields.
                    if (AppLanguage.language.Equals("en"))
                    {
                        UserDialogs.Instance.Toast($"Fill All Fields Must be greater than 0", TimeSpan.FromSeconds(3));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast($"أملا كل البيانات بقيم اكبر من صفر", TimeSpan.FromSeconds(3));
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Second step. It is only useful after ContinueClicked has set CaloriesDaily. Otherwise
        /// every result is built from 0, and the goal shift alone gives -298.65, 298.65 or 0.
        /// </summary>
        void CalculateClicked(object sender, EventArgs e)
        {
            try
            {
                // With no activity option checked, only a toast is shown and none of the calorie
                // properties change.
                if (!few.IsChecked && !veryFew.IsChecked && !med.IsChecked && !hard.IsChecked)
                {
                    // This method tests for "ar", unlike ContinueClicked, which tests for "en". A
                    // stored language that is neither gets English toasts here and Arabic toasts
                    // in the first step.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast($"أختر معدل النشاط اليومى", TimeSpan.FromSeconds(3));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast($"Select Daily Activity Rate", TimeSpan.FromSeconds(3));
                    }
                }
                else
                {
                    // The first checked option wins, in the order few, veryFew, med, hard. Their
                    // factors are 1.2, 1.1, 1.3 and 1.4, and every branch repeats the same
                    // weight-goal logic below.
                    if (few.IsChecked)
                    {
                        CaloriesDailyAfterPhysicalBodyExercise = 0;
                        // Worked example: a basal value of 1648.75 becomes 1648.75 × 1.2 = 1978.5.
                        CaloriesDailyAfterPhysicalBodyExercise = CaloriesDaily * 1.2;
                        // The goal check comes after the activity value is stored. A missing goal
                        // leaves that value updated but shows no popup.
                        if (!reduceWeightEnglish.IsChecked && !increaseWeightEnglish.IsChecked && !stableWeightEnglish.IsChecked)
                        {
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast($"أختر حالة الوزن", TimeSpan.FromSeconds(3));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast($"Select Weight Status Please", TimeSpan.FromSeconds(3));
                            }
                        }
                        else
                        {
                            // Goals are also tested in a fixed order: reduce, then increase, then
                            // stable. With 1978.5, reduce gives 1978.5 - 298.65 = 1679.85.
                            if (reduceWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise - 298.65;
                                // The popup receives only the final figure. Each successful click
                                // builds and pushes a new popup.
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                            else if (increaseWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                // With 1978.5, increase gives 1978.5 + 298.65 = 2277.15.
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise + 298.65;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                            else if (stableWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                // Stable passes the activity value through unchanged, for example
                                // 1978.5.
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                        }

                    }
                    else if (veryFew.IsChecked)
                    {
                        CaloriesDailyAfterPhysicalBodyExercise = 0;
                        // Worked example: 1648.75 × 1.1 = 1813.625. It is lower than the few
                        // branch's 1.2 factor even though the option is checked second.
                        CaloriesDailyAfterPhysicalBodyExercise = CaloriesDaily * 1.1;
                        if (!reduceWeightEnglish.IsChecked && !increaseWeightEnglish.IsChecked && !stableWeightEnglish.IsChecked)
                        {
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast($"أختر حالة الوزن", TimeSpan.FromSeconds(3));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast($"Select Weight Status Please", TimeSpan.FromSeconds(3));
                            }
                        }
                        else
                        {
                            if (reduceWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise - 298.65;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                            else if (increaseWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                // With 1813.625, increase gives 1813.625 + 298.65 = 2112.275.
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise + 298.65;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                            else if (stableWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                        }
                    }
                    else if (med.IsChecked)
                    {
                        CaloriesDailyAfterPhysicalBodyExercise = 0;
                        // Worked example: 1648.75 × 1.3 = 2143.375, which the stable goal below
                        // passes on unchanged.
                        CaloriesDailyAfterPhysicalBodyExercise = CaloriesDaily * 1.3;
                        if (!reduceWeightEnglish.IsChecked && !increaseWeightEnglish.IsChecked && !stableWeightEnglish.IsChecked)
                        {
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast($"أختر حالة الوزن", TimeSpan.FromSeconds(3));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast($"Select Weight Status Please", TimeSpan.FromSeconds(3));
                            }
                        }
                        else
                        {
                            if (reduceWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                // With 2143.375, reduce gives 2143.375 - 298.65 = 1844.725.
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise - 298.65;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                            else if (increaseWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise + 298.65;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                            else if (stableWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                        }

                    }
                    else if (hard.IsChecked)
                    {
                        CaloriesDailyAfterPhysicalBodyExercise = 0;
                        // Worked example: 1648.75 × 1.4 = 2308.25.
                        CaloriesDailyAfterPhysicalBodyExercise = CaloriesDaily * 1.4;
                        if (!reduceWeightEnglish.IsChecked && !increaseWeightEnglish.IsChecked && !stableWeightEnglish.IsChecked)
                        {
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast($"أختر حالة الوزن", TimeSpan.FromSeconds(3));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast($"Select Weight Status Please", TimeSpan.FromSeconds(3));
                            }
                        }
                        else
                        {
                            if (reduceWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                // With 2308.25, reduce gives 2308.25 - 298.65 = 2009.6.
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise - 298.65;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                            else if (increaseWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise + 298.65;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                            else if (stableWeightEnglish.IsChecked)
                            {
                                CaloriesDailyAfterDetectWeightStatus = 0;
                                // Same pass-through as the other stable branches. With 2308.25,
                                // the popup shows 2308.25.
                                CaloriesDailyAfterDetectWeightStatus = CaloriesDailyAfterPhysicalBodyExercise;
                                PopUpPages.CalorieResultPopUp CalorieResultPopUp = new PopUpPages.CalorieResultPopUp(CaloriesDailyAfterDetectWeightStatus);
                                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(CalorieResultPopUp);
                            }
                        }

                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Returning true tells Xamarin.Forms the press is handled, so the page controls where back
        /// goes. Returning false from the catch lets the platform default run instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // The base result is discarded. What this method returns is decided by the
                // branches below.
                base.OnBackButtonPressed();
                // While a popup is open, back closes all popups and leaves the page in place. With
                // none open, back leaves the page.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    try
                    {
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                    }
                    catch (Exception)
                    {
                        // Fallback when clearing popups throws synchronously: the page is popped
                        // instead.
                        Navigation.PopModalAsync();
                    }

                }
                else
                {
                    // Leaves the page the same way GoBack does.
                    Navigation.PopModalAsync();
                }
                // Reached on both branches, so the default back handling never runs after this
                // method succeeds.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public void DetectLanguage()
        {
            try
            {
                // Reads the stored setting. Its language field alone picks the stack and the
                // texts, and the toasts read it later.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Only "ar" switches to Arabic. The same controls serve both languages, and
                    // this branch sets their text and right-to-left flow direction.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                        allNumbers.FlowDirection = FlowDirection.RightToLeft;
                        allNumbers.Text = "يجب إدخال كل الأرقام باللغة الإنجليزية وليس العربية من فضلك";
                        genderLabel.FlowDirection = FlowDirection.RightToLeft;
                        genderLabel.Text = "النوع";
                        ageLabel.FlowDirection = FlowDirection.RightToLeft;
                        ageLabel.Text = "العمر";
                        weightLabel.FlowDirection = FlowDirection.RightToLeft;
                        weightLabel.Text = "الوزن";
                        heightLabel.FlowDirection = FlowDirection.RightToLeft;
                        heightLabel.Text = "الطول";
                        continueButton.Text = "متابعة";
                        dailyRateLabel.FlowDirection = FlowDirection.RightToLeft;
                        dailyRateLabel.Text = "معدل النشاط اليومي";
                        radioGroup.FlowDirection = FlowDirection.RightToLeft;
                        few.Text = "قليل";
                        veryFew.Text = "قليل جدا";
                        med.Text = "متوسط";
                        hard.Text = "صعب جدا";
                        wantLabel.Text = "أريد ...؟";
                        radioGroup2.FlowDirection = FlowDirection.RightToLeft;
                        reduceWeightEnglish.Text = "تقليل الوزن";
                        stableWeightEnglish.Text = "ثبات الوزن";
                        increaseWeightEnglish.Text = "زيادة الوزن";
                        computeButton.Text = "إحسب";
                    }
                    else
                    {
                        // Any stored value other than "ar" shows the English stack. This branch
                        // changes only stack visibility and leaves the control texts as they are.
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                    }
                }
                else
                {
                    // With no stored setting the page falls back to the same Arabic texts as the
                    // "ar" branch, and reads it as Arabic. Any text change must be made in both
                    // places.
                    AppLanguage = new AppSetting { language = "ar" };
                    // Same control changes as the "ar" branch, so both blocks must stay in step.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                    allNumbers.FlowDirection = FlowDirection.RightToLeft;
                    allNumbers.Text = "يجب إدخال كل الأرقام باللغة الإنجليزية وليس العربية من فضلك";
                    genderLabel.FlowDirection = FlowDirection.RightToLeft;
                    genderLabel.Text = "النوع";
                    ageLabel.FlowDirection = FlowDirection.RightToLeft;
                    ageLabel.Text = "العمر";
                    weightLabel.FlowDirection = FlowDirection.RightToLeft;
                    weightLabel.Text = "الوزن";
                    heightLabel.FlowDirection = FlowDirection.RightToLeft;
                    heightLabel.Text = "الطول";
                    continueButton.Text = "متابعة";
                    dailyRateLabel.FlowDirection = FlowDirection.RightToLeft;
                    dailyRateLabel.Text = "معدل النشاط اليومي";
                    radioGroup.FlowDirection = FlowDirection.RightToLeft;
                    few.Text = "قليل";
                    veryFew.Text = "قليل جدا";
                    med.Text = "متوسط";
                    hard.Text = "صعب جدا";
                    wantLabel.Text = "أريد ...؟";
                    radioGroup2.FlowDirection = FlowDirection.RightToLeft;
                    reduceWeightEnglish.Text = "تقليل الوزن";
                    stableWeightEnglish.Text = "ثبات الوزن";
                    increaseWeightEnglish.Text = "زيادة الوزن";
                    computeButton.Text = "إحسب";
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Back-button handler in the page's own layout. It leaves the page the same way
        /// OnBackButtonPressed does when no popup is open.
        /// </summary>
        void GoBack(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopModalAsync();
            }
            catch (Exception)
            { }
        }
    }
}
