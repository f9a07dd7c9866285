/*
 * Tests the activity tracker end to end. Each test starts the app through AppScreen, usually after
 * registering a fresh account on the back-end and storing it on the phone, then drives the screens
 * by element names and visible texts. It checks both what the screen shows and what the server
 * holds. Api posts JSON straight to the back-end at LIFESTYLE_API_URL; ServerDay and Log use it to
 * read and seed a user's records without going through the app. Some tests point that variable at
 * an unused port to make the back-end unreachable, and must restore it in a finally block before
 * they query the server again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views;
using LifeStyle.Views.TrackerActivitiesPages;
using LifeStyle.Views.TrackerActivitiesPages.DailyActivitiesPages;
using LifeStyle.Views.User;
using Microcharts.Forms;
using Newtonsoft.Json;
using Phone;
using Xamarin.Forms;
using Xunit;

namespace LifeStyle.Tests
{
    public class ActivityTests
    {
        /// <summary>
        /// One client is shared by every Api call in the test run.
        /// </summary>
        static readonly HttpClient http = new HttpClient();

        /// <summary>
        /// Serializes the body as JSON, posts it, and deserializes the reply as T. It blocks on
        /// Result, so each call completes before the test goes on. The status code is not checked
        /// before the reply is deserialized.
        /// </summary>
        static T Api<T>(string route, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            // The base URL is read from the environment on every call, so a test that redirects
            // LIFESTYLE_API_URL redirects these calls too; it must end with a slash because "api/"
            // is appended directly.
            var response = http.PostAsync(Environment.GetEnvironmentVariable("LIFESTYLE_API_URL") + "api/" + route, content).Result;
            return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Asks the server for one user's activity records on a single day, sending the date split
        /// into day, month and year, and returns the reply's data list.
        /// </summary>
        static List<GenericModel> ServerDay(string userId, DateTime day) =>
            Api<TotalCaloriesVM>("Settings/GetActivityCalleroyList",
                new GetDailyWaterDrink { UserId = userId, Day = day.Day, Month = day.Month, year = day.Year }).data;

        // Registers an account on the back-end and stores it on the phone with weight 70 (as
        // after a login), so that the app opens Home; `log` gets the new user's id to log
        // activities on the server before the app starts; `atHome` runs on Home. Then Home →
        // gym → the tracker menu.
        static string OpenTrackerAsUser(Action<string> log = null, string language = "en", Action atHome = null)
        {
            string id = null;
            // The callback runs inside Start, after the fresh database path is set and before the
            // app is constructed, so the stored user is already there when the app decides which
            // page to open.
            AppScreen.Start(language, _ =>
            {
                // A new random address on each run keeps registrations from colliding with
                // accounts left by earlier tests.
                var account = new RegisterModel { Email = Guid.NewGuid().ToString("N") + "@example.com", Password = "secret1", Gender = "Male" };
                // The server-assigned id is kept for the local record and for later ServerDay
                // queries.
                id = Api<ResponseRegisterUser>("Account/Register", account).data.Id;
                var user = new RegisterModel { Id = id, Weight = "70", Gender = "Male", MaritalStatus = "Omar" };
                SqliteService.Insert(ref user);
                log?.Invoke(id);
            });
            AppScreen.WaitFor<HomePage>();
            // Runs while Home is showing and before the gym tile is tapped, so any profile edits
            // are in place before the tracker opens.
            atHome?.Invoke();
            AppScreen.Tap("gym");
            AppScreen.WaitFor<MainTrakerButtonsPage>();
            return id;
        }

        static void OpenActivity(string tile, Type page)
        {
            AppScreen.Tap("activities");
            AppScreen.WaitFor<MainDailyActivitiesPage>();
            AppScreen.TapText(tile);
            // The page type is only known at run time, so this polls with IsInstanceOfType instead
            // of the generic WaitFor.
            AppScreen.Until(() => page.IsInstanceOfType(AppScreen.Page), "page " + page.Name);
        }

        // Each activity's tile on the activities page and the page it opens.
        public static TheoryData<string, Type> Activities => new TheoryData<string, Type>
        {
            { "walk", typeof(WalkPage) }, { "main_running", typeof(RunningPage) }, { "ride_bike", typeof(RideBikePage) },
            { "pool", typeof(PoolPage) }, { "main_escouat", typeof(EscouatPage) }, { "body_lifting", typeof(BodyLiftingPage) },
            { "morning_exercises", typeof(MorningExcercisePage) }, { "tension_rope", typeof(TensionRopePage) },
        };

        /// <summary>
        /// Appends a language to each of the 8 activity rows: 16 rows in all, every English row
        /// first, then every Arabic row.
        /// </summary>
        public static IEnumerable<object[]> ActivitiesInBothLanguages =>
            new[] { "en", "ar" }.SelectMany(language => Activities.Select(row => row.Append(language).ToArray()));

        /// <summary>
        /// Counts occurrences rather than testing presence, because the same toast can already be
        /// in the list from an earlier step; callers compare against a count taken just before the
        /// tap.
        /// </summary>
        static int Count(string toast) => AppScreen.Toasts.Count(t => t == toast);

        // kcal = minutes × factor × the stored weight (30 minutes at 70 kg); Add saves it
        // for the user and closes the page. Both handlers refuse an empty field and a non-number.
        [Theory]
        [InlineData("walk", typeof(WalkPage), "174.3", "walk")]
        [InlineData("main_running", typeof(RunningPage), "281.40000000000003", "main_running")]
        [InlineData("ride_bike", typeof(RideBikePage), "336", "ride_bike")]
        [InlineData("pool", typeof(PoolPage), "340.20000000000005", "pool")]
        [InlineData("main_escouat", typeof(EscouatPage), "281.40000000000003", "escouat_image")]
        [InlineData("body_lifting", typeof(BodyLiftingPage), "357.00000000000006", "body_lifting")]
        [InlineData("morning_exercises", typeof(MorningExcercisePage), "210", "morning_exercises")]
        [InlineData("tension_rope", typeof(TensionRopePage), "344.4", "tension_rope")]
        public void ActivityCaloriesAreComputedAndLogged(string tile, Type page, string calories, string image)
        {
            string userId = OpenTrackerAsUser();
            OpenActivity(tile, page);

            // Two invalid durations, an empty field and a text with a letter in it, are each tried
            // against both buttons, so 4 rejections are expected before the valid entry.
            foreach (var (minutes, toast) in new[] { ("", "Enter Minutes Please"), ("3O", "Enter Only Numbers Please") })
            {
                AppScreen.Type("englsihDuration", minutes);
                foreach (string button in new[] { "Calculate", "Add" })
                {
                    int before = Count(toast);
                    AppScreen.TapText(button);
                    AppScreen.Until(() => Count(toast) == before + 1, $"'{toast}' after {button} with '{minutes}'");
                }
            }
            // After only rejected input, the result stack is still hidden and the server has no
            // record for today.
            Assert.False(AppScreen.Find<StackLayout>("englishCaloriesStack").IsVisible);
            Assert.Empty(ServerDay(userId, DateTime.Now));

            AppScreen.Type("englsihDuration", "30");
            AppScreen.TapText("Calculate");
            // The page label uses the word "Calory", while the saved record uses "Calories". The
            // expected numbers are the exact text of the double product, so floating-point residue
            // such as 281.40000000000003 is part of the string.
            Assert.Equal(calories + " Calory", AppScreen.Find<Label>("englishCalories").Text);
            Assert.True(AppScreen.Find<StackLayout>("englishCaloriesStack").IsVisible);

            AppScreen.TapText("Add");
            AppScreen.WaitToast("Added Successfully");
            AppScreen.WaitFor<MainDailyActivitiesPage>();
            // Assert.Single fails on zero or several records and returns the only one, whose
            // fields are then compared with what the page showed.
            var saved = Assert.Single(ServerDay(userId, DateTime.Now));
            Assert.Equal(calories + " Calories", saved.TotalCalories);
            Assert.Equal(double.Parse(calories), saved.AllTotalCalories);
            Assert.Equal("30 Minutes", saved.Minutes);
            // The saved image name equals the tile name for every activity except the squat tile,
            // which is saved as escouat_image.
            Assert.Equal(image, saved.Image);
            // The date is formatted with the current culture, the same way Log writes it, so the
            // comparison only holds when both sides run in the same culture.
            Assert.Equal(DateTime.Now.ToString("dddd, dd MMMM yyyy"), saved.Date);
        }

        // Without a stored user, both Calculate and Add send the guest to the login page.
        [Theory]
        [MemberData(nameof(Activities))]
        public void ActivityWithoutAStoredUserSendsToLogin(string tile, Type page)
        {
            // No beforeStart callback is passed, so the database holds only the language setting
            // and no user.
            AppScreen.Start("en");
            // Each pass begins with "Browse App": first on the opening screen, then on the
            // LoginPage that the previous pass ended on.
            foreach (string button in new[] { "Calculate", "Add" })
            {
                AppScreen.TapText("Browse App");
                AppScreen.WaitFor<HomePage>();
                AppScreen.Tap("gym");
                AppScreen.WaitFor<MainTrakerButtonsPage>();
                OpenActivity(tile, page);
                AppScreen.Type("englsihDuration", "30");
                // The count is taken after the page is open, so only the toast from this tap is
                // measured.
                int before = Count("Must Create Account");

                AppScreen.TapText(button);

                AppScreen.WaitFor<LoginPage>();
                Assert.Equal(before + 1, Count("Must Create Account"));
            }
            Assert.DoesNotContain("Added Successfully", AppScreen.Toasts);
        }

        // The profile (menu header) takes any text as the weight. A signed-in user who saved
        // "70 kg" there is told that it failed and stays signed in on the activity page; nothing
        // is logged.
        [Theory]
        [MemberData(nameof(Activities))]
        public void ActivityWithAWeightThatIsNotANumberSaysSoAndStays(string tile, Type page)
        {
            // The profile is edited at Home before the tracker opens, so the activity page reads
            // the edited weight.
            string userId = OpenTrackerAsUser(atHome: () =>
            {
                AppScreen.TapText("english_menu");
                AppScreen.Tap("userName");
                AppScreen.WaitFor<PersonalInformationsPage>();
                // Waits for the email entry to be filled, meaning the profile has loaded, before
                // typing into the other fields.
                AppScreen.Until(() => !string.IsNullOrEmpty(AppScreen.Find<Entry>("email").Text), "the profile");
                AppScreen.Type("userName", "Omar");
                AppScreen.Type("mobile", "0123456789");
                AppScreen.Type("weight", "70 kg");
                AppScreen.Tap("button");
                // The expected toast text ends with a space, and must match exactly because
                // WaitToast compares whole lines.
                AppScreen.WaitToast("Updated Successfully ");
                AppScreen.WaitFor<HomePage>();
            });
            // Shows that the local record now holds the raw text "70 kg", which is not a number.
            Assert.Equal("70 kg", SqliteService.GetOneObject<RegisterModel>().Weight);
            OpenActivity(tile, page);
            AppScreen.Type("englsihDuration", "30");

            foreach (string button in new[] { "Calculate", "Add" })
            {
                int before = Count("Error Happened");
                AppScreen.TapText(button);
                AppScreen.Until(() => Count("Error Happened") == before + 1, "the error after " + button);
                // After each error toast, the activity page is still the one on screen.
                Assert.IsType(page, AppScreen.Page);
            }
            Assert.DoesNotContain("Must Create Account", AppScreen.Toasts);
            Assert.DoesNotContain("Added Successfully", AppScreen.Toasts);
            Assert.Empty(ServerDay(userId, DateTime.Now));
        }

        // With the back-end unreachable, Add says the save failed and keeps the page open; once
        // it is back, Add saves the activity.
        [Theory]
        [MemberData(nameof(ActivitiesInBothLanguages))]
        public void ActivityNotSavedSaysSoAndStays(string tile, Type page, string language)
        {
            bool english = language == "en";
            // The button and toast texts are localized, so each language gets its own strings. The
            // Arabic page also names its duration entry differently.
            string add = english ? "Add" : "إضافة", failed = english ? "Error Happened" : "حدث خطأ";
            string added = english ? "Added Successfully" : "تمت الإضافة بنجاح";
            string userId = OpenTrackerAsUser(language: language);
            OpenActivity(tile, page);
            AppScreen.Type(english ? "englsihDuration" : "duration", "30");
            // Keeps the real server URL so the finally block can restore it even if an assertion
            // fails.
            string url = Environment.GetEnvironmentVariable("LIFESTYLE_API_URL");
            try
            {
                // A port taken from FreePort has no listener, so the app's save request fails to
                // connect.
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", $"http://127.0.0.1:{AppScreen.FreePort()}/");

                AppScreen.TapText(add);

                AppScreen.WaitToast(failed);
                Assert.IsType(page, AppScreen.Page);
                Assert.DoesNotContain(added, AppScreen.Toasts);
            }
            finally
            {
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", url);
            }
            // Runs only after the URL is restored, so this query reaches the real server and shows
            // that the failed attempt stored nothing.
            Assert.Empty(ServerDay(userId, DateTime.Now));

            // The page stayed open with its duration still typed, so tapping Add again retries the
            // same save.
            AppScreen.TapText(add);

            AppScreen.WaitToast(added);
            AppScreen.WaitFor<MainDailyActivitiesPage>();
            Assert.Single(ServerDay(userId, DateTime.Now));
        }

        /// <summary>
        /// Seeds one record directly through the API, sending both the raw date and the formatted
        /// date text the app shows, and asserts that the server returned true.
        /// </summary>
        static void Log(string userId, DateTime at, string calories) =>
            Assert.True(Api<bool>("Settings/AddCurrentActivityCalleroy", new GenericModel
            {
                UserId = userId, Date1 = at, Date = at.ToString("dddd, dd MMMM yyyy"), Minutes = "30 Minutes",
                Image = "walk", TotalCalories = calories + " Calories", AllTotalCalories = double.Parse(calories),
            }));

        // Today's activities are listed; a day with none says so.
        [Fact]
        public void DailyActivitiesListsTheDay()
        {
            // The records are logged before the app starts, so the first load of the day's list
            // already contains both.
            OpenTrackerAsUser(id =>
            {
                Log(id, DateTime.Now, "174.3");
                Log(id, DateTime.Now, "210");
            });

            AppScreen.Tap("dailyCalories");

            var page = AppScreen.WaitFor<DailyActivityTotalCaloriesPage>();
            var list = page.FindByName<ListView>("dailyToaltCaloriesListView");
            // Waits until the list is visible and has exactly 2 rendered rows, since loading is
            // asynchronous.
            AppScreen.Until(() => list.IsVisible && list.TemplatedItems.Count == 2, "today's two activities");
            string date = DateTime.Now.ToString("dddd, dd MMMM yyyy");
            // The rows are expected in the order they were logged. Each row shows the calories,
            // the minutes and the date, separated by " | ".
            Assert.Equal(new[] { $"row: 174.3 Calories | 30 Minutes | {date}", $"row: 210 Calories | 30 Minutes | {date}" },
                PhoneTouch.Items(list).Select(PhoneTouch.Describe));
            Assert.False(AppScreen.Find<Label>("label").IsVisible);

            // Typing a date into the picker switches the listed day; yesterday has no records.
            AppScreen.Type("datePicker", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));

            AppScreen.Until(() => AppScreen.Find<Label>("label").IsVisible && !list.IsVisible, "the empty day");
            Assert.Equal("no activities in this day", AppScreen.Find<Label>("label").Text);

            // A day that cannot be loaded (the back-end down) does not keep the day before listed.
            AppScreen.Type("datePicker", DateTime.Today.ToString("yyyy-MM-dd"));
            // Waits for today's list to show again first; otherwise the empty state left by the
            // previous step could satisfy the next check without any new load.
            AppScreen.Until(() => list.IsVisible && !AppScreen.Find<Label>("label").IsVisible, "today's activities again");
            string url = Environment.GetEnvironmentVariable("LIFESTYLE_API_URL");
            try
            {
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", $"http://127.0.0.1:{AppScreen.FreePort()}/");
                // Two days ago is a day not yet shown, so it has to be fetched from the back-end,
                // which is unreachable at this point.
                AppScreen.Type("datePicker", DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"));
                AppScreen.Until(() => AppScreen.Find<Label>("label").IsVisible && !list.IsVisible, "the day not loaded");
            }
            finally
            {
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", url);
            }
        }

        // One bar per day of this month, the day's records summed (in the server's order),
        // then seven zero days after the last when it is the 22nd or earlier.
        [Fact]
        public void MonthChartSumsEachDay()
        {
            var now = DateTime.Now;
            // Both days fall in the current month at 09:00, so they appear in this month's chart.
            var day3 = new DateTime(now.Year, now.Month, 3, 9, 0, 0);
            var day5 = new DateTime(now.Year, now.Month, 5, 9, 0, 0);
            OpenTrackerAsUser(id =>
            {
                Log(id, day3, "200");
                // Two hours after the first record, on the same day: the two values add up to one
                // bar, 200 + 150 = 350.
                Log(id, day3.AddHours(2), "150");
                Log(id, day5, "100.5");
            });

            AppScreen.Tap("dailyChart");

            AppScreen.WaitFor<DailyActivityChartPage>();
            var chart = AppScreen.Find<ChartView>("Chart1");
            AppScreen.Until(() => chart.Chart != null, "the chart");
            Assert.True(chart.IsVisible);
            Assert.False(AppScreen.Find<Label>("label").IsVisible);
            var bars = chart.Chart.Entries.Select(e => (e.Label, e.Value, e.ValueLabel)).ToList();
            var expected = new List<(string, float, string)> { ("03", 350f, "350"), ("05", 100.5f, "100.5") };
            // Zero bars follow the last day with data, numbered 06 through 12 here because the
            // last record is on day 5.
            expected.AddRange(Enumerable.Range(1, 7).Select(i => (day5.AddDays(i).ToString("dd"), 0f, "0")));
            Assert.Equal(expected, bars);
        }

        /// <summary>
        /// A freshly registered user has no records, so the chart page shows the message and keeps
        /// the chart hidden.
        /// </summary>
        [Fact]
        public void MonthChartWithoutRecordsSaysSo()
        {
            OpenTrackerAsUser();

            AppScreen.Tap("dailyChart");

            AppScreen.WaitFor<DailyActivityChartPage>();
            var label = AppScreen.Find<Label>("label");
            AppScreen.Until(() => label.IsVisible, "the no-record message");
            Assert.Equal("No Record Found", label.Text);
            Assert.False(AppScreen.Find<ChartView>("Chart1").IsVisible);
        }
    }
}
