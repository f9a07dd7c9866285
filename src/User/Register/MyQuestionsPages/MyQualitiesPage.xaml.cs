/*
 * Registration step where the user ticks eating and sleeping habits, or None, and moves on to the
 * next question page. The constructor reads the saved language setting from SQLite into
 * AppLanguage, then shows the matching stack and, for English, sets the control texts. When
 * Continue is pressed, NextClicked requires at least one ticked box. It replaces any earlier
 * answers to this question in the shared App.registerUserModel.QuestionSystems list with one
 * bilingual UserAnswer per ticked box, then pushes MyDeasesPage modally. The check-changed
 * handlers keep None and the habit boxes from being ticked together.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Plugin.InputKit.Shared.Controls.CheckBox;

namespace LifeStyle.Views.User.Register.MyQuestionsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyQualitiesPage : ContentPage
    {
        /// <summary>
        /// Set by DetectLanguage and null when no AppSetting row is stored; NextClicked then falls
        /// back to the Arabic toast, matching the Arabic layout DetectLanguage shows in that case.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public RegisterModel registerModel = new RegisterModel();
        public MyQualitiesPage()
        {

            try
            {
                // Must run before DetectLanguage, which writes to the named controls that
                // InitializeComponent creates.
                InitializeComponent();

                DetectLanguage();
            }
            catch (Exception ex) { }
        }
        private void NextClicked(object sender, EventArgs e)
        {
            try
            {
                // At least one box must be ticked to continue; with none ticked, the user gets a
                // one-second toast and stays on this page.
                if (SleepLittle.IsChecked || EatLate.IsChecked || OverSalat.IsChecked
                || OverDesert.IsChecked || OverSoftDrinks.IsChecked
                || None.IsChecked)
                {
                    // Each ticked box adds its own answer, so several habits give several entries
                    // sharing one question text; the earlier answers to it are removed first, so
                    // pressing Continue again after coming back does not add them a second time.
                    App.registerUserModel.QuestionSystems.RemoveAll(answer => answer.QuestionEn == "What is your problem ?");
                    // Each answer stores the English and Arabic texts together, so the saved
                    // answer does not depend on the current language; for example, ticking Eat
                    // Late and Over Desert adds two entries.
                    if (SleepLittle.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                        {
                            QuestionEn = "What is your problem ?",
                            AnswerEn = "Sleep Little",
                            QuestionAr = "المشكلة الذى تعانى منها ؟",
                            AnswerAr = "النوم قليلا"
                        });
                    }
                    if (EatLate.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                        {
                            QuestionEn = "What is your problem ?",
                            AnswerEn = "Eat Late",
                            QuestionAr = "المشكلة الذى تعانى منها ؟",
                            AnswerAr = "الاكل متاخر"
                        });
                    }
                    if (OverSalat.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                        {
                            QuestionEn = "What is your problem ?",
                            AnswerEn = "Over Salat",
                            QuestionAr = "المشكلة الذى تعانى منها ؟",
                            AnswerAr = "الإفراط فى الأملاح"
                        });
                    }
                    if (OverDesert.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                        {
                            QuestionEn = "What is your problem ?",
                            AnswerEn = "Over Desert",
                            QuestionAr = "المشكلة الذى تعانى منها ؟",
                            AnswerAr = "الإفراط فى الحلويات"
                        });
                    }
                    if (OverSoftDrinks.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                        {
                            QuestionEn = "What is your problem ?",
                            AnswerEn = "Over SoftDrinks",
                            QuestionAr = "المشكلة الذى تعانى منها ؟",
                            AnswerAr = "الإفراط فى المشروبات الغازية"
                        });
                    }
                    if (None.IsChecked)
                    {
                        App.registerUserModel.QuestionSystems.Add(new UserAnswer()
                        {
                            QuestionEn = "What is your problem ?",
                            AnswerEn = "None",
                            QuestionAr = "المشكلة الذى تعانى منها ؟",
                            AnswerAr = "لاشئ"
                        });
                    }

                    // Pushed modally, the same way this page is closed by PopModalAsync in GoBack,
                    // so the user can return here with the boxes still as they left them.
                    Navigation.PushModalAsync(new Views.User.Register.MyQuestionsPages.MyDeasesPage());


                }
                else
                {
                    // The null check comes first so that AppLanguage.language is only read when a
                    // setting exists.
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("أختر المشكلة الذى تعانى منها", TimeSpan.FromSeconds(1));
                    }

                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("Choose What You Suffer From", TimeSpan.FromSeconds(1));
                    }

                }

            }
            catch (Exception ex) { }


        }
        public void DetectLanguage()
        {
            try
            {

                // The result decides both the layout here and the toast language in NextClicked.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Only the exact value "ar" selects Arabic; any other stored value gets the
                    // English layout.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        // The Arabic branch only switches stacks and leaves the control texts as
                        // they are.
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }

                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        // In English mode the button, label and checkbox texts are overwritten in
                        // code.
                        button.Text = "Continue";
                        qualitiesLabel.Text = "What qualities apply to you ?";
                        SleepLittle.Text = "Sleep Little";
                        EatLate.Text = "Eat Late";
                        OverSalat.Text = "Over Salat";
                        OverDesert.Text = "Over Desert";
                        OverSoftDrinks.Text = "Over Soft Drinks";
                        None.Text = "None";
                    }
                }
                else
                {
                    // With no stored setting the page defaults to the Arabic stack.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }


            }
            catch (Exception ex)
            {

            }
        }

        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // Closes this modal page and returns to whichever page pushed it.
                Navigation.PopModalAsync();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Ticking None clears the habit boxes; unticking it (as a habit's handler does) leaves
        /// them as they are.
        /// </summary>
        private void None_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                // A habit's handler unticks None, which can raise this handler again if the
                // control reports changes made in code. Without this return, that would clear
                // every habit, including the one just ticked.
                if (!None.IsChecked) return;
                // Unticking the habits can re-enter the habit handler, but that handler only acts
                // on a ticked box, so the changes do not loop.
                SleepLittle.IsChecked = false;
                EatLate.IsChecked = false;
                OverSalat.IsChecked = false;
                OverDesert.IsChecked = false;
                OverSoftDrinks.IsChecked = false;

            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Shared by all five habit boxes in the XAML, so ticking any habit clears None and keeps
        /// None exclusive of the habits.
        /// </summary>
        private void SleepLittle_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                // Reads the box from sender rather than by name, so one handler works for
                // whichever habit raised the event; unticking a habit leaves None unchanged.
                if (((Plugin.InputKit.Shared.Controls.CheckBox)sender).IsChecked) None.IsChecked = false;
            }
            catch (Exception ex) { }
        }
    }
}
