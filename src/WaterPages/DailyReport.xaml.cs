/*
 * Shows today's water intake as an arc gauge and the next reminder time, and records each 200 ml
 * drink. On appearing, it reads the water settings from SQLite. If today's reminder schedule is
 * not stored yet, it builds one from the wake-up time, sleeping time and interval and rewrites the
 * schedule table. It then derives the goal from the registered weight, fetches today's total
 * through the view model, animates the gauge and lists today's stored drink times. The gauge is
 * driven through a slider: animateProgress steps the slider value, each change invalidates the
 * canvas, and the paint handler redraws the arc using the slider value as its sweep angle. Control
 * choices follow ArabicStack.IsVisible, set by DetectLanguage in the constructor, so only the
 * Arabic or only the English set of controls is used; exceptions are caught throughout and mostly
 * ignored.
 */
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Renders;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using SlideOverKit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.WaterPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyReport : MenuContainerPage
    {
        /// <summary>
        /// Static, so the collection is shared by every instance of the page; IncreaseProgress
        /// replaces it on each drink with a new collection holding the new entry first and then
        /// every stored entry, and writes it back to SQLite.
        /// </summary>
        public static ObservableCollection<AllDailyTimesDrink> AllTimesWaterDrink = new ObservableCollection<AllDailyTimesDrink>();
        /// <summary>
        /// The latest paint-surface arguments. drawGaugeAsync draws through this field rather than
        /// a parameter, so OnCanvasViewPaintSurfaceAsync must store it before drawing; before the
        /// first paint it is null and drawing fails inside the caught block, so nothing is drawn.
        /// </summary>
        private SKPaintSurfaceEventArgs args;
        /// <summary>
        /// Scales the gauge's design sizes to the surface, once setDevice has been called in each
        /// draw, and turns the drunk amount and goal into the sweep angle that the slider holds.
        /// </summary>
        private ProgressUtils progressUtils = new ProgressUtils();
        /// <summary>
        /// Daily goal in millilitres, set on appearing from the registered weight times 30,
        /// truncated; it stays zero when no weight is stored.
        /// </summary>
        private int GoalQuantity;
        /// <summary>
        /// Today's rows of the stored reminder schedule, filtered by day, month and year on
        /// appearing.
        /// </summary>
        List<WaterListDurations> DailyDurationList = new List<WaterListDurations>();
        /// <summary>
        /// On appearing, the stored drink times narrowed to today's, which back the list.
        /// IncreaseProgress declares a local of the same name, so a drink does not refresh this
        /// field.
        /// </summary>
        List<AllDailyTimesDrink> OldDailyTimesWaterDrink = new List<AllDailyTimesDrink>();
        /// <summary>
        /// Every stored reminder row, read back after OnAppearing has rewritten the schedule table.
        /// </summary>
        List<WaterListDurations> AllDurationList = new List<WaterListDurations>();
        /// <summary>
        /// Millilitres drunk today: taken from the server result on appearing and raised by 200 per
        /// tap; every paint draws it as the gauge's number.
        /// </summary>
        int totalDailyWaterDrinked;
        /// <summary>
        /// The reminder shown on the page: the first of today's rows whose time is later than now,
        /// or null when none remain.
        /// </summary>
        public WaterListDurations TimeToShowIt = new WaterListDurations();
        /// <summary>
        /// Language setting read by DetectLanguage; the toasts on appearing compare its language to
        /// "ar".
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// The account read from SQLite on appearing; its Weight gives the goal, and when the
        /// account or its weight is missing the app switches to the login page.
        /// </summary>
        RegisterModel RegisteredUser = new RegisterModel();
        /// <summary>
        /// Builds the page: the slide-out menu that OpenSlideMenu opens, an AllViewModel as the
        /// binding context that OnAppearing and IncreaseProgress cast back to, and the language
        /// layout. DetectLanguage runs here, before any OnAppearing, so ArabicStack.IsVisible is
        /// settled when the other methods read it. An exception anywhere, including in
        /// InitializeComponent, is swallowed and leaves the page partly built.
        /// </summary>
        public DailyReport()
        {
            try
            {
                InitializeComponent();
                this.SlideMenu = new SlideMenu();
                this.BindingContext = new AllViewModel();
                DetectLanguage();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Runs each time the page appears, in three stages under one outer catch: rebuild the
        /// reminder schedule, then load the goal and today's total and show the next reminder, then
        /// list today's drink times. Being async void, it lets the page show before the awaited
        /// server call finishes, and no error reaches the caller.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                try
                {
                    // A stored water setting is needed to build a schedule; without one, only the
                    // "no times" placeholders are shown.
                    WaterSettingModel WaterSetting = SqliteService.GetOneObject<WaterSettingModel>();
                    if (WaterSetting != null)
                    {
                        //get all times object
                        if (ArabicStack.IsVisible)
                        {
                            // The time panel is shown before any time is known. Its labels are
                            // filled in the second stage, which swaps the panel back for the
                            // placeholder when no later time is found.
                            noTimesToShowArabic.IsVisible = false;
                            timeToShowArabic.IsVisible = true;
                        }
                        else
                        {
                            noTimesToShowEnglish.IsVisible = false;
                            timeToShowEnglish.IsVisible = true;
                        }
                        // The whole stored schedule, with every day kept so far; it is walked to
                        // decide whether today's schedule must be generated, and then written back
                        // below.
                        var allList = SqliteService.GetList<WaterListDurations>();
                        var NewList = new List<WaterListDurations>();
                        if (allList != null)
                        {
                            // Today's schedule counts as stored when a row is dated today at or
                            // after the wake-up time (last night's times past midnight fall earlier).
                            bool todayStored = allList.Any(x => x.SleepingTime.Date == DateTime.Today && x.SleepingTime.TimeOfDay >= WaterSetting.WakeUpTime.TimeOfDay);
                            // Only rows dated on another day trigger generation; rows dated today
                            // leave NewList as it is. Each trigger rebuilds the same list from
                            // today's date and the settings, so one or many triggering rows give
                            // the same result. An empty list triggers nothing, so no schedule is
                            // added for it.
                            foreach (var item in allList)
                            {
                                // A row from another year always triggers generation.
                                if (item.SleepingTime.Year != DateTime.Now.Year)
                                {
                                    NewList = new List<WaterListDurations>();
                                    WaterListDurations FirstTime = new WaterListDurations();
                                    // The wake-up and sleeping times keep only their hour, minute
                                    // and second and are moved onto today's date. A sleeping time
                                    // earlier in the day than the wake-up time is a bedtime after
                                    // midnight, so it moves onto tomorrow.
                                    FirstTime.SleepingTime = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,WaterSetting.WakeUpTime.Hour, WaterSetting.WakeUpTime.Minute, WaterSetting.WakeUpTime.Second);
                                    // "hh:mm tt" is a 12-hour clock with an AM/PM designator, the
                                    // text later shown as the next time; for example, 14:30 is
                                    // written 02:30 PM.
                                    FirstTime.StringSleepingTime = FirstTime.SleepingTime.ToString("hh:mm tt");
                                    FirstTime.ArabicText = "المرة القادمة";
                                    FirstTime.EnglishText = "Next Time";
                                    NewList.Add(FirstTime);
                                    var EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.SleepingTime.Hour, WaterSetting.SleepingTime.Minute, WaterSetting.SleepingTime.Second);
                                    // Example: wake 22:00 and sleep 01:00 give an end of 01:00
                                    // tomorrow, so the reminders run across midnight and the later
                                    // ones carry tomorrow's date.
                                    if (EndTime < FirstTime.SleepingTime) EndTime = EndTime.AddDays(1);
                                    var newTime = FirstTime.SleepingTime;
                                    // Each pass adds one reminder Duration minutes after the
                                    // previous one, starting from the wake-up time. The check uses
                                    // the next time to add, so only the first step can pass the
                                    // sleeping time. Example: wake 08:00, sleep 10:00, Duration 60
                                    // gives 08:00, 09:00, 10:00. A Duration of zero or less never
                                    // moves newTime forward.
                                    while (newTime <= EndTime)
                                    {
                                        var time = new WaterListDurations();
                                        time.SleepingTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                        time.StringSleepingTime = time.SleepingTime.ToString("hh:mm tt");
                                        time.ArabicText = "المرة القادمة";
                                        time.EnglishText = "Next Time";
                                        NewList.Add(time);
                                        FirstTime = time;
                                        newTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                    }
                                }
                                else
                                {
                                    // A row in the same year but another month also always
                                    // triggers, with the same generated block as for another year.
                                    if (item.SleepingTime.Month != DateTime.Now.Month)
                                    {
                                        NewList = new List<WaterListDurations>();
                                        WaterListDurations FirstTime = new WaterListDurations();
                                        FirstTime.SleepingTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.WakeUpTime.Hour, WaterSetting.WakeUpTime.Minute, WaterSetting.WakeUpTime.Second);
                                        FirstTime.StringSleepingTime = FirstTime.SleepingTime.ToString("hh:mm tt");
                                        FirstTime.ArabicText = "المرة القادمة";
                                        FirstTime.EnglishText = "Next Time";
                                        NewList.Add(FirstTime);
                                        var EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.SleepingTime.Hour, WaterSetting.SleepingTime.Minute, WaterSetting.SleepingTime.Second);
                                        if (EndTime < FirstTime.SleepingTime) EndTime = EndTime.AddDays(1);
                                        var newTime = FirstTime.SleepingTime;
                                        while (newTime <= EndTime)
                                        {
                                            var time = new WaterListDurations();
                                            time.SleepingTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                            time.StringSleepingTime = time.SleepingTime.ToString("hh:mm tt");
                                            time.ArabicText = "المرة القادمة";
                                            time.EnglishText = "Next Time";
                                            NewList.Add(time);
                                            FirstTime = time;
                                            newTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                        }
                                    }
                                    else
                                    {
                                        // A schedule is generated here when the stored day is
                                        // later than today within the same month and year, or
                                        // earlier while today's schedule (from today's wake-up
                                        // time on; a schedule past midnight leaves earlier times
                                        // on today) is not stored yet, as on the setting page. The
                                        // else-if below is never reached.
                                        if (item.SleepingTime.Day != DateTime.Now.Day)
                                        {
                                            // Example: today is the 10th with wake-up at 07:00. A
                                            // row on the 12th triggers; a row on the 9th triggers
                                            // unless some row is dated the 10th at 07:00 or later.
                                            if (item.SleepingTime.Day > DateTime.Now.Day || !todayStored)
                                            {
                                                NewList = new List<WaterListDurations>();
                                                WaterListDurations FirstTime = new WaterListDurations();
                                                FirstTime.SleepingTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.WakeUpTime.Hour, WaterSetting.WakeUpTime.Minute, WaterSetting.WakeUpTime.Second);
                                                FirstTime.StringSleepingTime = FirstTime.SleepingTime.ToString("hh:mm tt");
                                                FirstTime.ArabicText = "المرة القادمة";
                                                FirstTime.EnglishText = "Next Time";
                                                NewList.Add(FirstTime);
                                                var EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.SleepingTime.Hour, WaterSetting.SleepingTime.Minute, WaterSetting.SleepingTime.Second);
                                                if (EndTime < FirstTime.SleepingTime) EndTime = EndTime.AddDays(1);
                                                var newTime = FirstTime.SleepingTime;
                                                while (newTime <= EndTime)
                                                {
                                                    var time = new WaterListDurations();
                                                    time.SleepingTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                                    time.StringSleepingTime = time.SleepingTime.ToString("hh:mm tt");
                                                    time.ArabicText = "المرة القادمة";
                                                    time.EnglishText = "Next Time";
                                                    NewList.Add(time);
                                                    FirstTime = time;
                                                    newTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                                }
                                            }
                                        }
                                        else if (item.SleepingTime.Day < DateTime.Now.Day)
                                        {
                                            if (item.SleepingTime.Month != DateTime.Now.Month)
                                            {
                                                NewList = new List<WaterListDurations>();
                                                WaterListDurations FirstTime = new WaterListDurations();
                                                FirstTime.SleepingTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.WakeUpTime.Hour, WaterSetting.WakeUpTime.Minute, WaterSetting.WakeUpTime.Second);
                                                FirstTime.StringSleepingTime = FirstTime.SleepingTime.ToString("hh:mm tt");
                                                FirstTime.ArabicText = "المرة القادمة";
                                                FirstTime.EnglishText = "Next Time";
                                                NewList.Add(FirstTime);
                                                var EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.SleepingTime.Hour, WaterSetting.SleepingTime.Minute, WaterSetting.SleepingTime.Second);
                                                if (EndTime < FirstTime.SleepingTime) EndTime = EndTime.AddDays(1);
                                                var newTime = FirstTime.SleepingTime;
                                                while (newTime <= EndTime)
                                                {
                                                    var time = new WaterListDurations();
                                                    time.SleepingTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                                    time.StringSleepingTime = time.SleepingTime.ToString("hh:mm tt");
                                                    time.ArabicText = "المرة القادمة";
                                                    time.EnglishText = "Next Time";
                                                    NewList.Add(time);
                                                    FirstTime = time;
                                                    newTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // AddedList starts as a copy of every stored row, so the rewrite keeps
                            // earlier days and only appends today's schedule.
                            var AddedList = new List<WaterListDurations>();
                            foreach (var item in allList)
                            {
                                AddedList.Add(item);
                            }
                            // Today's schedule is added only when it is not stored yet, whatever
                            // earlier days, months or years are kept beside it.
                            if (NewList != null && !todayStored)
                            {
                                foreach (var item in NewList)
                                {
                                    AddedList.Add(item);
                                }
                            }
                            // Because AddedList already holds every stored row, the table is
                            // dropped first and the full list written back, rather than appending
                            // NewList alone.
                            SqliteService.DropTable<WaterListDurations>();
                            SqliteService.InsertList(ref AddedList);
                        }
                        else
                        {
                            // When no list is returned at all, today's schedule is generated
                            // unconditionally and inserted without dropping the table.
                            NewList = new List<WaterListDurations>();
                            WaterListDurations FirstTime = new WaterListDurations();
                            FirstTime.SleepingTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.WakeUpTime.Hour, WaterSetting.WakeUpTime.Minute, WaterSetting.WakeUpTime.Second);
                            FirstTime.StringSleepingTime = FirstTime.SleepingTime.ToString("hh:mm tt");
                            FirstTime.ArabicText = "المرة القادمة";
                            FirstTime.EnglishText = "Next Time";
                            NewList.Add(FirstTime);
                            var EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, WaterSetting.SleepingTime.Hour, WaterSetting.SleepingTime.Minute, WaterSetting.SleepingTime.Second);
                            if (EndTime < FirstTime.SleepingTime) EndTime = EndTime.AddDays(1);
                            var newTime = FirstTime.SleepingTime;
                            while (newTime <= EndTime)
                            {
                                var time = new WaterListDurations();
                                time.SleepingTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                                time.StringSleepingTime = time.SleepingTime.ToString("hh:mm tt");
                                time.ArabicText = "المرة القادمة";
                                time.EnglishText = "Next Time";
                                NewList.Add(time);
                                FirstTime = time;
                                newTime = FirstTime.SleepingTime.AddMinutes(WaterSetting.Duration);
                            }
                            SqliteService.InsertList<WaterListDurations>(ref NewList);
                        }
                    }
                    else
                    {
                        // Without a water setting there is no schedule, so the placeholder
                        // replaces the time panel.
                        if (ArabicStack.IsVisible)
                        {
                            noTimesToShowArabic.IsVisible = true;
                            timeToShowArabic.IsVisible = false;
                        }
                        else
                        {
                            noTimesToShowEnglish.IsVisible = true;
                            timeToShowEnglish.IsVisible = false;
                        }
                    }
                }
                catch (Exception)
                {
                }
                //get all daily data
                try
                {
                    // Second stage: the goal and today's total need a stored account; without one
                    // the app leaves for the login page.
                    RegisteredUser = SqliteService.GetOneObject<RegisterModel>();
                    if (RegisteredUser != null)
                    {
                        // A stored weight is parsed with double.Parse in the current culture,
                        // multiplied by 30 and truncated to give the goal in millilitres; for
                        // example, weight "72.5" gives 2175. A weight that does not parse throws
                        // into the outer catch, which also skips the drink-times list.
                        if (!string.IsNullOrEmpty(RegisteredUser.Weight))
                        {
                            //get Goal
                            GoalQuantity = (int)((double.Parse(RegisteredUser.Weight) * 30));
                            var viewModel = (AllViewModel)BindingContext;
                            // Today's total is requested by today's day, month and year and the
                            // app's user id; result.data is taken as the millilitres already
                            // drunk.
                            var result = await viewModel.GetDailyWaterDrink(new GetDailyWaterDrink() { Day = DateTime.Now.Day, year = DateTime.Now.Year, Month = DateTime.Now.Month, UserId = App.UserId });
                            if (result != null)
                            {
                                totalDailyWaterDrinked = result.data;
                                // A zero total skips the animation, so the slider keeps its
                                // current value.
                                if (totalDailyWaterDrinked > 0)
                                {
                                    try
                                    {
                                        // getSweepAngle turns the total and goal into the arc
                                        // angle the slider will hold; a failure here is swallowed
                                        // so the schedule part still runs.
                                        await animateProgress(progressUtils.getSweepAngle(GoalQuantity, totalDailyWaterDrinked));
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                            // The schedule is read back after the first stage's rewrite, so it
                            // includes any rows generated for today.
                            AllDurationList = SqliteService.GetList<WaterListDurations>();
                            if (AllDurationList != null && AllDurationList.Count > 0)
                            {
                                //check if the next time to drink water or not
                                DailyDurationList = AllDurationList.Where(x =>
                                                                x.SleepingTime.Day == DateTime.Now.Day &&
                                                                x.SleepingTime.Month == DateTime.Now.Month &&
                                                                x.SleepingTime.Year == DateTime.Now.Year
                                                                ).ToList();
                                // When no row is dated today, nothing changes here: the time panel
                                // made visible in the first stage stays, with its labels as they
                                // were.
                                if (DailyDurationList.Count > 0 && DailyDurationList != null)
                                {
                                    // FirstOrDefault takes the first match in the order the list
                                    // comes back, not the earliest by time; a generated schedule
                                    // is built in rising order. Example: rows 08:00, 09:30 and
                                    // 11:00 at 09:45 give 11:00.
                                    TimeToShowIt= DailyDurationList.FirstOrDefault(x=>x.SleepingTime>DateTime.Now);
                                    if (TimeToShowIt != null)
                                    {
                                        if (ArabicStack.IsVisible)
                                        {
                                            timeToShowArabic.IsVisible = true;
                                            ArabicTime.Text = TimeToShowIt.StringSleepingTime;
                                            ArabicText.Text = TimeToShowIt.ArabicText;
                                        }
                                        else
                                        {
                                            timeToShowEnglish.IsVisible = true;
                                            time.Text = TimeToShowIt.StringSleepingTime;
                                            text.Text = TimeToShowIt.EnglishText;
                                        }
                                    }
                                    else
                                    {
                                        // Every reminder today has already passed, so the
                                        // placeholder shows instead.
                                        if (ArabicStack.IsVisible)
                                        {
                                            noTimesToShowArabic.IsVisible = true;
                                            timeToShowArabic.IsVisible = false;
                                        }
                                        else
                                        {
                                            noTimesToShowEnglish.IsVisible = true;
                                            timeToShowEnglish.IsVisible = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No schedule is stored at all, so the placeholder shows.
                                if (ArabicStack.IsVisible)
                                {
                                    noTimesToShowArabic.IsVisible = true;
                                    timeToShowArabic.IsVisible = false;
                                }
                                else
                                {
                                    noTimesToShowEnglish.IsVisible = true;
                                    timeToShowEnglish.IsVisible = false;
                                }
                            }
                        }
                        else
                        {
                            // Weight missing: the main page is replaced by the login page and a
                            // toast in the stored language shows for 4 seconds; in the no-account
                            // case below it shows for 2.
                            Application.Current.MainPage = new User.LoginPage();
                            //show Notification
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(4));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(4));
                            }
                        }
                    }
                    else
                    {
                        // No account stored: the toast comes before the switch to the login page.
                        // The third stage still runs after either switch, on this page that is no
                        // longer the main page.
                        if (AppLanguage.language.Equals("ar"))
                        {
                            UserDialogs.Instance.Toast("يجب إنشاء حساب", TimeSpan.FromSeconds(2));
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Must Create Account", TimeSpan.FromSeconds(2));
                        }
                        Application.Current.MainPage = new User.LoginPage();

                    }
                    //get drink times of water 
                    try
                    {
                        // Third stage: the list of today's drink times, read from SQLite and
                        // independent of the server.
                        OldDailyTimesWaterDrink = SqliteService.GetList<AllDailyTimesDrink>();

                        if (OldDailyTimesWaterDrink != null && OldDailyTimesWaterDrink.Count > 0)
                        {
                            // Only entries matching today's day, month and year are shown; the
                            // frame and list are hidden together whenever none exist or reading
                            // fails.
                            OldDailyTimesWaterDrink = OldDailyTimesWaterDrink.Where(x => x.Date.Day == DateTime.Now.Day && x.Date.Month == DateTime.Now.Month && x.Date.Year == DateTime.Now.Year).ToList();
                            if (OldDailyTimesWaterDrink != null && OldDailyTimesWaterDrink.Count > 0)
                            {
                                DailyTimesFrame.IsVisible = true;
                                DayTimesDrinkWaterList.IsVisible = true;
                                DayTimesDrinkWaterList.ItemsSource = OldDailyTimesWaterDrink;
                            }
                            else
                            {
                                DayTimesDrinkWaterList.IsVisible = false;
                                DailyTimesFrame.IsVisible = false;
                            }
                        }
                        else
                        {
                            DayTimesDrinkWaterList.IsVisible = false;
                            DailyTimesFrame.IsVisible = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        DailyTimesFrame.IsVisible = false;
                        DayTimesDrinkWaterList.IsVisible = false;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles one drink of a fixed 200 ml. The new running total, not the increment, goes to
        /// the server through SaveDailyWaterQuantity; then the gauge animates to the new angle, the
        /// drink time is stored locally and a confirmation popup opens. Example: a total of 1800
        /// becomes 2000, and 2000 is sent. The total is raised before the save, so if the save
        /// throws, the in-memory total keeps the extra 200 while the later steps are skipped, and
        /// any later paint shows the raised number.
        /// </summary>
        private async void IncreaseProgress(object sender, EventArgs e)
        {
            try
            {
                totalDailyWaterDrinked += 200;
                var viewModel = (AllViewModel)BindingContext;
                var waterquantity=new WaterListDurations()
                {
                    TotalWaterQuantityDrink=totalDailyWaterDrinked,
                    DrinkDate=DateTime.Now,
                    UserId=App.UserId
                };
                await viewModel.SaveDailyWaterQuantity(waterquantity);
                // The animation restarts from 1 each time, so the arc regrows from its start up to
                // the new angle.
                await animateProgress(progressUtils.getSweepAngle(GoalQuantity, totalDailyWaterDrinked));
                //Save It Locally
                List<AllDailyTimesDrink> OldDailyTimesWaterDrink = SqliteService.GetList<AllDailyTimesDrink>();
                // The newest drink is placed first and the previously stored entries follow, so
                // the list shows the most recent drink at the top. The table is then dropped and
                // rewritten with the combined collection, which keeps entries from every day,
                // including earlier ones; the list shows today's only, as on appearing.
                AllTimesWaterDrink = new ObservableCollection<AllDailyTimesDrink>();
                //first add the new 
                AllTimesWaterDrink.Add(new AllDailyTimesDrink()
                {
                    Date = DateTime.Now,
                    StringDate = DateTime.Now.ToString("HH:mm:ss tt"),

                }) ;

                // The frame and list are shown before the source is set, since this drink adds at
                // least one entry for today. The entry's text uses a 24-hour clock followed by
                // AM/PM, such as 14:05:09 PM.
                DailyTimesFrame.IsVisible = true;
                DayTimesDrinkWaterList.IsVisible = true;
                if (OldDailyTimesWaterDrink != null && OldDailyTimesWaterDrink.Count > 0)
                {
                    foreach (var item in OldDailyTimesWaterDrink)
                    {
                        AllTimesWaterDrink.Add(item);
                    }
                    // Only today's entries are bound, while the rewrite below keeps every day's.
                    DayTimesDrinkWaterList.ItemsSource = AllTimesWaterDrink.Where(x => x.Date.Date == DateTime.Today).ToList();
                    SqliteService.DropTable<AllDailyTimesDrink>();
                    SqliteService.InsertObservable(ref AllTimesWaterDrink);
                }
                else
                {
                    // With nothing stored before, the collection holds only the new entry, so it
                    // is bound directly.
                    DayTimesDrinkWaterList.ItemsSource = AllTimesWaterDrink;
                    SqliteService.DropTable<AllDailyTimesDrink>();
                    SqliteService.InsertObservable(ref AllTimesWaterDrink);
                }
                //show done Message
                await PopupNavigation.Instance.PushAsync(new PopUpPages.DrinkWaterDone(), true);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Opens the slide menu assigned in the constructor through SlideOverKit's ShowMenu.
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
        /// Chooses the layout from the stored app setting: "ar" shows the Arabic stack, and any
        /// other value shows the English stack and sets the English title. The later methods check
        /// ArabicStack.IsVisible to pick their controls, so this must run before them. A null
        /// language string throws inside the try, leaving both stacks unchanged and AppLanguage
        /// holding the stored setting.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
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
                        this.Title = "Daily Report";
                    }
                }
                else
                {
                    // When no language setting is stored, the Arabic layout is the default, and
                    // the page reads it as Arabic.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception)
            { }
        }


        /// <summary>
        /// Closes any open popups, then pops this modal page. Neither task is awaited, so the pop
        /// starts without waiting for the popups to close, and the catches see only exceptions
        /// thrown before a task is returned.
        /// </summary>
        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    try
                    {
                        PopupNavigation.Instance.PopAllAsync();
                    }
                    catch (Exception)
                    { }
                    this.Navigation.PopModalAsync();
                }
                else
                {
                    this.Navigation.PopModalAsync();
                }
            }
            catch (Exception)
            { }

        }
        /// <summary>
        /// Stores the paint arguments in the field that drawGaugeAsync reads, then redraws with the
        /// current total and goal. drawGaugeAsync contains no await, so it finishes within this
        /// paint event.
        /// </summary>
        private async void OnCanvasViewPaintSurfaceAsync(object sender, SKPaintSurfaceEventArgs args1)
        {
            args = args1;
            await drawGaugeAsync(totalDailyWaterDrinked, GoalQuantity);
        }

        /// <summary>
        /// Any slider change, including each step of animateProgress, invalidates the visible
        /// language's canvas. That raises a paint, which reads the new slider value as the arc
        /// sweep; a missing canvas is skipped.
        /// </summary>
        private void sliderValueChanged(object sender, ValueChangedEventArgs args)
        {
            if (ArabicStack.IsVisible)
            {
                arabicCanvas?.InvalidateSurface();
            }
            else
            {
                englishCanvas?.InvalidateSurface();
            }
        }

        /// <summary>
        /// Grows the arc by moving the slider from 0 towards progress in steps of 5, with a 3 ms
        /// delay between, and then sets the exact value. Example: progress 12 sets 1, 0, 5, 10 and
        /// then 12. A progress of 0 or less sets 1 and then progress, with no steps. Each value
        /// change passes through sliderValueChanged to a repaint.
        /// </summary>
        private async Task animateProgress(int progress)
        {
            int count = 0;
            if (ArabicStack.IsVisible)
            {
                ArabicSweepAngleSlider.Value = 1;
                while (count < progress)
                {
                    ArabicSweepAngleSlider.Value = count;
                    await Task.Delay(3);
                    count = count + 5;
                }
                // The final set lands exactly on progress even when it is not a multiple of 5.
                ArabicSweepAngleSlider.Value = progress;

            }
            else
            {
                EnglishSweepAngleSlider.Value = 1;
                while (count < progress)
                {
                    EnglishSweepAngleSlider.Value = count;
                    await Task.Delay(3);
                    count = count + 5;
                }
                EnglishSweepAngleSlider.Value = progress;
            }
        }

        /// <summary>
        /// Draws the gauge onto the surface held in args: a full background track, a progress arc
        /// whose sweep is the visible slider's value, and centred text for the total, the unit and
        /// the goal. WaterQuantityDrinked and GoalQuantity supply only the text; the arc length
        /// comes from the slider, so the text and arc agree only once animateProgress has set the
        /// angle.
        /// </summary>
        public async Task drawGaugeAsync(int WaterQuantityDrinked, int GoalQuantity)
        {
            if (ArabicStack.IsVisible)
            {
                // Sizes are design units passed through progressUtils after setDevice, so they
                // scale with the surface; both language branches use the same values.
                int width = 150, strokeSize = 500, Head = 25, TextInArc = 220, _textSize1 = 70, _textSize2 = 80, _textSize3 = 100, _textSize4 = 200, _textSize5 = 300;
                float startAngle = -220, sweepAngle = 260, sweepProgress = 0;
                // Any failure, such as having no paint arguments yet, is swallowed and leaves the
                // canvas with whatever was drawn so far.
                try
                {
                    SKImageInfo info = args.Info;
                    SKSurface surface = args.Surface;
                    SKCanvas canvas = surface.Canvas;
                    // setDevice records the surface size and comes before every factored size
                    // below.
                    progressUtils.setDevice(info.Height, info.Width);
                    canvas.Clear();
                    var x_size = progressUtils.getFactoredHeight(width);
                    int halfWidth = info.Width / 2;
                    var height = progressUtils.getFactoredHeight(strokeSize);
                    // The arc's bounding square has a side of twice the factored 500, is centred
                    // horizontally and is pushed down by the factored 150. Left and right are
                    // halfWidth minus and plus that radius; top is the offset, and bottom is twice
                    // the radius plus the offset.
                    int left = (int)(halfWidth - height);
                    int top = (int)(height - height + x_size);
                    int right = (int)(halfWidth + height);
                    int botton = (int)(height + height + x_size);
                    SKPaint grayPaint = new SKPaint
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = Color.FromHex("#e0dfdf").ToSKColor(),
                        StrokeWidth = progressUtils.getFactoredWidth(Head),
                        StrokeCap = SKStrokeCap.Round
                    };
                    SKPaint greenPaint = new SKPaint
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = Color.FromHex("#05c782").ToSKColor(),
                        StrokeWidth = progressUtils.getFactoredWidth(Head),
                        StrokeCap = SKStrokeCap.Round
                    };
                    // max progress full arc
                    var skRect = new SKRect(left, top, right, botton);
                    var grayPath = new SKPath();
                    // Skia measures angles clockwise from three o'clock. A start of -220, the same
                    // as 140, is lower left, and a sweep of 260 ends at 40, lower right, leaving a
                    // 100-degree gap at the bottom.
                    grayPath.AddArc(skRect, startAngle, sweepAngle);
                    canvas.DrawPath(grayPath, grayPaint);
                    var greenPath = new SKPath();
                    // The progress arc takes its sweep straight from the slider, so it shares the
                    // track's start angle and fills clockwise over it.
                    sweepProgress = (float)ArabicSweepAngleSlider.Value;
                    greenPath.AddArc(skRect, startAngle, sweepProgress);
                    canvas.DrawPath(greenPath, greenPaint);
                    using (var textPaint = new SKPaint())
                    {
                        textPaint.Style = SKPaintStyle.Fill;
                        textPaint.IsAntialias = true;
                        textPaint.Color = SKColor.Parse("#676a69");
                        textPaint.TextAlign = SKTextAlign.Center;
                        textPaint.TextSize = progressUtils.getFactoredHeight(TextInArc);
                        textPaint.Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
                        // Text is centred on the half width, with baselines below the radius by
                        // the factored 100, 200 and 300 for the number, the unit and the goal.
                        canvas.DrawText($"{WaterQuantityDrinked}", halfWidth, (height + progressUtils.getFactoredHeight(_textSize3)), textPaint);
                    }
                    using (var textPaint1 = new SKPaint())
                    {
                        textPaint1.Style = SKPaintStyle.Fill;
                        textPaint1.IsAntialias = true;
                        textPaint1.Color = SKColor.Parse("#676a69");
                        textPaint1.TextAlign = SKTextAlign.Center;
                        textPaint1.TextSize = progressUtils.getFactoredHeight(_textSize1);
                        canvas.DrawText($"ml", halfWidth, (height + progressUtils.getFactoredHeight(_textSize4)), textPaint1);
                    }
                    using (var textPaint2 = new SKPaint())
                    {
                        textPaint2.Style = SKPaintStyle.Fill;
                        textPaint2.IsAntialias = true;
                        textPaint2.Color = SKColor.Parse("#e2797a");
                        textPaint2.TextAlign = SKTextAlign.Center;
                        textPaint2.TextSize = progressUtils.getFactoredHeight(_textSize2);
                        // The goal line is the same English text in both language branches.
                        canvas.DrawText($"Goal "+GoalQuantity.ToString() +" ml", halfWidth, (height + progressUtils.getFactoredHeight(_textSize5)), textPaint2);
                    }
                }
                catch (Exception)
                { }
            }
            else
            {
                // Same geometry and text as the Arabic branch; only the slider read for the
                // progress sweep differs.
                int width = 150, strokeSize = 500, Head = 25, TextInArc = 220, _textSize1 = 70, _textSize2 = 80, _textSize3 = 100, _textSize4 = 200, _textSize5 = 300;
                float startAngle = -220, sweepAngle = 260, sweepProgress = 0;
                try
                {
                    SKImageInfo info = args.Info;
                    SKSurface surface = args.Surface;
                    SKCanvas canvas = surface.Canvas;
                    progressUtils.setDevice(info.Height, info.Width);
                    canvas.Clear();
                    var x_size = progressUtils.getFactoredHeight(width);
                    int halfWidth = info.Width / 2;
                    var height = progressUtils.getFactoredHeight(strokeSize);
                    int left = (int)(halfWidth - height);
                    int top = (int)(height - height + x_size);
                    int right = (int)(halfWidth + height);
                    int botton = (int)(height + height + x_size);

                    SKPaint grayPaint = new SKPaint
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = Color.FromHex("#e0dfdf").ToSKColor(),
                        StrokeWidth = progressUtils.getFactoredWidth(Head),
                        StrokeCap = SKStrokeCap.Round
                    };
                    SKPaint greenPaint = new SKPaint
                    {
                        Style = SKPaintStyle.Stroke,
                        Color = Color.FromHex("#05c782").ToSKColor(),
                        StrokeWidth = progressUtils.getFactoredWidth(Head),
                        StrokeCap = SKStrokeCap.Round
                    };
                    // max progress full arc
                    var skRect = new SKRect(left, top, right, botton);
                    var grayPath = new SKPath();
                    grayPath.AddArc(skRect, startAngle, sweepAngle);
                    canvas.DrawPath(grayPath, grayPaint);
                    var greenPath = new SKPath();
                    // The English slider supplies the sweep here, matching the slider
                    // animateProgress moves when the Arabic stack is hidden.
                    sweepProgress = (float)EnglishSweepAngleSlider.Value;
                    greenPath.AddArc(skRect, startAngle, sweepProgress);
                    canvas.DrawPath(greenPath, greenPaint);
                    using (var textPaint = new SKPaint())
                    {
                        textPaint.Style = SKPaintStyle.Fill;
                        textPaint.IsAntialias = true;
                        textPaint.Color = SKColor.Parse("#676a69");
                        textPaint.TextAlign = SKTextAlign.Center;
                        textPaint.TextSize = progressUtils.getFactoredHeight(TextInArc);
                        textPaint.Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
                        canvas.DrawText($"{WaterQuantityDrinked}", halfWidth, (height + progressUtils.getFactoredHeight(_textSize3)), textPaint);
                    }
                    using (var textPaint1 = new SKPaint())
                    {
                        textPaint1.Style = SKPaintStyle.Fill;
                        textPaint1.IsAntialias = true;
                        textPaint1.Color = SKColor.Parse("#676a69");
                        textPaint1.TextAlign = SKTextAlign.Center;
                        textPaint1.TextSize = progressUtils.getFactoredHeight(_textSize1);
                        canvas.DrawText($"ml", halfWidth, (height + progressUtils.getFactoredHeight(_textSize4)), textPaint1);
                    }
                    using (var textPaint2 = new SKPaint())
                    {
                        textPaint2.Style = SKPaintStyle.Fill;
                        textPaint2.IsAntialias = true;
                        textPaint2.Color = SKColor.Parse("#e2797a");
                        textPaint2.TextAlign = SKTextAlign.Center;
                        textPaint2.TextSize = progressUtils.getFactoredHeight(_textSize2);
                        canvas.DrawText($"Goal " + GoalQuantity.ToString()+" ml", halfWidth, (height + progressUtils.getFactoredHeight(_textSize5)), textPaint2);
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Handles the hardware back button like GoBack: it closes popups, pops this modal page and
        /// returns true so the platform does not also act on the press. It returns false only when
        /// something throws, handing the press back to the platform. The base call's result is
        /// ignored.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                base.OnBackButtonPressed();
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    try
                    {
                        PopupNavigation.Instance.PopAllAsync();
                    }
                    catch (Exception)
                    { this.Navigation.PopModalAsync(); }
                    this.Navigation.PopModalAsync();
                }
                else
                {
                    this.Navigation.PopModalAsync();
                }
                return true;
            }
            catch (Exception)
            { return false; }
        }
    }
}
