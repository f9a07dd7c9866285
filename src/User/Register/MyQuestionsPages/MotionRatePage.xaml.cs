/*
 * Runs one question of a registration questionnaire: the user picks a motion average from four
 * radio buttons, and the answer is stored in English and Arabic in the app-wide
 * App.registerUserModel.QuestionSystems list. The constructor builds the XAML and then calls
 * DetectLanguage, which reads the saved AppSetting from SQLite and chooses the English or Arabic
 * layout. Each Checked handler treats the English question text as a key: it removes any entry
 * with that text, then adds its own answer. NextClicked requires one of the buttons to be checked
 * before it pushes FoodTypesPage modally, and GoBack pops this page off the modal stack.
 */
using System;
using LifeStyle.Models;
using LifeStyle.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User.Register.MyQuestionsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MotionRatePage : ContentPage
    {
        // To Detect Language (Arabic Or English)
        public AppSetting AppLanguage { get; set; }
        // To take object 
        public RegisterModel registerModel = new RegisterModel();
        /// <summary>
        /// InitializeComponent has to run before DetectLanguage, because DetectLanguage sets
        /// properties on named XAML elements that do not exist until then. If either call throws,
        /// the exception is caught and the page keeps whatever layout was already applied.
        /// </summary>
        public MotionRatePage()
        {
            try
            {
                InitializeComponent();
                // To Detect Language
                DetectLanguage();
            }
            catch (Exception exception)
            {
                return;
            }

        }

        private void fewRadioButtonChecked(object sender, EventArgs e)
        {
            try
            {
                // Each Checked event replaces the earlier answer to this question, so changing
                // the choice leaves only the current pick in QuestionSystems.
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What is your motion average ?");
                App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                {
                    QuestionEn = "What is your motion average ?",
                    AnswerEn = "Few",
                    QuestionAr = "ما هو معدل الحركة ؟",
                    AnswerAr = "قليل"
                });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Uses the same remove-then-add step as the "Few" handler. The English question string
        /// must stay identical in all four handlers, or a second answer to the same question would
        /// be left in QuestionSystems.
        /// </summary>
        private void veryFewRadioButtonChecked(object sender, EventArgs e)
        {
            try
            {
                // After a switch from "Few" to "Very Few", for example, the "Few" entry is removed
                // here, so the list holds one answer for this question.
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What is your motion average ?");
                App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                {
                    QuestionEn = "What is your motion average ?",
                    AnswerEn = "Very Few",
                    QuestionAr = "ما هو معدل الحركة ؟",
                    AnswerAr = "قليل جدا"
                });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Stores "Medium" and its Arabic text under the same question key, replacing any earlier
        /// pick.
        /// </summary>
        private void midRadioButtonChecked(object sender, EventArgs e)
        {
            try
            {
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What is your motion average ?");
                App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                {
                    QuestionEn = "What is your motion average ?",
                    AnswerEn = "Medium",
                    QuestionAr = "ما هو معدل الحركة ؟",
                    AnswerAr = "متوسط"
                });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Stores "Hard" and its Arabic text under the same question key, replacing any earlier
        /// pick.
        /// </summary>
        private void hardRaioButtonChecked(object sender, EventArgs e)
        {
            try
            {
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What is your motion average ?");
                App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                {
                    QuestionEn = "What is your motion average ?",
                    AnswerEn = "Hard",
                    QuestionAr = "ما هو معدل الحركة ؟",
                    AnswerAr = "صعب"
                });
            }
            catch (Exception)
            {
            }
        }

        private void NextClicked(object sender, EventArgs e)
        {
            try
            {
                // The check reads the buttons' IsChecked state rather than QuestionSystems, so
                // whether the user may continue depends only on what the page currently shows.
                if (!(fewRadioButton.IsChecked || veryFewRadioButton.IsChecked || midRadioButton.IsChecked || hardRadioButton.IsChecked))
                {
                    // A null AppLanguage or any language other than "en" gets the Arabic message,
                    // which matches DetectLanguage's default to the Arabic layout. Each toast is
                    // shown for one second.
                    if (AppLanguage != null && AppLanguage.language.Equals("en"))
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("Detect Motion average ?", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("حدد مستوي الحركة من فضلك", TimeSpan.FromSeconds(1));
                    }
                }
                else
                {
                    // To Next clicked
                    Navigation.PushModalAsync(new FoodTypesPage());
                }
            }
            catch (Exception exception)
            {
                return;
            }
        }

        // To Detect Language (Arabic Or English)
        public void DetectLanguage()
        {
            // GetOneObject returns the single saved AppSetting row, and null is taken to mean that
            // no language has been chosen yet.
            try
            {
                // To take selected language from Database
                AppLanguage = SqliteService.GetOneObject<AppSetting>();

                // To Detect if Application has saved language
                if (AppLanguage != null)
                {
                    // To detect if User choose Arabic Layout
                    if (AppLanguage.language.Equals("ar"))
                    {
                        // To View Arabic Cotent
                        EnglishStack.IsVisible = false;
                        // Only the Arabic path sets the radio button captions. Both stacks are set
                        // explicitly, so exactly one language block is visible.
                        ArabicStack.IsVisible = true;

                        // To Change the Flow Direction
                        firstSatck.FlowDirection = FlowDirection.RightToLeft;
                        secondStack.FlowDirection = FlowDirection.RightToLeft;

                        // To change text
                        fewRadioButton.Text = "قليل";
                        veryFewRadioButton.Text = "قليل جدا";
                        midRadioButton.Text = "متوسط";
                        hardRadioButton.Text = "صعب";
                    }
                    // To detect if User choose English Layout
                    else
                    {
                        // To View English Content
                        EnglishStack.IsVisible = true;
                        // The English path sets the button and label text but leaves the radio
                        // button text unchanged.
                        ArabicStack.IsVisible = false;

                        // To change Button And Label Content
                        button.Text = "Continue";
                        motionRateLabel.Text = "What is your motion average ?";
                    }
                }
                // To detect if Application doesn't has saved language
                else
                {
                    // With no saved setting, the page falls back to the same Arabic layout as the
                    // "ar" branch. The two blocks are duplicated, so a change to one must be made
                    // in the other as well.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;

                    // To Change the Flow Direction
                    firstSatck.FlowDirection = FlowDirection.RightToLeft;
                    secondStack.FlowDirection = FlowDirection.RightToLeft;

                    // To change text
                    fewRadioButton.Text = "قليل";
                    veryFewRadioButton.Text = "قليل جدا";
                    midRadioButton.Text = "متوسط";
                    hardRadioButton.Text = "صعب";
                }
            }
            catch (Exception exception)
            {
                return;
            }

        }
        /// <summary>
        /// Removes this page from the modal stack and returns to the page beneath it.
        /// </summary>
        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // To Go back
                Navigation.PopModalAsync();
            }
            catch (Exception exception)
            {
                return;
            }
        }
    }
}
