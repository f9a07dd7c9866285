/*
 * Handles the registration step that asks which illnesses the user has, using seven illness
 * checkboxes and a "none" checkbox. When the page is built, it reads the stored language setting
 * from SQLite and shows either the Arabic or the English layout; in English it also relabels the
 * checkboxes. Two change handlers keep "none" from staying ticked alongside any illness. On
 * Continue, any earlier answers to this question in the shared
 * App.registerUserModel.QuestionSystems are replaced with one bilingual UserAnswer per ticked box,
 * and FullBodyImagePage opens as a modal. If nothing is ticked, a toast is shown instead. Back
 * closes this modal page.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User.Register.MyQuestionsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyDeasesPage : ContentPage
    {
        /// <summary>
        /// Holds the single stored AppSetting, or null when none is saved; both DetectLanguage and
        /// NextClicked treat null as Arabic.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public RegisterModel registerModel = new RegisterModel();
        public MyDeasesPage()
        {
            try
            {
                InitializeComponent();
                // Runs after InitializeComponent because it sets properties on the named XAML
                // controls, which only exist once the component is initialised.
                DetectLanguage();
            }
            catch (Exception ex)
            { }
        }

        //to next page
        private void NextClicked(object sender, EventArgs e)
        {
            try
            {
                // At least one box must be ticked to move on; with none ticked, the else branch
                // shows a toast and the stored answers are left untouched.
                if (ArabicPressure.IsChecked || ArabicPregnant.IsChecked || ArabicSugar.IsChecked || ArabicHeartProblems.IsChecked || ArabicImmunology.IsChecked || ArabicKidneysProblems.IsChecked || ArabicBloodDiseases.IsChecked || ArabicNone.IsChecked)
                {
                    // Clearing every answer with this exact English question first means pressing
                    // Continue again after coming back replaces the earlier choice instead of
                    // adding duplicates. The match depends on the same question string used in
                    // each Add below, so all of them must change together.
                    App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What is your deases ?");
                    // Each ticked box adds its own record. For example, ticking Sugar and Heart
                    // Problems stores two UserAnswer entries that share the question, with
                    // AnswerEn "Sugar" and "Heart Problems".
                    if (ArabicPressure.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer() { QuestionEn = "What is your deases ?", AnswerEn = "Pressure", QuestionAr = "المرض الذى تعانى منه ؟", AnswerAr = "الضغط" });
                    }
                    if (ArabicPregnant.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer() { QuestionEn = "What is your deases ?", AnswerEn = "Pregnant", QuestionAr = "المرض الذى تعانى منه ؟", AnswerAr = "حمل" });
                    }
                    if (ArabicSugar.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer() { QuestionEn = "What is your deases ?", AnswerEn = "Sugar", QuestionAr = "المرض الذى تعانى منه ؟", AnswerAr = "السكر" });
                    }
                    if (ArabicHeartProblems.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer() { QuestionEn = "What is your deases ?", AnswerEn = "Heart Problems", QuestionAr = "المرض الذى تعانى منه ؟", AnswerAr = "مشاكل القلب" });
                    }
                    if (ArabicImmunology.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer() { QuestionEn = "What is your deases ?", AnswerEn = "Immunology", QuestionAr = "المرض الذى تعانى منه ؟", AnswerAr = "ضعف المناعة" });
                    }
                    if (ArabicKidneysProblems.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer() { QuestionEn = "What is your deases ?", AnswerEn = "Kidneys Problems", QuestionAr = "المرض الذى تعانى منه ؟", AnswerAr = "مشاكل فى الكلي" });
                    }
                    if (ArabicBloodDiseases.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer() { QuestionEn = "What is your deases ?", AnswerEn = "Blood Diseases", QuestionAr = "المرض الذى تعانى منه ؟", AnswerAr = "أمراض الدم" });
                    }
                    if (ArabicNone.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer() { QuestionEn = "What is your deases ?", AnswerEn = "None", QuestionAr = "المرض الذى تعانى منه ؟", AnswerAr = "لا شئ" });
                    }
                    // Navigation happens only after the answers are written, so the next page can
                    // read them through App.registerUserModel.
                    Navigation.PushModalAsync(new FullBodyImagePage());
                }
                else
                {
                    // A missing setting falls back to the Arabic message, matching the default
                    // layout chosen in DetectLanguage.
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("أختر المرض الذى تعانى منه", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("Choose Deases You Suffer From", TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        //detect language
        public void DetectLanguage()
        {
            try
            {
                // Reads the one saved AppSetting row; its language code decides which layout is
                // shown.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Only the code "ar" selects Arabic; any other stored code selects English.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        //English widgets
                        button.Text = "Continue";
                        // The Arabic-named checkboxes are the controls relabelled for English.
                        // Their Text only changes what is displayed, because NextClicked stores
                        // fixed English and Arabic strings whatever the labels say.
                        ArabicPressure.Text = "Pressure";
                        ArabicPregnant.Text = "Pregnant";
                        ArabicSugar.Text = "Sugar";
                        ArabicHeartProblems.Text = "Heart Problems";
                        ArabicImmunology.Text = "Immunology";
                        ArabicKidneysProblems.Text = "KidneysProblems";
                        ArabicBloodDiseases.Text = "Blood Diseases";
                        ArabicNone.Text = "None";
                    }
                }
                else
                {
                    // With no saved setting, the page defaults to the Arabic layout.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception ex)
            { }
        }

        //back button
        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // Returns to the page that pushed this one; answers already saved in
                // QuestionSystems are not removed here.
                Navigation.PopModalAsync();
            }
            catch (Exception ex)
            { }
        }

        //arabic none
        private void ArabicNone_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every change of "none"; only ticking it clears the seven illness boxes,
                // whose handlers then leave "none" as it is.
                if (!ArabicNone.IsChecked) return;
                ArabicPressure.IsChecked = false;
                ArabicBloodDiseases.IsChecked = false;
                ArabicKidneysProblems.IsChecked = false;
                ArabicImmunology.IsChecked = false;
                ArabicHeartProblems.IsChecked = false;
                ArabicSugar.IsChecked = false;
                ArabicPregnant.IsChecked = false;
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Casts the sender to the InputKit CheckBox, so it must only be attached to checkboxes of
        /// that type; any other sender makes the cast throw.
        /// </summary>
        private void CheckChangedEvent(object sender, EventArgs e)
        {
            try
            {
                // Ticking an illness box clears "none", so "none" never stays ticked alongside an
                // illness; unticking one (as "none" does) leaves "none" as it is.
                if (((Plugin.InputKit.Shared.Controls.CheckBox)sender).IsChecked) ArabicNone.IsChecked = false;
            }
            catch (Exception ex)
            { }
        }
    }
}
