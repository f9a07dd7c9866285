using System;
using System.Linq;
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RadioButton = Plugin.InputKit.Shared.Controls.RadioButton;

namespace LifeStyle.Views.User.Register.MyQuestionsPages
{
    /// <summary>
    /// Questionnaire step after FoodTypesPage: how often the user overeats. Like MotionRatePage,
    /// every Checked event replaces this question's answer in App.registerUserModel.QuestionSystems.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OvereatingAveragePage : ContentPage
    {
        private const string QuestionEn = "How often do you overeat ?";
        private const string QuestionAr = "كم مرة تفرط في الأكل ؟";

        // English and Arabic answer, in the order of Radios.
        private static readonly string[,] Answers =
        {
            { "Rarely", "نادرا" },
            { "Sometimes", "أحيانا" },
            { "Often", "غالبا" },
            { "Always", "دائما" },
        };

        // To Detect Language (Arabic Or English)
        public AppSetting AppLanguage { get; set; }

        private RadioButton[] Radios => new[] { rarelyRadioButton, sometimesRadioButton, oftenRadioButton, alwaysRadioButton };

        public OvereatingAveragePage()
        {
            try
            {
                InitializeComponent();
                DetectLanguage();
            }
            catch (Exception)
            {
            }
        }

        // Shared by the four radios: the sender's position in Radios picks the answer texts.
        private void AnswerChecked(object sender, EventArgs e)
        {
            try
            {
                int index = Array.IndexOf(Radios, sender);
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == QuestionEn);
                App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                {
                    QuestionEn = QuestionEn,
                    AnswerEn = Answers[index, 0],
                    QuestionAr = QuestionAr,
                    AnswerAr = Answers[index, 1]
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
                if (!Radios.Any(radio => radio.IsChecked))
                {
                    // Same test as MotionRatePage: English only for a saved "en", Arabic otherwise.
                    if (AppLanguage != null && AppLanguage.language.Equals("en"))
                    {
                        UserDialogs.Instance.Toast("Detect Overeating average ?", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("حدد معدل الإفراط في الأكل من فضلك", TimeSpan.FromSeconds(1));
                    }
                }
                else
                {
                    Navigation.PushModalAsync(new DayDescriptionPage());
                }
            }
            catch (Exception)
            {
            }
        }

        // A saved "ar" or no saved setting gives Arabic: right to left and Arabic radio texts (the
        // XAML has the English ones). Any other value gives English.
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                bool arabic = AppLanguage == null || AppLanguage.language.Equals("ar");

                ArabicStack.IsVisible = arabic;
                EnglishStack.IsVisible = !arabic;

                if (arabic)
                {
                    answersGroup.FlowDirection = FlowDirection.RightToLeft;
                    var radios = Radios;
                    for (int i = 0; i < radios.Length; i++)
                    {
                        radios[i].Text = Answers[i, 1];
                    }
                }
                else
                {
                    overeatingLabel.Text = QuestionEn;
                    button.Text = "Continue";
                }
            }
            catch (Exception)
            {
            }
        }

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
    }
}
