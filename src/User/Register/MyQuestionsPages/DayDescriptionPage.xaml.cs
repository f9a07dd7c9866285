/*
 * Shows one registration question, asking the user to describe their day, in Arabic or English.
 * The constructor reads the stored language setting and shows the matching layout. The Next
 * handler checks that an option is chosen. It then writes the answer into the shared
 * App.registerUserModel.QuestionSystems list and opens MyQualitiesPage modally. GoBack closes this
 * modal page.
 */
using System;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LifeStyle.Models;
using LifeStyle.Services;

namespace LifeStyle.Views.User.Register.MyQuestionsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayDescriptionPage : ContentPage
    {
        // get set app language
        public AppSetting AppLanguage { get; set; }

        // get set auth user
        public RegisterModel registerModel = new RegisterModel();

        /// <summary>
        /// DetectLanguage must run after InitializeComponent, because it sets XAML-named controls
        /// that exist only once the page is built. Any exception is swallowed, so the page keeps
        /// its XAML defaults.
        /// </summary>
        public DayDescriptionPage()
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

        /// <summary>
        /// Replaces this question's answer with the checked option and then opens the next page
        /// modally, so tapping again after coming back leaves one answer.
        /// </summary>
        private void NextClicked(object sender, EventArgs e)
        {
            try
            {
                // No option is checked, so a short toast is shown and nothing is saved. A null
                // AppLanguage gets the Arabic message, matching the Arabic default in
                // DetectLanguage.
                if (InHome.IsChecked == false && OnFeet.IsChecked == false && OnDesk.IsChecked == false && ManualWork.IsChecked == false)
                {
                   if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("أختر وصف يومك", TimeSpan.FromSeconds(1));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Choose Describe Day", TimeSpan.FromSeconds(1));
                    }
                }
                else
                {
                    // Old answers are matched by the exact QuestionEn text. The literal here must
                    // stay identical to the one written in the Add calls below, or stale answers
                    // would pile up.
                    App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "Describe Your Day ?");
                    // The else-if chain adds at most one answer. If several boxes were checked,
                    // the first in the order InHome, OnFeet, OnDesk, ManualWork wins. For example,
                    // OnFeet and OnDesk both checked records only OnFeet.
                    if (InHome.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionAr = "وصف يومك ؟", AnswerAr = "ف المنزل ", QuestionEn = "Describe Your Day ?", AnswerEn = "In Home" });
                    } 
                    else if (OnFeet.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionAr = "وصف يومك ؟", AnswerAr = "على القدمين", QuestionEn = "Describe Your Day ?", AnswerEn = "On Feet" });
                    }
                    else if (OnDesk.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionAr = "وصف يومك ؟", AnswerAr = "ف المكتب", QuestionEn = "Describe Your Day ?", AnswerEn = "On Desk" });
                    }
                    else if (ManualWork.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer { QuestionAr = "وصف يومك ؟", AnswerAr = "عمل يدوى", QuestionEn = "Describe Your Day ?", AnswerEn = "Manul Work" });
                    }
                    // Navigation happens only in this branch, so the user cannot move on without
                    // an answer.
                    Navigation.PushModalAsync(new MyQualitiesPage());
                }


            }
            catch (Exception)
            {

            }

        }



        // DetectLanguage function 
        public void DetectLanguage()
        {
            try
            {
                // Reads one AppSetting object from SQLite. A null result falls through to the
                // Arabic layout below.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();

                if (AppLanguage != null)
                {
                    // Only the English branch rewrites control texts. The Arabic layout relies on
                    // the texts defined in XAML.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;

                        button.Text = "Continue";

                        describeDayLabel.Text = "Describe Your Day ? ";

                        InHome.Text = "In Home";
                        OnDesk.Text = "On Desk";
                        OnFeet.Text = "On Feet";
                        ManualWork.Text = "Manual Work";
                    }
                }
                else
                {
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true; ;
                }
            }
            catch (Exception)
            {


            }
        }


        /// <summary>
        /// Pops this modal page, returning to the page that pushed it. Answers already saved remain
        /// in App.registerUserModel.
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

    }
}
