/*
 * Runs one registration step that asks which food types the user overeats, using six checkboxes
 * whose handlers keep matching answers in App.registerUserModel.QuestionSystems, the registration
 * model shared across pages. The constructor builds the controls, picks an Arabic or English
 * layout from the stored AppSetting, and clears earlier answers to this question. Continue opens
 * OvereatingAveragePage only when at least one box is ticked; otherwise it shows a short toast in
 * the page's language. Every handler swallows exceptions, so a failure shows no message.
 */
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User.Register.MyQuestionsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FoodTypesPage : ContentPage
    {
        /// <summary>
        /// Set by DetectLanguage. It is null when no setting is stored, and both DetectLanguage and
        /// NextClicked then treat the language as Arabic.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public RegisterModel registerModel = new RegisterModel();
        public FoodTypesPage()
        {
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent, because DetectLanguage sets properties on
                // controls that the XAML creates.
                DetectLanguage();
                // A new page starts with no box ticked, so the answers of an earlier visit go.
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What types are you overstating ?");
            }
            catch (Exception)
            {
            }
        }

        private void friesChecked(object sender, EventArgs e)
        {
            try
            {
              // Each change replaces this box's answer in the registration model shared through
              // App: a ticked box has one, an unticked box none. It stores both English and Arabic
              // texts whatever the display language is.
              App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What types are you overstating ?" && answer.AnswerEn == "Fries");
              if (fries.IsChecked) App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionEn = "What types are you overstating ?", AnswerEn = "Fries", QuestionAr= "ما هى الانواع التى تفرط فيها ؟",AnswerAr= "مقليات"  });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Uses the same remove-then-add step as the fries box. The filter's AnswerEn "Desert" must
        /// equal the AnswerEn added below, or unticking would leave the old answer behind.
        /// </summary>
        private void desertChecked(object sender, EventArgs e)
        {
            try
            {
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What types are you overstating ?" && answer.AnswerEn == "Desert");
                if (desert.IsChecked) App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionEn = "What types are you overstating ?", AnswerEn = "Desert" , QuestionAr = "ما هى الانواع التى تفرط فيها ؟", AnswerAr = "حلويات" });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The handler name is spelled differently, but the stored key is "Bakeries" in both the
        /// filter and the added answer.
        /// </summary>
        private void bakriesChecked(object sender, EventArgs e)
        {
            try
            {
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What types are you overstating ?" && answer.AnswerEn == "Bakeries");
                if (bakeries.IsChecked) App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionEn = "What types are you overstating ?", AnswerEn = "Bakeries", QuestionAr = "ما هى الانواع التى تفرط فيها ؟", AnswerAr = "مخبوزات" });
            }
            catch (Exception)
            {
            }
        }
        private void cheseChecked(object sender, EventArgs e)
        {
            try
            {
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What types are you overstating ?" && answer.AnswerEn == "Cheese");
                if (cheese.IsChecked) App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionEn = "What types are you overstating ?", AnswerEn = "Cheese", QuestionAr = "ما هى الانواع التى تفرط فيها ؟", AnswerAr = "جبن" });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// "Animal Protin" has to be the identical string in the removal filter and in the added
        /// answer, since removal matches that exact text.
        /// </summary>
        private void animalpProtinChecked(object sender, EventArgs e)
        {
            try
            {
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What types are you overstating ?" && answer.AnswerEn == "Animal Protin");
                if (animalProtin.IsChecked) App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionEn = "What types are you overstating ?", AnswerEn = "Animal Protin", QuestionAr = "ما هى الانواع التى تفرط فيها ؟", AnswerAr = "بروتين حيوانى" });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The stored AnswerEn is "Soft drinks" from this literal, not the "Soft Drinks" text that
        /// DetectLanguage puts on the checkbox.
        /// </summary>
        private void softDrinkChecked(object sender, EventArgs e)
        {
            try
            {
                App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What types are you overstating ?" && answer.AnswerEn == "Soft drinks");
                if (Softdrinks.IsChecked) App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionEn = "What types are you overstating ?", AnswerEn = "Soft drinks", QuestionAr = "ما هى الانواع التى تفرط فيها ؟", AnswerAr = "مشروبات غازية" });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The returned task is not awaited, so the handler returns at once. Answers already stored
        /// stay in the shared model after the page closes.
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

        private void NextClicked(object sender, EventArgs e)
        {
            try
            {
                // Reads the checkboxes themselves rather than the stored answers. For example,
                // ticking only cheese is enough to go on.
                if(desert.IsChecked || fries.IsChecked || bakeries.IsChecked|| cheese.IsChecked || animalProtin.IsChecked|| Softdrinks.IsChecked)
                {
                    // The next page gets no arguments; the answers reach it only through the
                    // shared App model.
                    Navigation.PushModalAsync(new OvereatingAveragePage());
                }
                else
                {
                    // A missing setting counts as Arabic, which matches the default layout in
                    // DetectLanguage.
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("أختر نوع طعامك الذى تفرط فيه ", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Choose your overtesting food", TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public void DetectLanguage()
        {
            try
            {
                // Reads one AppSetting object from the local SQLite storage.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Only the exact value "ar" selects Arabic; any other stored value falls to
                    // the English branch.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                        mainSatck.FlowDirection = FlowDirection.RightToLeft;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        // Only the English branch sets control texts in code. The Arabic branch
                        // leaves the texts the controls already have and just flips the layout to
                        // right-to-left.
                        button.Text = "Continue";
                        typesLabel.Text = "What types are you overstating ?";
                        desert.Text = "Desert";
                        bakeries.Text = "Bakeries";
                        cheese.Text = "Cheese";
                        animalProtin.Text = "Animal Protin";
                        Softdrinks.Text = "Soft Drinks";
                        fries.Text = "Fries";
                    }
                }
                else
                {
                    // With no stored setting, the page falls back to the Arabic, right-to-left
                    // layout.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                    mainSatck.FlowDirection = FlowDirection.RightToLeft;
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
