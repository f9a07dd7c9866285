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
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xunit;
using SettingPage = LifeStyle.Views.WaterPages.SettingPage;

namespace LifeStyle.Tests
{
    public class WaterTests
    {
        static TRes Post<TRes, TBody>(TBody body, string action) =>
            ApiService.GetOneWithOutLoading<TRes, TBody>(body, "Settings", action).Result;

        static WaterSettingModel ServerSetting(string userId) =>
            ApiService.GetDataWithoutLoading<WaterSettingModel>("Settings", "GetSetting?userId=" + userId).Result;

        static int ServerTotal(string userId) => Post<GetDailyWaterDrinkVM, GetDailyWaterDrink>(new GetDailyWaterDrink
        { UserId = userId, Day = DateTime.Now.Day, Month = DateTime.Now.Month, year = DateTime.Now.Year }, "GetDailyWaterRecord").data;

        static void AddRecord(string userId, DateTime day, int ml) =>
            Post<WaterSettingModelVM, WaterListDurations>(new WaterListDurations { UserId = userId, DrinkDate = day, TotalWaterQuantityDrink = ml }, "AddRecord");

        /// <summary>
        /// An account on the server, stored on the phone as after a login (70 kg), then the water
        /// buttons from Home; seed runs first with the user's id.
        /// </summary>
        static string OpenWaterButtons(string weight = "70", Action<string> seed = null)
        {
            string id = null;
            AppScreen.Start("en", _ =>
            {
                var account = ApiService.GetOneWithOutLoading<ResponseRegisterUser, RegisterModel>(new RegisterModel
                { Email = Guid.NewGuid().ToString("N") + "@water.test", Password = "secret1" }, "Account", "Register").Result;
                var user = new RegisterModel { Id = id = account.Message, Weight = weight, Gender = "Male", MaritalStatus = "Omar" };
                SqliteService.Insert(ref user);
                seed?.Invoke(id);
            });
            AppScreen.WaitFor<HomePage>();
            AppScreen.Tap("remWater");
            AppScreen.WaitFor<MainWaterButtonsPage>();
            return id;
        }

        static List<string> Reminders() => SqliteService.GetList<WaterListDurations>()?.Select(d => d.StringSleepingTime).ToList();

        // J29: 08:00 to 10:00 every 60 minutes: saved on the server and the phone, and today's
        // reminders 08:00, 09:00, 10:00; the page then shows what was saved.
        [Fact]
        public void SettingsSaveTheDayAndBuildTodaysReminders()
        {
            string id = OpenWaterButtons();
            AppScreen.Tap("setting");
            AppScreen.WaitFor<SettingPage>();
            AppScreen.WaitToast("Detect Settings Please");
            AppScreen.Type("EnglishWakeUpPicker", "08:00");
            AppScreen.Type("EnglishSleepingPicker", "10:00");
            AppScreen.Tap("English60");

            AppScreen.TapText("Save");

            AppScreen.WaitFor<MainWaterButtonsPage>();
            AppScreen.Until(() => Reminders()?.Count == 3, "today's reminders");
            Assert.Equal(new[] { "08:00 AM", "09:00 AM", "10:00 AM" }, Reminders());
            Assert.All(SqliteService.GetList<WaterListDurations>(), d => Assert.Equal(DateTime.Today, d.SleepingTime.Date));
            var server = ServerSetting(id);
            Assert.Equal((60, DateTime.Today.AddHours(8), DateTime.Today.AddHours(10)), (server.Duration, server.WakeUpTime, server.SleepingTime));
            var local = SqliteService.GetOneObject<WaterSettingModel>();
            Assert.Equal((60, DateTime.Today.AddHours(8), id), (local.Duration, local.WakeUpTime, local.UserId));

            AppScreen.Tap("setting");
            AppScreen.WaitFor<SettingPage>();
            Assert.Equal(TimeSpan.FromHours(8), AppScreen.Find<TimePicker>("EnglishWakeUpPicker").Time);
            Assert.Equal(TimeSpan.FromHours(10), AppScreen.Find<TimePicker>("EnglishSleepingPicker").Time);
            Assert.Equal(Color.FromHex("#51c8e9"), AppScreen.Find<Button>("English60").BackgroundColor);
        }

        [Theory]
        [InlineData("08:00", "08:00", "WakeUp Time and Sleep Time Must be difrrent")]
        [InlineData("08:00", "00:30", "Detect Sleeping Time Please")]
        [InlineData("00:30", "10:00", "Detect Wake Up Time Please")]
        public void SettingsRefuseTimesThatCannotMakeADay(string wake, string sleep, string toast)
        {
            string id = OpenWaterButtons();
            AppScreen.Tap("setting");
            AppScreen.WaitFor<SettingPage>();
            AppScreen.Type("EnglishWakeUpPicker", wake);
            AppScreen.Type("EnglishSleepingPicker", sleep);

            AppScreen.TapText("Save");

            AppScreen.WaitToast(toast);
            Assert.IsType<SettingPage>(AppScreen.Page);
            Assert.Null(ServerSetting(id));
            Assert.Null(SqliteService.GetOneObject<WaterSettingModel>());
        }

