/*
 * Drives the daily-activities menu page, which opens a slide menu, picks an Arabic or English
 * layout from a stored setting, and opens one modal page per activity. The constructor builds the
 * XAML and calls DetectLanguage, which reads the single AppSetting row through SqliteService and
 * switches between the two stacks. Tap handlers each push a new activity page, GoBack pops the top
 * modal page, and the hardware back button replaces the app's main page. Every handler catches and
 * discards exceptions.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LifeStyle.Models;
using LifeStyle.Services;

using Plugin.Share;
using Plugin.LatestVersion;
using Plugin.LatestVersion.Abstractions;

namespace LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainDailyActivitiesPage : SlideOverKit.MenuContainerPage
    {
        /// <summary>
        /// Holds the setting row loaded by DetectLanguage; it is null when no row is stored.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
     
        public MainDailyActivitiesPage ()
        {
            try
            {
                // Must run before DetectLanguage, because the named stacks and labels it touches
                // are only set by InitializeComponent.
                InitializeComponent();
                // ShowMenu in OpenSlideMenu relies on this menu being assigned here first.
                SlideMenu = new SlideMenu();
                DetectLanguage();
            }
            catch (Exception)
            {
            }
        }

        private void OpenSlideMenu(object sender, EventArgs e)
        {
            try
            {
                ShowMenu();
            }
            catch (Exception)
            {
            }
        }

        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                // With no stored setting, the else branch shows the Arabic stack as the default.
                if (AppLanguage != null)
                {
                    // The check is exact and case-sensitive: "ar" shows Arabic, while "en", "AR"
                    // or any other value falls to English. A null language throws here, the catch
                    // swallows it, and neither stack is toggled.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        // Arabic
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        // English
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        // Label texts are only set in the English branch; the Arabic branch leaves
                        // them as they are.
                        tensionRopeLabel.Text = "Skipping";
                        runningLabel.Text = "Running";
                        rideBikeLabel.Text = "Cycling";
                        morningExerciseLabel.Text = "Morning Exercise";
                        poolLabel.Text = "Swimming";
                        escouatLabel.Text = "Escouat";
                        bodyLiftingLabel.Text = "Weight lifting";
                        walkLabel.Text = "Walking";                     
                    }
                }
                else
                {
                    // Default => Arabic
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        void OpenTensionRopePage(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Each tap builds a fresh page instance and shows it modally over this one; the
                // returned task is not awaited, so the handler returns before the push finishes.
                Navigation.PushModalAsync(new TensionRopePage());
            }
            catch (Exception ex)
            {
            }
        }

        void OpenMorningExcerisePage(System.Object sender, System.EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new MorningExcercisePage());
            }
            catch (Exception ex)
            {
            }
        }

        void OpenPoolPage(System.Object sender, System.EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new PoolPage());
            }
            catch (Exception ex)
            {
            }
        }

        void OpenBodyLiftingPage(System.Object sender, System.EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new BodyLiftingPage());
            }
            catch (Exception ex)
            {
            }
        }

        void OpenWalkPage(System.Object sender, System.EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new WalkPage());
            }
            catch (Exception ex)
            {
            }
        }

        void OpenRideBikePage(System.Object sender, System.EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new RideBikePage());
            }
            catch (Exception ex)
            {
            } 
        }

        void OpenRunningPage(System.Object sender, System.EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new RunningPage());
            }
            catch (Exception ex)
            {
            }          
        }

        void OpenEscouatPage(System.Object sender, System.EventArgs e)
        {
            try
            {
               Navigation.PushModalAsync(new EscouatPage());
            }
            catch (Exception ex)
            {
            }  
        }

        protected override bool OnBackButtonPressed()
        {
            try
            {
                // The base result is ignored; the page decides the outcome itself below.
                base.OnBackButtonPressed();
                // Swapping MainPage discards the current navigation stack rather than popping back
                // through it.
                Application.Current.MainPage = new MainTrakerButtonsPage();

                // Returning true marks the back press as handled, so the platform's default back
                // action does not also run.
                return true;
            }
            catch (Exception ex)
            {
                // On failure, returning false lets the platform apply its default back handling.
                return false;
            }                    
        }

        void GoBack(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Removes the topmost modal page from this page's navigation stack.
                Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
