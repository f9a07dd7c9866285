/*
 * Builds and stores a schedule of reminder times from a wake-up time, a bedtime and one of four
 * intervals (30, 45, 60 or 90 minutes). The constructor picks the Arabic or English layout from
 * the stored AppSetting, and each later step checks which stack is visible and reads only that
 * layout's controls. OnAppearing loads the stored WaterSettingModel and restores the buttons and
 * pickers from it. It then adds today's times to the stored WaterListDurations rows when they are
 * missing and rewrites that table. The interval buttons set UserDurationTime. SaveClicked sends
 * the setting through AllViewModel, stores the row the server returns, and then replaces the
 * stored reminder list with one built from the new times.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.WaterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingPage : SlideOverKit.MenuContainerPage
    {
        #region Globals
        /// <summary>
        /// Copied from the visible wake-up picker when Save is tapped. Only its Hours and Minutes
        /// take part in the checks there.
        /// </summary>
        public TimeSpan UserWakeUpTime { get; set; }
        /// <summary>
        /// Copied from the visible bedtime picker when Save is tapped. An Hours value of 0 counts
        /// as no bedtime chosen, so any time from 00:00 to 00:59 is refused.
        /// </summary>
        public TimeSpan UserSleepingTime { get; set; }
        /// <summary>
        /// Interval in minutes, set by the eight interval buttons. It stays 0 until one of them is
        /// tapped, even after OnAppearing highlights the stored interval. SaveClicked then falls
        /// back to OldSettings.Duration, or to 30 when there is no stored setting.
        /// </summary>
        public int UserDurationTime { get; set; }
        /// <summary>
        /// Today's date at the chosen wake-up time, built in SaveClicked. The list loop there
        /// advances it by the interval, so after a save it holds the last reminder time, not the
        /// wake-up time.
        /// </summary>
        DateTime wakeUp;
        /// <summary>
        /// Today's date at the chosen bedtime, built in SaveClicked. The list step moves it one day
        /// ahead when it is earlier than wakeUp.
        /// </summary>
        DateTime sleep;
        /// <summary>
        /// Set by DetectLanguage from the constructor. OnAppearing and the logged-out branch of
        /// SaveClicked read its language code to choose toast text, so both depend on it having
        /// been set first.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// Read again on each OnAppearing. SaveClicked uses its Duration when no interval button
        /// was tapped.
        /// </summary>
        public WaterSettingModel OldSettings { get; set; }
        /// <summary>
        /// Today's reminder times, built by OnAppearing. Because it is a field, it keeps the last
        /// list built for as long as this page instance lives, across later appearances.
        /// </summary>
        public List<WaterListDurations> todayListDurations;
        #endregion
        #region Configuration
        /// <summary>
        /// InitializeComponent has to run first because DetectLanguage switches the two layout
        /// stacks it creates. Any exception during setup is swallowed, which leaves the page with
        /// whatever was set before the throw.
        /// </summary>
        public SettingPage()
        {
            try
            {
                InitializeComponent();
                // The slide-in menu that OpenSlideMenu shows through ShowMenu.
                SlideMenu = new SlideMenu();
                // SaveClicked casts the binding context back to AllViewModel to send the setting,
                // so it relies on this type.
                BindingContext = new AllViewModel();
                // Must run before the first OnAppearing, which reads the stack visibility and
                // AppLanguage that this call sets.
                DetectLanguage();
            }
            catch (Exception)
            { }
        }
        #endregion
        #region Life Cycle
        /// <summary>
        /// Runs on each appearance. It restores the controls from the stored setting and makes sure
        /// the stored reminder list holds today's times. With no stored setting it only shows a
        /// toast in the detected language.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Null means nothing has been saved yet.
                OldSettings = SqliteService.GetOneObject<WaterSettingModel>();
                // Everything below needs the stored wake-up time, bedtime and interval, so nothing
                // is built or written without a stored setting.
                if (OldSettings != null)
                {
                    // The visible stack tells which language's controls to restore. DetectLanguage
                    // has already set it in the constructor.
                    if (ArabicStack.IsVisible)
                    {
                        // Only the button that matches the stored interval is restyled as
                        // selected, and the others keep their XAML look. A stored value other than
                        // 30, 45, 60 or 90 highlights none. UserDurationTime is not set here.
                        if (OldSettings.Duration == 30)
                        {
                            Arabic30.TextColor = Color.White;
                            Arabic30.BackgroundColor = Color.FromHex("#51c8e9");
                            Arabic30.BorderColor = Color.FromHex("#51c8e9");
                        }
                        else if (OldSettings.Duration == 45)
                        {

                            Arabic45.TextColor = Color.White;
                            Arabic45.BackgroundColor = Color.FromHex("#51c8e9");
                            Arabic45.BorderColor = Color.FromHex("#51c8e9");
                        }
                        else if (OldSettings.Duration == 60)
                        {
                            Arabic60.TextColor = Color.White;
                            Arabic60.BackgroundColor = Color.FromHex("#51c8e9");
                            Arabic60.BorderColor = Color.FromHex("#51c8e9");
                        }
                        else if (OldSettings.Duration == 90)
                        {
                            Arabic90.TextColor = Color.White;
                            Arabic90.BackgroundColor = Color.FromHex("#51c8e9");
                            Arabic90.BorderColor = Color.FromHex("#51c8e9");
                        }
                        // Only the time of day goes to the pickers; the stored date part is
                        // dropped.
                        ArabicWakeUpPicker.Time = OldSettings.WakeUpTime.TimeOfDay;
                        ArabicSleepingPicker.Time = OldSettings.SleepingTime.TimeOfDay;
                    }
                    else
                    {
                        // The English layout is restored the same way as the Arabic one, on its
                        // own buttons and pickers.
                        if (OldSettings.Duration == 30)
                        {
                            English30.TextColor = Color.White;
                            English30.BackgroundColor = Color.FromHex("#51c8e9");
                            English30.BorderColor = Color.FromHex("#51c8e9");
                        }
                        else if (OldSettings.Duration == 45)
                        {
                            English45.TextColor = Color.White;
                            English45.BackgroundColor = Color.FromHex("#51c8e9");
                            English45.BorderColor = Color.FromHex("#51c8e9");
                        }
                        else if (OldSettings.Duration == 60)
                        {
                            English60.TextColor = Color.White;
                            English60.BackgroundColor = Color.FromHex("#51c8e9");
                            English60.BorderColor = Color.FromHex("#51c8e9");
                        }
                        else if (OldSettings.Duration == 90)
                        {
                            English90.TextColor = Color.White;
                            English90.BackgroundColor = Color.FromHex("#51c8e9");
                            English90.BorderColor = Color.FromHex("#51c8e9");
                        }
                        // As in the Arabic branch, only the clock time of the stored values is
                        // used.
                        EnglishWakeUpPicker.Time = OldSettings.WakeUpTime.TimeOfDay;
                        EnglishSleepingPicker.Time = OldSettings.SleepingTime.TimeOfDay;
                    }
                    // Every stored reminder row, from any day.
                    var OldDurations = SqliteService.GetList<WaterListDurations>();
                    // When the list is non-null, today's times are merged into the stored rows and
                    // the table is rewritten. When it is null, today's list is built alone and
                    // inserted row by row.
                    if (OldDurations != null)
                    {
                        // Today's times count as stored when a row is dated today at or after the
                        // wake-up time (last night's times past midnight fall earlier).
                        bool todayStored = OldDurations.Any(x => x.SleepingTime.Date == DateTime.Today && x.SleepingTime.TimeOfDay >= OldSettings.WakeUpTime.TimeOfDay);
                        // Each stored row's date is compared with the current date field by field:
                        // year first, then month, then day of month.
                        foreach (var item in OldDurations)
                        {
                            // Any stored entry that is not from today causes today's list to be
                            // rebuilt. Each such entry rebuilds it again and replaces the earlier
                            // list, so at most one copy of today's times is appended below, and
                            // none when today's times are already stored. A bedtime earlier on the
                            // clock than the wake-up time falls after midnight, on tomorrow.
                            if (item.SleepingTime.Year != DateTime.Now.Year)
                            {
                                // When the year differs, today's list is built without checking
                                // todayStored. Whether the list is appended is decided after the
                                // loop.
                                todayListDurations = new List<WaterListDurations>();
                                //first time
                                var oneItem = new WaterListDurations();
                                // Today's date with the stored wake-up clock time. The stored date
                                // part is ignored, so the list is always for the current day.
                                var wakeup = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.WakeUpTime.Hour, OldSettings.WakeUpTime.Minute, OldSettings.WakeUpTime.Second);
                                oneItem.SleepingTime = wakeup;
                                // "hh:mm tt" gives a 12-hour time with an AM/PM designator taken
                                // from the current culture, for example 07:30 PM.
                                oneItem.StringSleepingTime = wakeup.ToString("hh:mm tt");
                                // Every entry carries the same two fixed label texts, one per
                                // language. Neither text depends on the entry's time.
                                oneItem.ArabicText = "المرة القادمة";
                                oneItem.EnglishText = "Next Time";
                                todayListDurations.Add(oneItem);
                                //end first time
                                var sleeping = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.SleepingTime.Hour, OldSettings.SleepingTime.Minute, OldSettings.SleepingTime.Second);
                                // Example: wake-up 22:00 and bedtime 02:00 give sleeping as 02:00
                                // tomorrow, so the loop spans the night.
                                if (sleeping < wakeup) sleeping = sleeping.AddDays(1);
                                // Trace with wake-up 07:00, bedtime 08:15 and 30 minutes. The list
                                // starts with 07:00. Pass one adds 07:30 and moves wakeup to
                                // 07:30; 08:00 is not past 08:15, so it goes on. Pass two adds
                                // 08:00 and moves wakeup to 08:00; 08:30 is past 08:15, so it
                                // stops. The list is 07:00, 07:30, 08:00.
                                while (wakeup <= sleeping)
                                {
                                    var element = new WaterListDurations();
                                    // Each entry is one interval after the current wakeup, and
                                    // wakeup is then moved to that same time.
                                    element.SleepingTime = wakeup.AddMinutes(OldSettings.Duration);
                                    element.StringSleepingTime = element.SleepingTime.ToString("hh:mm tt");
                                    element.ArabicText = "المرة القادمة";
                                    element.EnglishText = "Next Time";
                                    todayListDurations.Add(element);
                                    wakeup = wakeup.AddMinutes(OldSettings.Duration);
                                    // The break checks the next entry before it is made. If the
                                    // first interval already ends past bedtime (wake-up 07:00,
                                    // bedtime 07:10, 30 minutes), the entry at 07:30 is still
                                    // added before the loop stops.
                                    if (wakeup.AddMinutes(OldSettings.Duration)>sleeping)
                                    {
                                        break;
                                    }
                                }
                            }
                            else if (item.SleepingTime.Month != DateTime.Now.Month)
                            {
                                // Same build as in the year branch. It runs when the year matches
                                // but the month differs.
                                todayListDurations = new List<WaterListDurations>();
                                //first time
                                var oneItem = new WaterListDurations();
                                var wakeup = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.WakeUpTime.Hour, OldSettings.WakeUpTime.Minute, OldSettings.WakeUpTime.Second);
                                oneItem.SleepingTime = wakeup;
                                oneItem.StringSleepingTime = wakeup.ToString("hh:mm tt");
                                oneItem.ArabicText = "المرة القادمة";
                                oneItem.EnglishText = "Next Time";
                                todayListDurations.Add(oneItem);
                                //end first time
                                var sleeping = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.SleepingTime.Hour, OldSettings.SleepingTime.Minute, OldSettings.SleepingTime.Second);
                                // As above, a bedtime earlier on the clock than the wake-up time
                                // is moved to tomorrow.
                                if (sleeping < wakeup) sleeping = sleeping.AddDays(1);
                                while (wakeup <= sleeping)
                                {
                                    var element = new WaterListDurations();
                                    element.SleepingTime = wakeup.AddMinutes(OldSettings.Duration);
                                    element.StringSleepingTime = element.SleepingTime.ToString("hh:mm tt");
                                    element.ArabicText = "المرة القادمة";
                                    element.EnglishText = "Next Time";
                                    todayListDurations.Add(element);
                                    wakeup = wakeup.AddMinutes(OldSettings.Duration);
                                    if (wakeup.AddMinutes(OldSettings.Duration) > sleeping)
                                    {
                                        break;
                                    }

                                }
                            }
                            else if (item.SleepingTime.Day != DateTime.Now.Day )
                            {
                                // A stored day-of-month later than today, within the same month
                                // and year, only happens if the device clock moved backward.
                                // Today's list is regenerated, and appended below only when
                                // today's times are not stored yet.
                                if (item.SleepingTime.Day > DateTime.Now.Day)
                                {
                                    // Same build of today's list as in the year and month
                                    // branches.
                                    todayListDurations = new List<WaterListDurations>();
                                    //first time
                                    var oneItem = new WaterListDurations();
                                    var wakeup = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.WakeUpTime.Hour, OldSettings.WakeUpTime.Minute, OldSettings.WakeUpTime.Second);
                                    oneItem.SleepingTime = wakeup;
                                    oneItem.StringSleepingTime = wakeup.ToString("hh:mm tt");
                                    oneItem.ArabicText = "المرة القادمة";
                                    oneItem.EnglishText = "Next Time";
                                    todayListDurations.Add(oneItem);
                                    //end first time
                                    var sleeping = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.SleepingTime.Hour, OldSettings.SleepingTime.Minute, OldSettings.SleepingTime.Second);
                                    if (sleeping < wakeup) sleeping = sleeping.AddDays(1);
                                    while (wakeup <= sleeping)
                                    {
                                        var element = new WaterListDurations();
                                        element.SleepingTime = wakeup.AddMinutes(OldSettings.Duration);
                                        element.StringSleepingTime = element.SleepingTime.ToString("hh:mm tt");
                                        element.ArabicText = "المرة القادمة";
                                        element.EnglishText = "Next Time";
                                        todayListDurations.Add(element);
                                        wakeup = wakeup.AddMinutes(OldSettings.Duration);
                                        if (wakeup.AddMinutes(OldSettings.Duration) > sleeping)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (item.SleepingTime.Day < DateTime.Now.Day)
                                {
                                    // An older entry triggers regeneration only when today's times
                                    // (from today's wake-up time on; last night's times past
                                    // midnight fall on today) are not stored yet. This stops
                                    // repeated visits on the same day from appending them again.
                                    if (!todayStored)
                                    {
                                        // Same build as above. It is reached only for an earlier
                                        // day of this month while today's times are still missing.
                                        todayListDurations = new List<WaterListDurations>();
                                        //first time
                                        var oneItem = new WaterListDurations();
                                        var wakeup = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.WakeUpTime.Hour, OldSettings.WakeUpTime.Minute, OldSettings.WakeUpTime.Second);
                                        oneItem.SleepingTime = wakeup;
                                        oneItem.StringSleepingTime = wakeup.ToString("hh:mm tt");
                                        oneItem.ArabicText = "المرة القادمة";
                                        oneItem.EnglishText = "Next Time";
                                        todayListDurations.Add(oneItem);
                                        //end first time
                                        var sleeping = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.SleepingTime.Hour, OldSettings.SleepingTime.Minute, OldSettings.SleepingTime.Second);
                                        if (sleeping < wakeup) sleeping = sleeping.AddDays(1);
                                        while (wakeup <= sleeping)
                                        {
                                            var element = new WaterListDurations();
                                            element.SleepingTime = wakeup.AddMinutes(OldSettings.Duration);
                                            element.StringSleepingTime = element.SleepingTime.ToString("hh:mm tt");
                                            element.ArabicText = "المرة القادمة";
                                            element.EnglishText = "Next Time";
                                            todayListDurations.Add(element);
                                            wakeup = wakeup.AddMinutes(OldSettings.Duration);
                                            if (wakeup.AddMinutes(OldSettings.Duration) > sleeping)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                }

                            }
                        }


                        // The stored rows are copied first, so they stay ahead of today's entries
                        // when the table is rewritten.
                        var durationsList = new List<WaterListDurations>();
                        foreach (var item in OldDurations)
                        {
                            durationsList.Add(item);
                        }
                        // This stays null when every stored entry is already from today; when
                        // today's times are already stored beside older ones it is not added. Then
                        // only the old entries are written back.
                        if (todayListDurations != null && !todayStored)
                        {
                            foreach (var item in todayListDurations)
                            {
                                durationsList.Add(item);
                            }
                        }

                        // The table is dropped and the merged list inserted, so each appearance
                        // rewrites every stored row even when nothing was appended. InsertList
                        // takes the list by ref.
                        SqliteService.DropTable<WaterListDurations>();
                        SqliteService.InsertList<WaterListDurations>(ref durationsList);
                    }
                    else
                    {
                        // When there is no stored list, today's list is built with the same steps
                        // as above, without looking at any older rows.
                        todayListDurations = new List<WaterListDurations>();
                        var firsttime = new WaterListDurations();
                        var wakeup = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.WakeUpTime.Hour, OldSettings.WakeUpTime.Minute, OldSettings.WakeUpTime.Second);
                        firsttime.SleepingTime = wakeup;
                        firsttime.StringSleepingTime = wakeup.ToString("hh:mm tt");
                        firsttime.ArabicText = "المرة القادمة";
                        firsttime.EnglishText = "Next Time";
                        todayListDurations.Add(firsttime);
                        var sleeping = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, OldSettings.SleepingTime.Hour, OldSettings.SleepingTime.Minute, OldSettings.SleepingTime.Second);
                        // A bedtime earlier than the wake-up time moves to the next day, as in the
                        // merge branch.
                        if (sleeping < wakeup) sleeping = sleeping.AddDays(1);
                        while (wakeup <= sleeping)
                        {
                            var element = new WaterListDurations();
                            element.SleepingTime = wakeup.AddMinutes(OldSettings.Duration);
                            element.StringSleepingTime = element.SleepingTime.ToString("hh:mm tt");
                            element.ArabicText = "المرة القادمة";
                            element.EnglishText = "Next Time";
                            todayListDurations.Add(element);
                            
                            try 
                            {
                                wakeup = wakeup.AddMinutes(OldSettings.Duration);
                                if (wakeup.AddMinutes(OldSettings.Duration) > sleeping)
                                {
                                    break;
                                }
                            }
                            catch(Exception)
                            { }
                        }
                        // Rows are inserted one at a time. A throw ends the loop, so the rows
                        // after the failing one are not inserted.
                        try
                        {
                            foreach (var item in todayListDurations)
                            {
                                // Each item is copied to a local because Insert takes its argument
                                // by ref.
                                var toInsert = item;
                                SqliteService.Insert<WaterListDurations>(ref toInsert);
                            }
                        }
                        catch (Exception)
                        { }

                    }
                }
                else
                {
                    // With no stored setting, a toast in the detected language asks the user to
                    // choose settings, and nothing is written. AppLanguage comes from
                    // DetectLanguage, which defaults to Arabic.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("حدد الإعدادات من فضلك", TimeSpan.FromSeconds(4));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Detect Settings Please", TimeSpan.FromSeconds(4));
                    }
                }
            }
            catch (Exception)
            { }
        }
        #endregion
        #region Design
        /// <summary>
        /// Handler for the menu control. It opens the slide-in menu created in the constructor.
        /// </summary>
        private void OpenSlideMenu(object sender, EventArgs e)
        {
            try
            {
                ShowMenu();
            }
            catch (Exception)
            { }
        }
        
        /// <summary>
        /// With no stored AppSetting the Arabic layout is shown, the page reads it as Arabic, and the
        /// Arabic title from the XAML stays. Only English changes the title.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                // Only the code "ar" selects Arabic; every other stored code selects English.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // string.Equals is case-sensitive here, so a code written as "AR" picks the
                    // English layout.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    else 
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        Title= "Setting";
                    }
                }
                else
                {
                    // A default AppSetting is kept in memory so that later reads of
                    // AppLanguage.language do not meet a null. It is not written to storage here.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception)
            { }
        }
        #endregion
        #region Arabic Buttons
        /// <summary>
        /// Each of the four Arabic interval handlers sets UserDurationTime and restyles the row the
        /// same way. The tapped button gets white text and the highlight fill and border. The other
        /// three get gray text, a white fill and a border of width 1 in the unselected color.
        /// Nothing is stored until Save.
        /// </summary>
        private void Arabic30Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDurationTime = 30;
                Arabic30.TextColor = Color.White;
                Arabic30.BackgroundColor = Color.FromHex("#51c8e9");
                Arabic30.BorderColor = Color.FromHex("#51c8e9");
                Arabic45.TextColor = Color.Gray;
                Arabic45.BackgroundColor = Color.White;
                Arabic45.BorderWidth = 1;
                Arabic45.BorderColor = Color.FromHex("#BF1E6E");
                Arabic60.TextColor = Color.Gray;
                Arabic60.BackgroundColor = Color.White;
                Arabic60.BorderWidth = 1;
                Arabic60.BorderColor = Color.FromHex("#BF1E6E");
                Arabic90.TextColor = Color.Gray;
                Arabic90.BackgroundColor = Color.White;
                Arabic90.BorderWidth = 1;
                Arabic90.BorderColor = Color.FromHex("#BF1E6E");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Same pattern as the 30-minute handler, selecting 60 minutes.
        /// </summary>
        private void Arabic60Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDurationTime = 60;
                Arabic60.TextColor = Color.White;
                Arabic60.BackgroundColor = Color.FromHex("#51c8e9");
                Arabic60.BorderColor = Color.FromHex("#51c8e9");
                Arabic45.TextColor = Color.Gray;
                Arabic45.BackgroundColor = Color.White;
                Arabic45.BorderWidth = 1;
                Arabic45.BorderColor = Color.FromHex("#BF1E6E");
                Arabic30.TextColor = Color.Gray;
                Arabic30.BackgroundColor = Color.White;
                Arabic30.BorderWidth = 1;
                Arabic30.BorderColor = Color.FromHex("#BF1E6E");
                Arabic90.TextColor = Color.Gray;
                Arabic90.BackgroundColor = Color.White;
                Arabic90.BorderWidth = 1;
                Arabic90.BorderColor = Color.FromHex("#BF1E6E");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Same pattern, selecting 45 minutes.
        /// </summary>
        private void Arabic45Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDurationTime = 45;
                Arabic45.TextColor = Color.White;
                Arabic45.BackgroundColor = Color.FromHex("#51c8e9");
                Arabic45.BorderColor = Color.FromHex("#51c8e9");
                Arabic60.TextColor = Color.Gray;
                Arabic60.BackgroundColor = Color.White;
                Arabic60.BorderWidth = 1;
                Arabic60.BorderColor = Color.FromHex("#BF1E6E");
                Arabic30.TextColor = Color.Gray;
                Arabic30.BackgroundColor = Color.White;
                Arabic30.BorderWidth = 1;
                Arabic30.BorderColor = Color.FromHex("#BF1E6E");
                Arabic90.TextColor = Color.Gray;
                Arabic90.BackgroundColor = Color.White;
                Arabic90.BorderWidth = 1;
                Arabic90.BorderColor = Color.FromHex("#BF1E6E");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Same pattern, selecting 90 minutes.
        /// </summary>
        private void Arabic90Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDurationTime = 90;
                Arabic90.TextColor = Color.White;
                Arabic90.BackgroundColor = Color.FromHex("#51c8e9");
                Arabic90.BorderColor = Color.FromHex("#51c8e9");
                Arabic45.TextColor = Color.Gray;
                Arabic45.BackgroundColor = Color.White;
                Arabic45.BorderWidth = 1;
                Arabic45.BorderColor = Color.FromHex("#BF1E6E");
                Arabic30.TextColor = Color.Gray;
                Arabic30.BackgroundColor = Color.White;
                Arabic30.BorderWidth = 1;
                Arabic30.BorderColor = Color.FromHex("#BF1E6E");
                Arabic60.TextColor = Color.Gray;
                Arabic60.BackgroundColor = Color.White;
                Arabic60.BorderWidth = 1;
                Arabic60.BorderColor = Color.FromHex("#BF1E6E");
            }
            catch (Exception)
            { }
        }
        #endregion
        #region English Buttons
        /// <summary>
        /// The English handlers mirror the Arabic ones on the English buttons. Both sets write the
        /// same UserDurationTime, and only the visible layout can be tapped.
        /// </summary>
        private void English30Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDurationTime = 30;
                English30.TextColor = Color.White;
                English30.BackgroundColor = Color.FromHex("#51c8e9");
                English30.BorderColor = Color.FromHex("#51c8e9");
                English45.TextColor = Color.Gray;
                English45.BackgroundColor = Color.White;
                English45.BorderWidth = 1;
                English45.BorderColor = Color.FromHex("#BF1E6E");
                English60.TextColor = Color.Gray;
                English60.BackgroundColor = Color.White;
                English60.BorderWidth = 1;
                English60.BorderColor = Color.FromHex("#BF1E6E");
                English90.TextColor = Color.Gray;
                English90.BackgroundColor = Color.White;
                English90.BorderWidth = 1;
                English90.BorderColor = Color.FromHex("#BF1E6E");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Same pattern as English30Clicked, selecting 60 minutes.
        /// </summary>
        private void English60Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDurationTime = 60;
                English60.TextColor = Color.White;
                English60.BackgroundColor = Color.FromHex("#51c8e9");
                English60.BorderColor = Color.FromHex("#51c8e9");
                English45.TextColor = Color.Gray;
                English45.BackgroundColor = Color.White;
                English45.BorderWidth = 1;
                English45.BorderColor = Color.FromHex("#BF1E6E");
                English30.TextColor = Color.Gray;
                English30.BackgroundColor = Color.White;
                English30.BorderWidth = 1;
                English30.BorderColor = Color.FromHex("#BF1E6E");
                English90.TextColor = Color.Gray;
                English90.BackgroundColor = Color.White;
                English90.BorderWidth = 1;
                English90.BorderColor = Color.FromHex("#BF1E6E");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Same pattern, selecting 45 minutes.
        /// </summary>
        private void English45Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDurationTime = 45;
                English45.TextColor = Color.White;
                English45.BackgroundColor = Color.FromHex("#51c8e9");
                English45.BorderColor = Color.FromHex("#51c8e9");
                English60.TextColor = Color.Gray;
                English60.BackgroundColor = Color.White;
                English60.BorderWidth = 1;
                English60.BorderColor = Color.FromHex("#BF1E6E");
                English30.TextColor = Color.Gray;
                English30.BackgroundColor = Color.White;
                English30.BorderWidth = 1;
                English30.BorderColor = Color.FromHex("#BF1E6E");
                English90.TextColor = Color.Gray;
                English90.BackgroundColor = Color.White;
                English90.BorderWidth = 1;
                English90.BorderColor = Color.FromHex("#BF1E6E");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Same pattern, selecting 90 minutes.
        /// </summary>
        private void English90Clicked(object sender, EventArgs e)
        {
            try
            {
                UserDurationTime = 90;
                English90.TextColor = Color.White;
                English90.BackgroundColor = Color.FromHex("#51c8e9");
                English90.BorderColor = Color.FromHex("#51c8e9");
                English60.TextColor = Color.Gray;
                English60.BackgroundColor = Color.White;
                English60.BorderWidth = 1;
                English60.BorderColor = Color.FromHex("#BF1E6E");
                English30.TextColor = Color.Gray;
                English30.BackgroundColor = Color.White;
                English30.BorderWidth = 1;
                English30.BorderColor = Color.FromHex("#BF1E6E");
                English45.TextColor = Color.Gray;
                English45.BackgroundColor = Color.White;
                English45.BorderWidth = 1;
                English45.BorderColor = Color.FromHex("#BF1E6E");
            }
            catch (Exception)
            { }
        }
        #endregion
        #region Save
        /// <summary>
        /// The flow is: check login, read the visible layout's pickers, validate, send the setting
        /// to the server, store the returned row, then rebuild the local reminder list. Every
        /// exception is swallowed without a message.
        /// </summary>
        private async void SaveClicked(object sender, EventArgs e)
        {
            try
            {
                // An empty or null App.UserId sends the user to the login page instead of saving.
                if (!string.IsNullOrEmpty(App.UserId))
                {
                    // Set once the server saved the setting; a refused Save keeps the stored
                    // setting and reminders.
                    bool saved = false;
                    // The Arabic and English branches do the same steps on their own pickers, with
                    // toasts in their own language.
                    if (ArabicStack.IsVisible)
                    {
                        UserWakeUpTime = ArabicWakeUpPicker.Time;
                        UserSleepingTime = ArabicSleepingPicker.Time;
                        // Only hours and minutes are compared, so seconds never count toward the
                        // same-time rule. A bedtime earlier than wake-up passes this check, as a
                        // bedtime after midnight.
                        if (UserWakeUpTime.Hours == UserSleepingTime.Hours && UserWakeUpTime.Minutes == UserSleepingTime.Minutes)
                        {
                            // Returning here also skips the list rebuild at the end.
                            UserDialogs.Instance.Toast("وقت الأستيقاظ والنوم يجب ان يكونوا مختلفين", TimeSpan.FromSeconds(2));
                            return;
                        }
                        try
                        {
                            // Both times are placed on today's date. Seconds come from the picker,
                            // so they are kept in the saved values.
                            wakeUp = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, ArabicWakeUpPicker.Time.Hours, ArabicWakeUpPicker.Time.Minutes, ArabicWakeUpPicker.Time.Seconds);
                            sleep = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, ArabicSleepingPicker.Time.Hours, ArabicSleepingPicker.Time.Minutes, ArabicSleepingPicker.Time.Seconds);
                            // 0 means no interval button was tapped on this page instance.
                            // Example: a stored interval of 45 with no tap saves 45 again; with no
                            // stored setting, 30 is saved.
                            if (UserDurationTime == 0)
                            {
                                if (OldSettings != null)
                                {
                                    UserDurationTime = OldSettings.Duration;
                                }
                                else
                                {
                                    UserDurationTime = 30;
                                }
                            }
                        }
                        catch(Exception)
                        { }
                        // The hour-0 checks treat any time in the midnight hour as unset. Example:
                        // a bedtime of 00:30 shows this toast and nothing is sent, even though the
                        // same-time check above passed.
                        if (UserSleepingTime.Hours == 0)
                        {
                            UserDialogs.Instance.Toast("حدد وقت النوم من فضلك", TimeSpan.FromSeconds(2));
                        }
                        else if (UserWakeUpTime.Hours == 0)
                        {
                            UserDialogs.Instance.Toast("حدد وقت الإستيقاظ من فضلك", TimeSpan.FromSeconds(2));
                        }
                        else
                        {
                            // The model sent to the server holds today's dates at the chosen
                            // times, the resolved interval and the user id.
                            WaterSettingModel toSave = new WaterSettingModel()
                            {
                                Duration = UserDurationTime,
                                SleepingTime = sleep,
                                WakeUpTime = wakeUp,
                                UserId = App.UserId
                            };
                            // SaveWaterSetting is awaited. A null result and a result with
                            // isSucess false both show the not-saved toast and leave saved false.
                            var result = await (this.BindingContext as AllViewModel).SaveWaterSetting(toSave);
                            if (result != null)
                            {
                                if (result.isSucess)
                                {
                                    UserDialogs.Instance.Toast("تم الحفظ بنجاح", TimeSpan.FromSeconds(2));
                                    saved = true;
                                    // The row the server returned is stored locally, not toSave.
                                    var toInsert = result.data;
                                    // The row is inserted after the table drop, so the table
                                    // holds at most this one settings row. GetOneObject in
                                    // OnAppearing relies on that.
                                    SqliteService.DropTable<WaterSettingModel>();
                                    // Insert takes the row by ref.
                                    SqliteService.Insert<WaterSettingModel>(ref toInsert);
                                    // The page is closed only after the local row is written. The
                                    // rest of the method still runs after the pop.
                                    await Navigation.PopModalAsync();
                                }
                                else
                                {
                                    UserDialogs.Instance.Toast("لم يتم حفظ الإعدادات", TimeSpan.FromSeconds(2));
                                }
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("لم يتم حفظ الإعدادات", TimeSpan.FromSeconds(2));
                            }
                        }
                    }
                    else
                    {

                        // The English branch does the same steps as the Arabic one, except that
                        // success shows no toast and the page is popped before the settings row is
                        // stored.
                        UserWakeUpTime = EnglishWakeUpPicker.Time;
                        UserSleepingTime = EnglishSleepingPicker.Time;
                        if (UserWakeUpTime.Hours == UserSleepingTime.Hours && UserWakeUpTime.Minutes == UserSleepingTime.Minutes)
                        {
                            UserDialogs.Instance.Toast("WakeUp Time and Sleep Time Must be difrrent", TimeSpan.FromSeconds(2));
                            return;
                        }
                        try
                        {
                            wakeUp = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, EnglishWakeUpPicker.Time.Hours, EnglishWakeUpPicker.Time.Minutes, EnglishWakeUpPicker.Time.Seconds);
                            sleep = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, EnglishSleepingPicker.Time.Hours, EnglishSleepingPicker.Time.Minutes, EnglishSleepingPicker.Time.Seconds);
                            if (UserDurationTime == 0)
                            {
                                if (OldSettings != null)
                                {
                                    UserDurationTime = OldSettings.Duration;
                                }
                                else
                                {
                                    UserDurationTime = 30;
                                }
                            }
                        }
                        catch(Exception)
                        { }
                        // Unlike the Arabic branch, this block has its own catch. A failing server
                        // call is swallowed here, saved stays false, and the method returns before
                        // the rebuild.
                        try
                        {
                            if (UserSleepingTime.Hours == 0)
                            {
                                UserDialogs.Instance.Toast("Detect Sleeping Time Please", TimeSpan.FromSeconds(2));
                            }
                            else if (UserWakeUpTime.Hours == 0)
                            {
                                UserDialogs.Instance.Toast("Detect Wake Up Time Please", TimeSpan.FromSeconds(2));
                            }
                            else
                            {
                                WaterSettingModel toSave = new WaterSettingModel()
                                {
                                    Duration = UserDurationTime,
                                    SleepingTime = sleep,
                                    WakeUpTime = wakeUp,
                                    UserId = App.UserId
                                };
                                var result = await (this.BindingContext as AllViewModel).SaveWaterSetting(toSave);
                                if (result != null)
                                {
                                    if (result.isSucess)
                                    {
                                        saved = true;
                                        // The pop is awaited before the settings row is stored, so
                                        // those writes run after the page has closed.
                                        await Navigation.PopModalAsync();
                                        var toInsert = result.data;
                                        SqliteService.DropTable<WaterSettingModel>();
                                        SqliteService.Insert<WaterSettingModel>(ref toInsert);
                                    }
                                    else
                                    {
                                        UserDialogs.Instance.Toast("Setting Not Saved", TimeSpan.FromSeconds(2));
                                    }
                                }
                                else
                                {
                                    UserDialogs.Instance.Toast("Setting Not Saved", TimeSpan.FromSeconds(2));
                                }
                            }
                        }
                        catch (Exception)
                        { }

                    }

                    // This list is rebuilt only once the server saved the setting. The list
                    // starts with the wake-up time itself, and each further entry adds one
                    // interval.
                    if (!saved) return;
                    // The new list replaces the whole table, so rows from earlier days are dropped
                    // on every successful save.
                    List<WaterListDurations> DurationList = new List<WaterListDurations>();
                    WaterListDurations model = new WaterListDurations();
                    model.SleepingTime = wakeUp;
                    model.StringSleepingTime = wakeUp.ToString("hh:mm tt");
                    model.ArabicText = "المرة القادمة";
                    model.EnglishText = "Next Time";
                    DurationList.Add(model);
                    try
                    {
                        // The step is taken from wakeUp, not from i, and wakeUp is advanced in the
                        // body, so after the first pass i is the entry the next pass adds and no
                        // later entry passes sleep. Example: wake 07:00, sleep 08:00, 30 min gives
                        // 07:00, 07:30, 08:00. A bedtime earlier on the clock is after midnight.
                        if (sleep < wakeUp) sleep = sleep.AddDays(1);
                        for (DateTime i = wakeUp; i <= sleep; i = wakeUp.AddMinutes(UserDurationTime))
                        {
                            WaterListDurations element = new WaterListDurations();
                            // The entry uses wakeUp, not i, but the two hold the same time at this
                            // point on every pass.
                            element.SleepingTime = wakeUp.AddMinutes(UserDurationTime);
                            element.StringSleepingTime = element.SleepingTime.ToString("hh:mm tt");
                            element.ArabicText = "المرة القادمة";
                            element.EnglishText = "Next Time";
                            DurationList.Add(element);
                            // Advancing the field here is what moves the loop forward. wakeUp is
                            // left at the last entry's time.
                            wakeUp = wakeUp.AddMinutes(UserDurationTime);
                        }
                        // A failing drop is swallowed so that the insert below still runs.
                        try
                        {
                            SqliteService.DropTable<WaterListDurations>();
                        }
                        catch (Exception)
                        { }
                        // The list is passed by ref to InsertList.
                        SqliteService.InsertList<WaterListDurations>(ref DurationList);
                    }
                    catch (Exception)
                    { }
                }
                else
                {
                    // The main page is replaced before the toast.
                    App.Current.MainPage = new LifeStyle.Views.User.LoginPage();
                    // AppLanguage is read after the page switch, and its language picks the toast
                    // text.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب تسجيل الدخول");
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Login");
                    }
                }
            }
            catch (Exception)
            { }
        }
        #endregion
        #region Back
        /// <summary>
        /// Closes this modal page without saving. The pop is not awaited, so the handler returns at
        /// once.
        /// </summary>
        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopModalAsync();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Returning true tells Xamarin.Forms the back press was handled, so this page's own modal
        /// pop takes the place of the default back action. The base call's result is ignored. false
        /// is returned only if that code throws.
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
            {
                return false;
            }
        }
        #endregion
    }
}
