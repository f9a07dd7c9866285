/*
 * Shows a user's activity calorie entries for one day: today when the page appears, and any
 * earlier day picked in the date picker. Both paths build a day request from the date parts and
 * App.UserId, fetch through the AllViewModel held in BindingContext, then show either the list or
 * the label. DetectLanguage runs in the constructor and sets AppLanguage, which both handlers read
 * to choose list direction and label text. Each method catches and discards its exceptions, so a
 * failure leaves the page as it was.
 */
using SlideOverKit;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LifeStyle.Models;
using LifeStyle.ViewModels;
using LifeStyle.Services;

namespace LifeStyle.Views.TrackerActivitiesPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyActivityTotalCaloriesPage : MenuContainerPage
    {
        /// <summary>
        /// Set only by DetectLanguage; OnAppearing and the date handler call its language field, so
        /// it has to be set before they run.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public DailyActivityTotalCaloriesPage()
        {
            try
            {
                InitializeComponent();
                // Gives ShowMenu in OpenSlideMenu a menu to open.
                this.SlideMenu = new SlideMenu();
                BindingContext = new AllViewModel();
                // Must follow InitializeComponent, because it toggles EnglishStack and ArabicStack
                // from the XAML.
                DetectLanguage();
            }
            catch (Exception ex)
            { }

        }
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Keeps the picker from going past today, so only today or earlier days can be
                // requested.
                datePicker.MaximumDate = DateTime.Now;
                // Day, month and year go in as separate integers taken from the current time,
                // along with the signed-in user's id.
                GetDailyWaterDrink Date = new GetDailyWaterDrink { Day = DateTime.Now.Day, Month = DateTime.Now.Month, year = DateTime.Now.Year, UserId = App.UserId };
                // The service can return null, or no data when the call failed; that case is shown
                // the same way as an empty day: label visible, list hidden.
                TotalCaloriesVM List = await (BindingContext as AllViewModel).GetDailyActivitiesList(Date);
                if (List?.data != null)
                {

                    // A result with three entries shows the list and hides the label; zero entries
                    // takes the else branch below.
                    if (List.data.Count > 0)
                    {
                        label.IsVisible =false;
                        // AppLanguage is only set by DetectLanguage, to Arabic if no setting was
                        // saved.
                        if (AppLanguage.language.Equals("ar"))
                            dailyToaltCaloriesListView.FlowDirection = FlowDirection.RightToLeft;
                        // The list binds straight to the returned entries, so each item template
                        // sees one entry from data.
                        dailyToaltCaloriesListView.ItemsSource = List.data;
                        dailyToaltCaloriesListView.IsVisible = true;

                    }
                    else
                    {
                        if (AppLanguage.language.Equals("ar"))
                            label.Text = " توجد أنشطة لا";
                        label.IsVisible = true;
                        dailyToaltCaloriesListView.IsVisible = false;
                    }
                }
                else
                {
                    label.IsVisible = true;
                    if (AppLanguage.language.Equals("ar"))
                        label.Text = " توجد أنشطة لا";
                    dailyToaltCaloriesListView.IsVisible = false;

                }
            }
            catch (Exception ex)
            { }

        }
        /// <summary>
        /// Same flow as OnAppearing, but for the picked date; sender is cast to DatePicker, so this
        /// handler only suits a DatePicker event.
        /// </summary>
        async void datePicker_DateSelected(System.Object sender, Xamarin.Forms.DateChangedEventArgs e)
        {
            try
            {
                DateTime date = ((DatePicker)sender).Date;

                GetDailyWaterDrink Date = new GetDailyWaterDrink { Day = date.Day, Month = date.Month, year = date.Year, UserId = App.UserId };
                TotalCaloriesVM List = await (BindingContext as AllViewModel).GetDailyActivitiesList(Date);
                if (List?.data != null)
                {

                    if (List.data.Count > 0)
                    {
                        label.IsVisible = false;
                        if (AppLanguage.language.Equals("ar"))
                            dailyToaltCaloriesListView.FlowDirection = FlowDirection.RightToLeft;
                        dailyToaltCaloriesListView.ItemsSource = List.data;
                        dailyToaltCaloriesListView.IsVisible = true;

                    }
                    else
                    {
                        // In English the label keeps the text it was given in XAML; only Arabic
                        // replaces it.
                        if (AppLanguage.language.Equals("ar"))
                            label.Text = " توجد أنشطة لا";
                        label.IsVisible = true;
                        dailyToaltCaloriesListView.IsVisible = false;
                    }
                }
                else
                {
                    label.IsVisible = true;
                    if (AppLanguage.language.Equals("ar"))
                        label.Text = " توجد أنشطة لا";
                    dailyToaltCaloriesListView.IsVisible = false;

                }
            }
            catch (Exception ex)
            { }

        }
        /// <summary>
        /// Chooses which header stack is visible and leaves AppLanguage non-null whenever the code
        /// reaches the end of the try.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                // GetOneObject returns null here when no setting row is stored, which falls to the
                // Arabic default below.
                if (AppLanguage != null)
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;

                    }

                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        // Only English sets the title in code; Arabic keeps whatever title the
                        // XAML gives.
                        this.Title = "Daily Total Calories";
                    }

                }
                else
                {
                    // The Arabic default lives only in memory; nothing here writes it back to
                    // SQLite.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;

                }

            }
            catch (Exception ex)
            { }
        }
        void OpenSlideMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Opens the SlideMenu assigned in the constructor.
                this.ShowMenu();
            }
            catch (Exception ex)
            { }
        }

        void GoBack(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Removes this page from the modal stack; the returned task is not awaited, so the
                // handler returns at once.
                this.Navigation.PopModalAsync();
            }
            catch (Exception ex)
            { }
        }
    }
}