        [Fact]
        public void SettingsWithoutAUserSendToLogin()
        {
            AppScreen.Start("en");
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
                    url = Environment.GetEnvironmentVariable("LIFESTYLE_API_URL");
                    Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", $"http://127.0.0.1:{closedPort}/");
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
            int green = 0;
            page.FindByName<SKCanvasView>("englishCanvas").PaintSurface += (s, e) =>
            {
                using (var image = e.Surface.Snapshot())
                using (var bitmap = SKBitmap.FromImage(image))
                    green = bitmap.Pixels.Count(p => p.Red == 0x05 && p.Green == 0xc7 && p.Blue == 0x82);
            };
            AppScreen.Until(() => page.FindByName<Slider>("EnglishSweepAngleSlider").Value == sweep && green > 0, "the gauge at " + sweep + "°");
            return (page, () => green);
        }

        // J30: the setting comes from the server (as after a login), on a phone with no reminders
        // yet or only yesterday's; 700 ml drunk today of a 70 × 30 = 2100 ml goal: sweep
        // 700/2100 × 260 = 86; today's 30-minute reminders from 01:00 and the next one shown.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DailyReportShowsTheDayAndTheNextReminder(bool yesterdaysReminders)
        {
            var wake = DateTime.Today.AddHours(1);
            OpenWaterButtons(seed: user =>
            {
                Post<WaterSettingModelVM, WaterSettingModel>(new WaterSettingModel
                { UserId = user, Duration = 30, WakeUpTime = wake, SleepingTime = DateTime.Today.AddHours(23).AddMinutes(59) }, "AddSetting");
                AddRecord(user, DateTime.Now, 700);
                var old = new WaterListDurations { SleepingTime = wake.AddDays(-1), StringSleepingTime = "01:00 AM" };
                if (yesterdaysReminders)
                    SqliteService.Insert(ref old);
            });
            AppScreen.Until(() => SqliteService.GetOneObject<WaterSettingModel>() != null, "Home to store the setting");
            var times = Enumerable.Range(0, 46).Select(k => wake.AddMinutes(30 * k)).ToList();
            var next = times.FirstOrDefault(t => t > DateTime.Now);

            var (page, _) = OpenDailyReportAtTheGauge(86);

            Assert.Equal(times, SqliteService.GetList<WaterListDurations>().Select(d => d.SleepingTime).Where(t => t.Date == DateTime.Today));
            if (next == default)
                Assert.True(page.FindByName<Label>("noTimesToShowEnglish").IsVisible);
            else
            {
                Assert.True(page.FindByName<Frame>("timeToShowEnglish").IsVisible);
                Assert.Equal(next.ToString("hh:mm tt"), page.FindByName<Label>("time").Text);
                Assert.Equal("Next Time", page.FindByName<Label>("text").Text);
            }
            Assert.False(page.FindByName<Frame>("DailyTimesFrame").IsVisible);
        }

        // J31: 700 ml already today; a glass sends 900 ml as the day's total and the gauge grows
        // to 900/2100 × 260 = 111.
        [Fact]
        public void AGlassAddsTwoHundredToTheDay()
        {
            string id = OpenWaterButtons(seed: user => AddRecord(user, DateTime.Now, 700));
            var (page, green) = OpenDailyReportAtTheGauge(86);
            int before = green();

            AppScreen.TapText("quantity_water");

            AppScreen.WaitForPopup<DrinkWaterDone>();
            Assert.Equal(900, ServerTotal(id));
            Assert.Equal(111, page.FindByName<Slider>("EnglishSweepAngleSlider").Value);
            Assert.True(green() > before);
            var drink = Assert.Single(SqliteService.GetList<AllDailyTimesDrink>());
            Assert.Equal(DateTime.Today, drink.Date.Date);
            Assert.True(page.FindByName<Frame>("DailyTimesFrame").IsVisible);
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
            OpenWaterButtons(weight: "");

            AppScreen.Tap("daily");

            AppScreen.WaitToast("Must Create Account");
            Assert.IsType<LoginPage>(AppScreen.Page);
        }

        // J32: day 1 met the 2100 ml goal (green), day 2 did not (pink), then seven empty days;
        // a month with no records shows the text instead of the chart.
        [Fact]
        public void RecordChartsTheMonthOneBarADay()
        {
            var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 12, 0, 0);
            OpenWaterButtons(seed: user =>
            {
                AddRecord(user, first, 2100);
                AddRecord(user, first.AddDays(1), 500);
            });

            AppScreen.Tap("record");

            var page = AppScreen.WaitFor<RecordPage>();
            var chart = page.FindByName<ChartView>("Chart1");
            AppScreen.Until(() => chart.Chart != null, "the chart");
            var bars = chart.Chart.Entries.ToList();
            Assert.Equal(Enumerable.Range(1, 9).Select(d => d.ToString("00")), bars.Select(b => b.Label));
            Assert.Equal(new float[] { 2100, 500, 0, 0, 0, 0, 0, 0, 0 }, bars.Select(b => b.Value));
            Assert.Equal("2100", bars[0].ValueLabel);
            Assert.Equal(SKColor.Parse("#008000"), bars[0].Color);
            Assert.All(bars.Skip(1), b => Assert.Equal(SKColor.Parse("#BF1E6E"), b.Color));
            Assert.True(chart.IsVisible);

            AppScreen.Type("MonthPicker", (DateTime.Now.Month % 12).ToString());

            var label = page.FindByName<Label>("label");
            AppScreen.Until(() => label.Text == "No Record Found", "the empty month's text");
            Assert.False(chart.IsVisible);
        }
    }
}
