/*
 * End-to-end tests of the water screens. Most tests register a new account on the back-end, store
 * it on the phone as a logged-in user, and open the water buttons from Home. They then check
 * settings, reminder schedules, the daily gauge and the monthly chart against both SQLite rows and
 * the server's answers. Helpers call ApiService directly on the "Settings" controller to seed or
 * read server data, blocking on Result. Reminders are WaterListDurations rows: SleepingTime holds
 * the reminder instant and StringSleepingTime its "hh:mm tt" text. Tests that take the server away
 * point LIFESTYLE_API_URL at an unused port and restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views;
using LifeStyle.Views.User;
using LifeStyle.Views.WaterPages;
using LifeStyle.Views.WaterPages.PopUpPages;
using Microcharts.Forms;
using Phone;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;
using SettingPage = LifeStyle.Views.WaterPages.SettingPage;

namespace LifeStyle.Tests
{
    public class WaterTests
    {
        /// <summary>
        /// Sends the body to Settings/&lt;action&gt; and blocks on the task's Result. TRes is the
        /// response type and TBody the request type.
        /// </summary>
        static TRes Post<TRes, TBody>(TBody body, string action) =>
            ApiService.GetOneWithOutLoading<TRes, TBody>(body, "Settings", action).Result;

        /// <summary>
        /// Tests use a null result here to mean the server holds no setting for that user.
        /// </summary>
        static WaterSettingModel ServerSetting(string userId) =>
            ApiService.GetDataWithoutLoading<WaterSettingModel>("Settings", "GetSetting?userId=" + userId).Result;

        /// <summary>
        /// Asks for the total recorded on today's date by the local clock and returns its data
        /// field. For example, a 700 ml record plus one glass is expected to give 900.
        /// </summary>
        static int ServerTotal(string userId) => Post<GetDailyWaterDrinkVM, GetDailyWaterDrink>(new GetDailyWaterDrink
        { UserId = userId, Day = DateTime.Now.Day, Month = DateTime.Now.Month, year = DateTime.Now.Year }, "GetDailyWaterRecord").data;

        /// <summary>
        /// Records the day's total drunk, in ml, for the given date.
        /// </summary>
        static void AddRecord(string userId, DateTime day, int ml) =>
            Post<WaterSettingModelVM, WaterListDurations>(new WaterListDurations { UserId = userId, DrinkDate = day, TotalWaterQuantityDrink = ml }, "AddRecord");

        /// <summary>
        /// An account on the server, stored on the phone as after a login (70 kg), then the water
        /// buttons from Home; seed runs first with the user's id.
        /// </summary>
        static string OpenWaterButtons(string weight = "70", Action<string> seed = null)
        {
            // id is assigned inside the launch callback and returned once Home is reached.
            string id = null;
            AppScreen.Start("en", _ =>
            {
                // A new Guid-based email gives each run a new account; the response's Message
                // carries the new user's id.
                var account = ApiService.GetOneWithOutLoading<ResponseRegisterUser, RegisterModel>(new RegisterModel
                { Email = Guid.NewGuid().ToString("N") + "@water.test", Password = "secret1" }, "Account", "Register").Result;
                // Weight is stored as text. The default 70 gives the 2100 ml goal (70 × 30) used
                // by the gauge tests.
                var user = new RegisterModel { Id = id = account.Message, Weight = weight, Gender = "Male", MaritalStatus = "Omar" };
                SqliteService.Insert(ref user);
                // The seed runs after the user row exists and within the launch callback.
                seed?.Invoke(id);
            });
            AppScreen.WaitFor<HomePage>();
            AppScreen.Tap("remWater");
            AppScreen.WaitFor<MainWaterButtonsPage>();
            return id;
        }

        /// <summary>
        /// Both helpers pass on a null from GetList instead of throwing, which lets the waits keep
        /// polling.
        /// </summary>
        static List<string> Reminders() => SqliteService.GetList<WaterListDurations>()?.Select(d => d.StringSleepingTime).ToList();

        static List<DateTime> StoredReminders() => SqliteService.GetList<WaterListDurations>()?.Select(d => d.SleepingTime).ToList();

        /// <summary>
        /// A day's reminders every 60 minutes from the wake-up hour to the bedtime hour, the
        /// bedtime falling on the next day when it is earlier on the clock.
        /// </summary>
        static List<DateTime> Schedule(DateTime day, int wake, int bedtime)
        {
            // A bedtime earlier than the wake-up hour falls on the next day: 20 and 1 give an end
            // of day + 25 h, that is 01:00 tomorrow. The loop includes both ends, so 8 to 10 gives
            // 08:00, 09:00 and 10:00, while 20 to 1 gives six times (20:00 through 01:00).
            var end = day.AddHours(bedtime < wake ? bedtime + 24 : bedtime);
            var times = new List<DateTime>();
            for (var t = day.AddHours(wake); t <= end; t = t.AddHours(1))
                times.Add(t);
            return times;
        }

        /// <summary>
        /// Runs the action with the back-end unreachable (a closed port).
        /// </summary>
        static void WithServerDown(Action action)
        {
            string url = Environment.GetEnvironmentVariable("LIFESTYLE_API_URL");
            // AppScreen.FreePort gives a port on which nothing listens, so calls made inside the
            // action fail to connect.
            Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", $"http://127.0.0.1:{AppScreen.FreePort()}/");
            try
            {
                action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", url);
            }
        }

        // 08:00 to 10:00 every 60 minutes: saved on the server and the phone, and today's
        // reminders 08:00, 09:00, 10:00; the page then shows what was saved. A bedtime after
        // midnight, 20:00 to 01:00, gives 20:00 to 23:00 today, then 00:00 and 01:00.
        [Theory]
        [InlineData(8, 10)]
        [InlineData(20, 1)]
        public void SettingsSaveTheDayAndBuildTodaysReminders(int wake, int bedtime)
        {
            string id = OpenWaterButtons();
            AppScreen.Tap("setting");
            AppScreen.WaitFor<SettingPage>();
            // With no setting stored yet, the page first asks for one.
            AppScreen.WaitToast("Detect Settings Please");
            // Times are typed as HH:mm text into the TimePickers.
            AppScreen.Type("EnglishWakeUpPicker", $"{wake:00}:00");
            AppScreen.Type("EnglishSleepingPicker", $"{bedtime:00}:00");
            // English60 selects the 60-minute interval.
            AppScreen.Tap("English60");

            AppScreen.TapText("Save");

            AppScreen.WaitFor<MainWaterButtonsPage>();
            var reminders = Schedule(DateTime.Today, wake, bedtime);
            // Waits for the count first, then compares the instants in order.
            AppScreen.Until(() => StoredReminders()?.Count == reminders.Count, "today's reminders");
            Assert.Equal(reminders, StoredReminders());
            // Checks the same reminders in their "hh:mm tt" text form.
            Assert.Equal(reminders.Select(t => t.ToString("hh:mm tt")), Reminders());
            var server = ServerSetting(id);
            // The server keeps the bedtime on today's date even when it falls after midnight; for
            // 20 to 1 it holds today at 01:00.
            Assert.Equal((60, DateTime.Today.AddHours(wake), DateTime.Today.AddHours(bedtime)), (server.Duration, server.WakeUpTime, server.SleepingTime));
            var local = SqliteService.GetOneObject<WaterSettingModel>();
            Assert.Equal((60, DateTime.Today.AddHours(wake), id), (local.Duration, local.WakeUpTime, local.UserId));

            AppScreen.Tap("setting");
            AppScreen.WaitFor<SettingPage>();
            Assert.Equal(TimeSpan.FromHours(wake), AppScreen.Find<TimePicker>("EnglishWakeUpPicker").Time);
            Assert.Equal(TimeSpan.FromHours(bedtime), AppScreen.Find<TimePicker>("EnglishSleepingPicker").Time);
            // The chosen interval button is shown in this highlight colour when the page reopens.
            Assert.Equal(Color.FromHex("#51c8e9"), AppScreen.Find<Button>("English60").BackgroundColor);
        }

        // The setting comes from the server; a page opened twice keeps the earlier days'
        // reminders and adds today's once: beside last month's, 08:00 to 10:00 gives 08:00, 09:00,
        // 10:00; beside last night's, 20:00 to a bedtime of 01:00 gives 20:00 to 23:00 and then
        // 00:00, 01:00 after midnight (last night's 00:00 and 01:00 fall on today).
        [Theory]
        [InlineData("daily", 8, 10)]
        [InlineData("setting", 8, 10)]
        [InlineData("daily", 20, 1)]
        [InlineData("setting", 20, 1)]
        public void PagesKeepEarlierRemindersAndAddTodaysOnce(string page, int wake, int bedtime)
        {
            // For an after-midnight bedtime, the earlier reminders are yesterday's, whose 00:00
            // and 01:00 fall on today. Otherwise they are a month back, so they cannot overlap
            // today's.
            var earlier = Schedule(bedtime < wake ? DateTime.Today.AddDays(-1) : DateTime.Today.AddMonths(-1), wake, bedtime);
            OpenWaterButtons(seed: user =>
            {
                Post<WaterSettingModelVM, WaterSettingModel>(new WaterSettingModel
                { UserId = user, Duration = 60, WakeUpTime = DateTime.Today.AddHours(wake), SleepingTime = DateTime.Today.AddHours(bedtime) }, "AddSetting");
                var rows = earlier.Select(t => new WaterListDurations { SleepingTime = t, StringSleepingTime = t.ToString("hh:mm tt") }).ToList();
                SqliteService.InsertList(ref rows);
            });
            AppScreen.Until(() => SqliteService.GetOneObject<WaterSettingModel>() != null, "Home to store the setting");
            // The order matters: the final equality expects the earlier rows before today's.
            var expected = earlier.Concat(Schedule(DateTime.Today, wake, bedtime)).ToList();

            // Two visits to the same page; the second must not add today's reminders again.
            for (int visit = 0; visit < 2; visit++)
            {
                AppScreen.Tap(page);
                AppScreen.Until(() => !(AppScreen.Page is MainWaterButtonsPage), "the " + page + " page");
                // >= lets a second copy of today's reminders pass here, so the exact equality at
                // 555 is what catches it.
                AppScreen.Until(() => StoredReminders().Count >= expected.Count, "today's reminders");
                Assert.True(PhoneDevice.BackButton());
                AppScreen.WaitFor<MainWaterButtonsPage>();
            }

            Assert.Equal(expected, StoredReminders());
        }

        // A refused Save, by the page's checks or by the server, keeps the stored setting (07:00 to
        // 09:00 every 60 minutes) and its reminders 07:00, 08:00, 09:00.
        [Theory]
        [InlineData("08:00", "08:00", "WakeUp Time and Sleep Time Must be difrrent")]
        [InlineData("08:00", "00:30", "Detect Sleeping Time Please")]
        [InlineData("00:30", "10:00", "Detect Wake Up Time Please")]
        [InlineData("09:00", "11:00", "Setting Not Saved")]
        public void SettingsRefusedKeepTheStoredOnes(string wake, string sleep, string toast)
        {
            string id = OpenWaterButtons(seed: user =>
            {
                var stored = new WaterSettingModel { Duration = 60, WakeUpTime = DateTime.Today.AddHours(7), SleepingTime = DateTime.Today.AddHours(9), UserId = user };
                SqliteService.Insert(ref stored);
            });
            AppScreen.Tap("setting");
            AppScreen.WaitFor<SettingPage>();
            var kept = new[] { "07:00 AM", "08:00 AM", "09:00 AM" };
            AppScreen.Until(() => Reminders()?.Count == 3, "the stored setting's reminders");
            AppScreen.Type("EnglishWakeUpPicker", wake);
            AppScreen.Type("EnglishSleepingPicker", sleep);

            // Only the last case takes the server away, so the page's own checks pass and the save
            // fails at the request.
            if (toast == "Setting Not Saved")
                WithServerDown(() =>
                {
                    AppScreen.TapText("Save");
                    AppScreen.WaitToast(toast);
                });
            else
            {
                AppScreen.TapText("Save");
                AppScreen.WaitToast(toast);
            }

            Assert.IsType<SettingPage>(AppScreen.Page);
            Assert.Null(ServerSetting(id));
            var local = SqliteService.GetOneObject<WaterSettingModel>();
            // ?. turns a missing row into a failed comparison instead of a NullReferenceException.
            Assert.Equal((60, DateTime.Today.AddHours(7), DateTime.Today.AddHours(9)), (local?.Duration, local?.WakeUpTime, local?.SleepingTime));
            Assert.Equal(kept, Reminders());
        }

        [Fact]
        public void SettingsWithoutAUserSendToLogin()
        {
            AppScreen.Start("en");
            // Browse App enters Home without storing any user.
            AppScreen.TapText("Browse App");
            AppScreen.WaitFor<HomePage>();
            AppScreen.Tap("remWater");
            AppScreen.WaitFor<MainWaterButtonsPage>();
            AppScreen.Tap("setting");
            AppScreen.WaitFor<SettingPage>();
            AppScreen.Type("EnglishWakeUpPicker", "08:00");
            AppScreen.Type("EnglishSleepingPicker", "10:00");

            AppScreen.TapText("Save");

            AppScreen.WaitToast("Must Login");
            Assert.IsType<LoginPage>(AppScreen.Page);
        }

        // With the back-end unreachable (a closed port) and the tiles cached from an earlier run,
        // Home stores no water setting, so the Setting page asks for one.
        [Fact]
        public void SettingsWithTheServerUnreachableAskForThem()
        {
            string url = null;
            int closedPort = AppScreen.FreePort();
            try
            {
                AppScreen.Start("en", _ =>
                {
                    // The earlier URL is saved inside the callback, and the closed port is set
                    // before Home makes its first calls.
                    url = Environment.GetEnvironmentVariable("LIFESTYLE_API_URL");
                    Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", $"http://127.0.0.1:{closedPort}/");
                    // These cached tile names let Home show its tiles without the server.
                    var tiles = new ImagesModelEnglish { water = "water", gym = "gym", cal = "cal", weight = "weight" };
                    SqliteService.Insert(ref tiles);
                });
                AppScreen.TapText("Browse App");
                AppScreen.WaitFor<HomePage>();
                // Home's calls to a closed port fail at once; a stored setting would be there by now.
                System.Threading.Thread.Sleep(1000);
                Assert.Null(SqliteService.GetOneObject<WaterSettingModel>());
                AppScreen.Tap("remWater");
                AppScreen.WaitFor<MainWaterButtonsPage>();

                AppScreen.Tap("setting");

                AppScreen.WaitFor<SettingPage>();
                AppScreen.WaitToast("Detect Settings Please");
            }
            finally
            {
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", url);
            }
        }

        /// <summary>
        /// Opens the daily report and waits for its gauge at this sweep; the second value counts
        /// the green arc's pixels (#05c782) on the canvas as last painted.
        /// </summary>
        static (DailyReport, Func<int>) OpenDailyReportAtTheGauge(int sweep)
        {
            AppScreen.Tap("daily");
            var page = AppScreen.WaitFor<DailyReport>();
            // green is shared with the returned closure and overwritten on every paint, so it
            // reflects the latest paint.
            int green = 0;
            page.FindByName<SKCanvasView>("englishCanvas").PaintSurface += (s, e) =>
            {
                // Counts the pixels whose colour is exactly #05c782 in a snapshot of the painted
                // surface; alpha is ignored.
                using (var image = e.Surface.Snapshot())
                using (var bitmap = SKBitmap.FromImage(image))
                    green = bitmap.Pixels.Count(p => p.Red == 0x05 && p.Green == 0xc7 && p.Blue == 0x82);
            };
            // Requires both the slider's value and at least one green pixel, so the arc has been
            // drawn at that sweep.
            AppScreen.Until(() => page.FindByName<Slider>("EnglishSweepAngleSlider").Value == sweep && green > 0, "the gauge at " + sweep + "°");
            // A Func is returned instead of the count, so callers read the value after later
            // repaints.
            return (page, () => green);
        }

        // The setting comes from the server (as after a login), on a phone with no reminders
        // yet or only yesterday's; 700 ml drunk today of a 70 × 30 = 2100 ml goal: sweep
        // 700/2100 × 260 = 86; today's 30-minute reminders from 01:00 and the next one shown.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DailyReportShowsTheDayAndTheNextReminder(bool yesterdaysReminders)
        {
            // Reminders start at 01:00 today.
            var wake = DateTime.Today.AddHours(1);
            OpenWaterButtons(seed: user =>
            {
                Post<WaterSettingModelVM, WaterSettingModel>(new WaterSettingModel
                { UserId = user, Duration = 30, WakeUpTime = wake, SleepingTime = DateTime.Today.AddHours(23).AddMinutes(59) }, "AddSetting");
                AddRecord(user, DateTime.Now, 700);
                // Yesterday's 01:00 reminder, inserted only in the second case.
                var old = new WaterListDurations { SleepingTime = wake.AddDays(-1), StringSleepingTime = "01:00 AM" };
                if (yesterdaysReminders)
                    SqliteService.Insert(ref old);
            });
            AppScreen.Until(() => SqliteService.GetOneObject<WaterSettingModel>() != null, "Home to store the setting");
            // 46 times: 01:00 + 30 × k minutes for k = 0..45. The last is 01:00 + 1350 minutes =
            // 23:30.
            var times = Enumerable.Range(0, 46).Select(k => wake.AddMinutes(30 * k)).ToList();
            var next = times.FirstOrDefault(t => t > DateTime.Now);

            // 700 / 2100 × 260 ≈ 86.7, and the slider is expected to read 86.
            var (page, _) = OpenDailyReportAtTheGauge(86);

            // Only today's rows are compared, so yesterday's row may remain in the table.
            Assert.Equal(times, SqliteService.GetList<WaterListDurations>().Select(d => d.SleepingTime).Where(t => t.Date == DateTime.Today));
            if (next == default)
                AppScreen.Until(() => page.FindByName<Label>("noTimesToShowEnglish").IsVisible, "no next reminder");
            else
            {
                AppScreen.Until(() => page.FindByName<Label>("time").Text == next.ToString("hh:mm tt"), "the next reminder");
                Assert.True(page.FindByName<Frame>("timeToShowEnglish").IsVisible);
                Assert.Equal("Next Time", page.FindByName<Label>("text").Text);
            }
            // With no glass logged on the phone yet, the day's list frame stays hidden.
            Assert.False(page.FindByName<Frame>("DailyTimesFrame").IsVisible);
        }

        // 700 ml already today; a glass sends 900 ml as the day's total and the gauge grows
        // to 900/2100 × 260 = 111. The list shows today's glass only, a glass stored yesterday
        // being kept but not listed.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AGlassAddsTwoHundredToTheDay(bool yesterdaysGlass)
        {
            // A glass from yesterday, with its time as text, inserted only in the second case.
            var yesterday = new AllDailyTimesDrink { Date = DateTime.Now.AddDays(-1), StringDate = DateTime.Now.AddDays(-1).ToString("HH:mm:ss tt") };
            string id = OpenWaterButtons(seed: user =>
            {
                AddRecord(user, DateTime.Now, 700);
                if (yesterdaysGlass)
                    SqliteService.Insert(ref yesterday);
            });
            var (page, green) = OpenDailyReportAtTheGauge(86);
            // The green count before the tap, to show that the arc grows.
            int before = green();

            AppScreen.TapText("quantity_water");

            AppScreen.WaitForPopup<DrinkWaterDone>();
            Assert.Equal(900, ServerTotal(id));
            // 900 / 2100 × 260 ≈ 111.4, expected as 111.
            Assert.Equal(111, page.FindByName<Slider>("EnglishSweepAngleSlider").Value);
            Assert.True(green() > before);
            var drinks = SqliteService.GetList<AllDailyTimesDrink>();
            // Yesterday's glass stays stored, so there are two rows in that case.
            Assert.Equal(yesterdaysGlass ? 2 : 1, drinks.Count);
            // The first stored row must be today's glass.
            var drink = drinks[0];
            Assert.Equal(DateTime.Today, drink.Date.Date);
            Assert.True(page.FindByName<Frame>("DailyTimesFrame").IsVisible);
            // The list shows one row, today's, even when yesterday's row is stored.
            var row = Assert.Single(((IEnumerable<AllDailyTimesDrink>)page.FindByName<ListView>("DayTimesDrinkWaterList").ItemsSource));
            Assert.Equal(drink.StringDate, row.StringDate);
            AppScreen.TapText("Close");
            AppScreen.Until(() => AppScreen.Popup == null, "the popup to close");
        }

        [Fact]
        public void DailyReportWithoutSettingsAsksForThem()
        {
            OpenWaterButtons();

            AppScreen.Tap("daily");

            var page = AppScreen.WaitFor<DailyReport>();
            Assert.True(page.FindByName<Label>("noTimesToShowEnglish").IsVisible);
            Assert.Equal("No Records Must Detect Settings First", page.FindByName<Label>("noTimesToShowEnglish").Text);
            Assert.False(page.FindByName<Frame>("timeToShowEnglish").IsVisible);
        }

        [Fact]
        public void DailyReportWithoutAWeightSendsToLogin()
        {
            // An empty weight makes the daily report refuse to open and send the user to login.
            OpenWaterButtons(weight: "");

            AppScreen.Tap("daily");

            AppScreen.WaitToast("Must Create Account");
            Assert.IsType<LoginPage>(AppScreen.Page);
        }

        // Day 1 met the 2100 ml goal (green), day 2 did not (pink), then seven empty days;
        // a month with no records shows the text instead of the chart; the current month picked
        // again shows the same bars and colours; a month that cannot be loaded (the server down)
        // shows the text, not the month before.
        [Fact]
        public void RecordChartsTheMonthOneBarADay()
        {
            // The first of the current month at noon, so both records fall inside this month.
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 12, 0, 0);
            OpenWaterButtons(seed: user =>
            {
                // 2100 meets the goal for a 70 kg user; 500 does not.
                AddRecord(user, first, 2100);
                AddRecord(user, first.AddDays(1), 500);
            });

            AppScreen.Tap("record");

            var page = AppScreen.WaitFor<RecordPage>();
            var chart = page.FindByName<ChartView>("Chart1");
            AppScreen.Until(() => chart.Chart != null, "the chart");
            void AssertTheMonth()
            {
                var bars = chart.Chart.Entries.ToList();
                // Nine bars, labelled "01" to "09": the two records plus seven days with 0.
                Assert.Equal(Enumerable.Range(1, 9).Select(d => d.ToString("00")), bars.Select(b => b.Label));
                Assert.Equal(new float[] { 2100, 500, 0, 0, 0, 0, 0, 0, 0 }, bars.Select(b => b.Value));
                Assert.Equal("2100", bars[0].ValueLabel);
                Assert.Equal(SKColor.Parse("#008000"), bars[0].Color);
                Assert.All(bars.Skip(1), b => Assert.Equal(SKColor.Parse("#BF1E6E"), b.Color));
                Assert.True(chart.IsVisible);
            }
            AssertTheMonth();

            // The picker index is zero-based, so Month % 12 selects the next month, and December
            // wraps to January. In March, for example, the index is 3, which selects April.
            AppScreen.Type("MonthPicker", (DateTime.Now.Month % 12).ToString());

            var label = page.FindByName<Label>("label");
            AppScreen.Until(() => label.Text == "No Record Found" && !chart.IsVisible, "the empty month's text");

            // The current chart object is kept, so a newly built one can be detected.
            var shown = chart.Chart;
            // Month − 1 is the current month's index, for example 2 in March.
            AppScreen.Type("MonthPicker", (DateTime.Now.Month - 1).ToString());

            AppScreen.Until(() => chart.Chart != shown && chart.IsVisible, "the month's chart again");
            AssertTheMonth();

            WithServerDown(() =>
            {
                // Two months ahead: in March, the index is 4, which selects May.
                AppScreen.Type("MonthPicker", ((DateTime.Now.Month + 1) % 12).ToString());
                // With the load failing, the empty-month text is shown in place of the previous
                // month's chart.
                AppScreen.Until(() => label.IsVisible, "the text for a month not loaded");
            });
            Assert.Equal("No Record Found", label.Text);
            Assert.False(chart.IsVisible);
        }
    }
}
