/*
 * Tests the weight calculators as a guest: each test starts the app in English, skips sign-in with
 * "Browse App", and opens a calculator from Home. The form is filled with gender, age, weight and
 * height. Results are read from a popup, and rejected input is checked through its toast. The
 * expected values are exact double text from the formulas in the comments, worked for the inputs
 * given.
 */
using LifeStyle.Views;
using LifeStyle.Views.Calculator_Weight;
using LifeStyle.Views.Calculator_Weight.PopUpPages;
using Xamarin.Forms;
using Xunit;

namespace LifeStyle.Tests
{
    public class CalculatorTests
    {
        /// <summary>
        /// Taps the tile without waiting, so each caller waits for the calculator page it expects.
        /// </summary>
        static void OpenAsGuest(string tile)
        {
            AppScreen.Start("en");
            AppScreen.TapText("Browse App");
            AppScreen.WaitFor<HomePage>();
            AppScreen.Tap(tile);
        }

        /// <summary>
        /// The gender is chosen by tapping its image element, and the three fields are entered as
        /// text.
        /// </summary>
        static void FillBody(string gender, string age, string weight, string height)
        {
            AppScreen.Tap(gender);
            AppScreen.Type("englishAgeEntry", age);
            AppScreen.Type("englishWeightEntry", weight);
            AppScreen.Type("englishLengthEntry", height);
        }

        // (cm − 80) × 0.7 for men, (cm − 70) × 0.6 for women; BMI = kg / m².
        [Theory]
        [InlineData("englishMaleImage", "70", "175", "66.5", "22.857142857142858", "Normal Weight")]
        [InlineData("englishFemaleImage", "90", "165", "57", "33.057851239669425", "Light Obesity")]
        public void IdealWeightAndBodyMass(string gender, string weight, string height, string ideal, string bmi, string band)
        {
            OpenAsGuest("calWeight");
            AppScreen.WaitFor<MainCalculatorButtonsPage>();
            AppScreen.Tap("IdealButton");
            AppScreen.WaitFor<IdealWeightCalculatorPage>();
            FillBody(gender, "30", weight, height);

            AppScreen.Tap("computeButton");

            // The result appears in a popup; Find searches the popup first, so the labels are read
            // from it.
            AppScreen.WaitForPopup<IdealWeightResultPopUp>();
            Assert.Equal(ideal + " Kgm", AppScreen.Find<Label>("naturalWeightEnglish").Text);
            Assert.Equal(bmi + " Kgm / M", AppScreen.Find<Label>("bodyMassEnglish").Text);
            Assert.Equal(band, AppScreen.Find<Label>("bodyStatusEnglish").Text);
        }

        // An empty field, or one that is not a number, gets its toast and no result.
        [Theory]
        [InlineData("", "Fill All Fields Please")]
        [InlineData("seventy", "Enter Only Numbers")]
        public void IdealWeightWantsEveryFieldAsANumber(string weight, string toast)
        {
            OpenAsGuest("calWeight");
            AppScreen.Tap("IdealButton");
            AppScreen.WaitFor<IdealWeightCalculatorPage>();
            FillBody("englishMaleImage", "30", weight, "175");

            AppScreen.Tap("computeButton");

            AppScreen.WaitToast(toast);
            // A rejected form opens no popup at all.
            Assert.Null(AppScreen.Popup);
        }

        // Mifflin-St Jeor (70 kg, 175 cm, 30 years: 1648.75 male, 1482.75 female) × activity ± goal.
        [Theory]
        [InlineData("englishMaleImage", "few", "reduceWeightEnglish", "1679.85")]
        [InlineData("englishFemaleImage", "hard", "increaseWeightEnglish", "2374.5")]
        public void DailyCalorieNeed(string gender, string activity, string goal, string calories)
        {
            OpenAsGuest("calculateCalorie");
            AppScreen.WaitFor<CalorieCalculatorPage>();
            FillBody(gender, "30", "70", "175");
            AppScreen.Tap("continueButton");
            // Continue reveals the second step with the activity and goal choices.
            Assert.True(AppScreen.Find<StackLayout>("EnglishSecondStack").IsVisible);
            AppScreen.Tap(activity);
            AppScreen.Tap(goal);

            AppScreen.Tap("computeButton");

            AppScreen.WaitForPopup<CalorieResultPopUp>();
            Assert.Equal(calories + " Calory", AppScreen.Find<Label>("englishCaloriesDialy").Text);
        }

        // An empty field (like text that is not a number) gets the toast on the first step.
        [Fact]
        public void DailyCalorieNeedStaysOnTheFirstStepWithAnEmptyField()
        {
            OpenAsGuest("calculateCalorie");
            AppScreen.WaitFor<CalorieCalculatorPage>();
            // The age is left empty while the other fields are valid.
            FillBody("englishMaleImage", "", "70", "175");

            AppScreen.Tap("continueButton");

            AppScreen.WaitToast("Fill All Fields Must be greater than 0");
            // The first step stays visible and the second stays hidden.
            Assert.True(AppScreen.Find<StackLayout>("FirstStack").IsVisible);
            Assert.False(AppScreen.Find<StackLayout>("EnglishSecondStack").IsVisible);
        }
    }
}
