/*
 * Shows a menu page that opens the calorie or ideal-weight calculator as modal pages and closes
 * itself from the header images or the hardware back button. On construction it builds the page
 * from markup, attaches a slide-out menu and then applies the stored language. The stored setting
 * picks the Arabic or English header and sets the label texts. Every handler swallows exceptions,
 * so failures leave the page as it was.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.Calculator_Weight
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainCalculatorButtonsPage : SlideOverKit.MenuContainerPage
    {
        /// <summary>
        /// Settings row read by DetectLanguage; it stays null when no row is stored.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public MainCalculatorButtonsPage()
        {
            try
            {
                InitializeComponent();
                SlideMenu = new SlideMenu();
                // Runs after InitializeComponent because it writes to named elements that exist
                // only once the markup is loaded.
                DetectLanguage();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The push is not awaited, so the catch only sees exceptions raised before the call
        /// returns its task.
        /// </summary>
        void OpenCalorieCalculatorPage(System.Object sender, System.EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new CalorieCalculatorPage());
            }
            catch (Exception)
            { }
        }
        void OpenIdealWeightCalculatorPage(System.Object sender, System.EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new IdealWeightCalculatorPage());

            }
            catch (Exception)
            { }
        }
        void GoBack(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Both header back images close this page by popping the modal stack.
                Navigation.PopModalAsync();
            }
            catch (Exception)
            { }
        }

        #region DetectLanguage

        /// <summary>
        /// Only the exact value "ar" selects the Arabic header and Arabic button texts. Any other
        /// value shows the English header and keeps the button texts from markup. A missing
        /// settings row also falls back to the Arabic header and buttons.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();

                if (AppLanguage != null)
                {
                    // A null language value throws here, and the catch leaves both headers as the
                    // markup set them.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;

                        IdealButton.Text = "احسب كتلة الوزن";
                        CalorieButton.Text = "حاسبة السعرات الحرارية";
                        descriptionLabel.Text = "مؤشر كتلة الجسم (BMI) هو قياس لوزن الشخص فيما يتعلق بارتفاعه. إنه مؤشر أكثر من كونه قياسًا مباشرًا لدهون الجسم الكلية للشخص مؤشر كتلة الجسم ، في أكثر الأحيان ، يرتبط مع إجمالي الدهون في الجسم. هذا يعني أنه مع زيادة درجة مؤشر كتلة الجسم ، يزداد إجمالي الدهون في الجسم";

                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        descriptionLabel.Text = "Body Mass Index (BMI) is a measurement of a person’s weight with respect to his or her height. It is more of an indicator than a direct measurement of a person’s total body fat BMI, more often than not, correlates with total body fat. This means that as the BMI score increases, so does a person’s total body fat";
                    }
                }
                else
                {
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                    IdealButton.Text = "احسب كتلة الوزن";
                    CalorieButton.Text = "حاسبة السعرات الحرارية";

                }
            }
            catch (Exception)
            { }


        }
        #endregion
        /// <summary>
        /// Returning true marks the back press as handled, so the page pops itself modally instead
        /// of relying on the platform default. False is returned only when a synchronous exception
        /// occurs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                base.OnBackButtonPressed();
                Navigation.PopModalAsync();

                return true;

            }
            catch (Exception)
            { return false; }
        }
    }
}
