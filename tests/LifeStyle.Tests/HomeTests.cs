/*
 * UI tests that drive the Home page, its tiles, popups and slide menu through the AppScreen
 * harness. Each test starts the app with a stored user through StartHome and then checks the
 * resulting page, SQLite rows, the HTML served by the back-end, or AppScreen.Toasts. Toasts also
 * logs external actions as lines such as "[store] ...", "[browser] ..." and "[share] ...". The
 * tests share the harness's static state: AppScreen.Page and AppScreen.Popup hold the current
 * screen, and LIFESTYLE_API_URL selects the back-end the app calls. Tests that repoint that
 * variable save the earlier value and restore it in a finally block, so later tests reach the
 * usual server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using FFImageLoading.Forms;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.Views;
using LifeStyle.Views.Calculator_Weight;
using LifeStyle.Views.TrackerActivitiesPages;
using LifeStyle.Views.User;
using Phone;
using Xamarin.Forms;
using Xunit;

namespace LifeStyle.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// The store address that Share and Rate are expected to hand on; the Share line puts it
        /// after the app's name.
        /// </summary>
        const string StoreUrl = "https://play.google.com/store/apps/details?id=com.LifeStyle&hl=en";

        // Starts on Home as a stored user would (HomePage, App.UserId set).
        static HomePage StartHome(string language, Action before = null)
        {
            // The callback seeds the database for this launch, and the test expects the resulting
            // user row to open HomePage instead of the language or login page.
            AppScreen.Start(language, _ =>
            {
                // MaritalStatus carries the name shown to the user: the greeting and the menu's
                // userName label expect it. UserName and Email are what Contact Us pre-fills.
                var user = new RegisterModel
                {
                    Id = "home-user", MaritalStatus = "Sara", UserName = "sara", Email = "sara@example.com",
                    Gender = "Female", Photo = "Images/sara.png"
                };
                // Photo is a relative path; the menu test expects it shown as ApiService.ImageUrl
                // + "Images/sara.png".
                SqliteService.Insert(ref user);
                // The caller's extra seeding runs after the user row within the same callback, for
                // example cached tiles or the store version variable.
                before?.Invoke();
            });
            // Returns the HomePage instance so a test can tell a newly opened Home apart from this
            // one.
            return AppScreen.WaitFor<HomePage>();
        }

        /// <summary>
        /// Gives a CachedImage's address whether its source is a UriImageSource or a
        /// FileImageSource. Any other source, or none, gives null, which the tests treat as "not
        /// loaded yet".
        /// </summary>
        static string Source(string image)
        {
            var source = AppScreen.Find<CachedImage>(image).Source;
            return (source as UriImageSource)?.Uri.ToString() ?? (source as FileImageSource)?.File;
        }

        static SlideMenu OpenMenu(string language)
        {
            // The menu icon has a different name in each layout, so the language picks which one
            // to tap.
            AppScreen.TapText(language == "en" ? "english_menu" : "white_menu");
            // The cast throws unless the current page is a HomePage.
            var menu = (SlideMenu)((HomePage)AppScreen.Page).SlideMenu;
            // Fails at once if the tap did not show the menu.
            Assert.True(menu.IsVisible);
            return menu;
        }

        /// <summary>
        /// Reads the titles of whichever list the language fills, keeping their order, so a caller
        /// comparing arrays also checks the order of the items.
        /// </summary>
        static string[] MenuTitles(SlideMenu menu, string language) =>
            menu.FindByName<ListView>(language == "en" ? "EnglishMenuList" : "MenuList")
                .ItemsSource.Cast<MenuItemModel>().Select(i => i.title).ToArray();

        /// <summary>
        /// Callers testing only English pass null for the Arabic title; with language "en" it is
        /// never tapped.
        /// </summary>
        static T OpenItem<T>(string language, string english, string arabic) where T : Page
        {
            OpenMenu(language);
            AppScreen.TapText(language == "en" ? english : arabic);
            return AppScreen.WaitFor<T>();
        }

        // The server's HTML a page added as a WebView into the named stack.
        static string WebText(string stack)
        {
            var layout = AppScreen.Find<StackLayout>(stack);
            // The page adds its WebView after the server answers, so this waits for one to appear.
            // Single then fails if more than one WebView was added.
            AppScreen.Until(() => layout.Children.OfType<WebView>().Any(), "a WebView in " + stack);
            // The cast throws unless the source is an HtmlWebViewSource, the only kind that
            // carries Html.
            return ((HtmlWebViewSource)layout.Children.OfType<WebView>().Single().Source).Html;
        }

        // The greeting, the four tiles fetched from AppImages for the language and cached in its table.
        [Theory]
        [InlineData("en", "Welcome Sara", "_en.png")]
        [InlineData("ar", "أهلا بك Sara", "_ar.png")]
        public void HomeGreetsTheUserAndShowsTheLanguageTiles(string language, string greeting, string suffix)
        {
            StartHome(language);

            // Waits until the weight tile has an image before asserting all four tiles.
            AppScreen.Until(() => Source("calWeight") != null, "the tile images");
            Assert.Equal(greeting, AppScreen.Find<Label>("welcome").Text);
            // Each pair is a control name and an image base name. For "en", the water tile expects
            // ApiService.ImageUrl + "Images/water_en.png".
            var tiles = new[] { ("remWater", "water"), ("gym", "gym"), ("calculateCalorie", "cal"), ("calWeight", "weight") };
            foreach (var (tile, image) in tiles)
            {
                Assert.Equal(ApiService.ImageUrl + "Images/" + image + suffix, Source(tile));
                Assert.Equal(120, AppScreen.Find<CachedImage>(tile).WidthRequest);
            }
            // ImagesModelArabic must be assignable to ImagesModelEnglish for this line to compile,
            // so the same water and prog fields are read for either language.
            ImagesModelEnglish cached = null;
            // The cached row may be written after the tiles appear, so the test waits for it as
            // well.
            AppScreen.Until(() => (cached = language == "en" ? SqliteService.GetOneObject<ImagesModelEnglish>() : SqliteService.GetOneObject<ImagesModelArabic>()) != null, "the cached images");
            Assert.Equal(ApiService.ImageUrl + "Images/water" + suffix, cached.water);
            // prog is cached along with the tiles even though none of the four tiles shows it.
            Assert.Equal(ApiService.ImageUrl + "Images/prog" + suffix, cached.prog);
        }

        // Cached images are shown as stored; each tile opens its page.
        [Fact]
        public void EachTileOpensItsPage()
        {
            // The cached row exists before launch; waiting for its exact address at 105 shows the
            // stored value was used rather than a fetched one.
            StartHome("en", () =>
            {
                var cached = new ImagesModelEnglish { water = "http://cache/w.png", gym = "http://cache/g.png", cal = "http://cache/c.png", weight = "http://cache/k.png" };
                SqliteService.Insert(ref cached);
            });
            AppScreen.Until(() => Source("calWeight") == "http://cache/k.png", "the cached tile image");
            Assert.Equal("http://cache/w.png", Source("remWater"));

            var tiles = new[]
            {
                ("remWater", typeof(Views.WaterPages.MainWaterButtonsPage)), ("gym", typeof(MainTrakerButtonsPage)),
                ("calculateCalorie", typeof(CalorieCalculatorPage)), ("calWeight", typeof(MainCalculatorButtonsPage)),
            };
            // For each tile: tap it, wait for its page type, press the hardware back button (which
            // must report being handled), then wait for Home so the next tap lands on Home.
            foreach (var (tile, page) in tiles)
            {
                AppScreen.Tap(tile);
                AppScreen.Until(() => AppScreen.Page.GetType() == page, page.Name);
                Assert.True(PhoneDevice.BackButton());
                AppScreen.WaitFor<HomePage>();
            }
        }

        // Back opens the exit popup once; No closes it.
        [Fact]
        public void BackAsksToExitAndNoStays()
        {
            StartHome("en");

            // On Home, back does not leave the app but opens the CloseApp popup.
            Assert.True(PhoneDevice.BackButton());
            AppScreen.WaitForPopup<CloseApp>();
            Assert.Equal("Do You Want Exit ?", AppScreen.Find<Label>("label").Text);
            // A second back press while the popup is open must not stack a second popup;
            // Assert.Single checks the Rg.Plugins popup stack still holds exactly one.
            Assert.True(PhoneDevice.BackButton());
            Assert.Single(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);

            AppScreen.TapText("No");

            // After No, the popup is gone and the same kind of page remains.
            AppScreen.Until(() => AppScreen.Popup == null, "the exit popup to close");
            Assert.IsType<HomePage>(AppScreen.Page);
        }

        // A newer store version asks to update; Update opens the store, No just closes.
        [Fact]
        public void NewerStoreVersionOffersTheUpdate()
        {
            // The variable is set before Home loads, so the version check sees "99.0.0" as the
            // store version and offers the update.
            StartHome("en", () => Environment.SetEnvironmentVariable("LIFESTYLE_STORE_VERSION", "99.0.0"));

            AppScreen.WaitForPopup<UpdateAppPopUp>();
            Assert.Equal("Do you want update app ?", AppScreen.Find<Label>("label").Text);
            AppScreen.TapText("Update");
            AppScreen.Until(() => AppScreen.Popup == null, "the update popup to close");
            // Only the prefix of the store line is checked.
            Assert.Contains(AppScreen.Toasts, l => l.StartsWith("[store] https://play.google.com/store/apps/details?id=com."));

            // Choosing Home from the menu opens a new Home, and the test expects the update popup
            // to appear again.
            OpenItem<HomePage>("en", "Home", null);
            AppScreen.WaitForPopup<UpdateAppPopUp>();
            // The store lines are counted before No, so the equality at 157 proves No added none.
            int stores = AppScreen.Toasts.Count(l => l.StartsWith("[store]"));
            AppScreen.TapText("No");
            AppScreen.Until(() => AppScreen.Popup == null, "the update popup to close");
            Assert.Equal(stores, AppScreen.Toasts.Count(l => l.StartsWith("[store]")));
        }

        // The header and the nine items, in each language.
        [Theory]
        [InlineData("en", "App Version : ", "Home", "About Us", "Contact Us", "Share", "Rate", "Privacy", "Follow Us", "Language", "LogOut")]
        [InlineData("ar", "رقم الإصدار : ", "الصفحة الرئيسية", "عن لايف ستايل", "تواصل معنا", "مشاركة", "تقييم", "الخصوصية", "تابعنا", "اللغة", "خروج")]
        public void MenuShowsTheUserAndEveryItem(string language, string version, params string[] titles)
        {
            StartHome(language);

            var menu = OpenMenu(language);

            Assert.Equal("Sara", menu.FindByName<Label>("userName").Text);
            Assert.Equal(ApiService.ImageUrl + "Images/sara.png", ((UriImageSource)menu.FindByName<CachedImage>("myProfileImage").Source).Uri.ToString());
            // The label joins the language's prefix and the installed version reported by
            // Plugin.LatestVersion.
            Assert.Equal(version + Plugin.LatestVersion.CrossLatestVersion.Current.InstalledVersionNumber, menu.FindByName<Label>("appVersion").Text);
            // The comparison is by array, so the titles must appear in this order.
            Assert.Equal(titles, MenuTitles(menu, language));
            Assert.Equal(180, menu.WidthRequest);
        }

        // Each item leads where MenuList_ItemTapped says, in English and in Arabic.
        [Theory]
        [InlineData("Home", "الصفحة الرئيسية", typeof(HomePage))]
        [InlineData("About Us", "عن لايف ستايل", typeof(AboutLifeStylePage))]
        [InlineData("Contact Us", "تواصل معنا", typeof(ContactUsPage))]
        [InlineData("Privacy", "الخصوصية", typeof(PrivacyPage))]
        [InlineData("Follow Us", "تابعنا", typeof(FollowUsPage))]
        [InlineData("Language", "اللغة", typeof(SettingPage))]
        [InlineData("LogOut", "خروج", typeof(LoginPage))]
        public void MenuItemOpensItsPage(string english, string arabic, Type page)
        {
            // Both languages run within one test case, each after a fresh StartHome.
            foreach (var language in new[] { "en", "ar" })
            {
                var home = StartHome(language);
                var menu = OpenMenu(language);

                AppScreen.TapText(language == "en" ? english : arabic);

                // For Home, the type alone would match the starting page, so a different instance
                // from the one StartHome returned is also required.
                AppScreen.Until(() => AppScreen.Page.GetType() == page && AppScreen.Page != home, page.Name);
                // Choosing an item also closes the menu.
                Assert.False(menu.IsVisible);
            }
        }

        // Online the share sheet or the browser gets the store address; offline the toast.
        [Theory]
        [InlineData("Share", "[share]  | Lifestyle App | " + StoreUrl)]
        [InlineData("Rate", "[browser] " + StoreUrl)]
        public void ShareAndRateNeedTheInternet(string item, string line)
        {
            StartHome("en");
            // Override = true stands for being online and false for offline, as the two halves of
            // this test show.
            Plugin.Connectivity.ConnectivityImplementation.Override = true;
            OpenMenu("en");
            AppScreen.TapText(item);
            AppScreen.Until(() => AppScreen.Toasts.Contains(line), line);

            Plugin.Connectivity.ConnectivityImplementation.Override = false;
            // The menu is opened again for the offline tap, which must show the toast and add no
            // second share or browser line, so the count stays at one.
            OpenMenu("en");
            AppScreen.TapText(item);
            AppScreen.WaitToast("تأكد من وجود إنترنت");
            Assert.Equal(1, AppScreen.Toasts.Count(l => l == line));
            // The offline tap still closes the menu.
            Assert.False(((HomePage)AppScreen.Page).SlideMenu.IsVisible);
        }

        // The information pages show the server's text.
        [Theory]
        [InlineData("About Us", "عن لايف ستايل", "AboutStack", "<h3>About LifeStyle</h3>")]
        [InlineData("Privacy", "الخصوصية", "ContentStack", "<h3>Privacy</h3>")]
        public void InfoPageShowsTheServersText(string english, string arabic, string stack, string start)
        {
            StartHome("en");

            // OpenItem<Page> accepts any page type, because About Us and Privacy are different
            // classes.
            OpenItem<Page>("en", english, arabic);

            // Only the opening heading of the server text is fixed, so only the start is compared.
            Assert.StartsWith(start, WebText(stack));
        }

        // The information pages with a server that holds no texts and no contacts.
        [Fact]
        public void InfoPagesWithNothingOnTheServer()
        {
            StartHome("en");
            // Every call made inside the action goes to a server whose data file holds an empty
            // JSON object.
            WithEmptyBackend(() =>
            {
                OpenItem<AboutLifeStylePage>("en", "About Us", null);
                // With no text on the server, the page shows this fallback as the WebView's HTML.
                Assert.Equal("No Content Available", WebText("AboutStack"));
                // left_back returns to Home, so the next OpenItem finds the menu icon.
                AppScreen.TapText("left_back");
                AppScreen.WaitFor<HomePage>();

                OpenItem<PrivacyPage>("en", "Privacy", null);
                Assert.Equal("No Content Available", WebText("ContentStack"));
                AppScreen.TapText("left_back");
                AppScreen.WaitFor<HomePage>();

                OpenItem<FollowUsPage>("en", "Follow Us", null);
                // With no contacts, the whole English contact block is hidden instead of being
                // shown empty.
                AppScreen.Until(() => !AppScreen.Find<StackLayout>("englishMoreData").IsVisible, "the contact rows to hide");
            });
        }

        // Each contact row the server holds; a tap opens its address.
        [Fact]
        public void FollowUsShowsAndOpensEachContact()
        {
            StartHome("en");
            OpenItem<FollowUsPage>("en", "Follow Us", null);
            // The labels' Text stays null until the contacts arrive; LinkedIn's is the one waited
            // on.
            AppScreen.Until(() => AppScreen.Find<Label>("englishLinkedIn").Text != null, "the contact rows");

            // These values come from the test back-end's usual data, not from the app.
            Assert.Equal("+1 555-0100", AppScreen.Find<Label>("englishPhone").Text);
            Assert.Equal("support@example.com", AppScreen.Find<Label>("englishEmail").Text);
            var links = new[]
            {
                ("englishWebsite", "https://www.example.com/lifestyle"), ("englishFacebook", "https://www.example.com/lifestyle/facebook"),
                ("englishInstgram", "https://www.example.com/lifestyle/instagram"), ("englishTwitter", "https://www.example.com/lifestyle/twitter"),
                ("englishLinkedIn", "https://www.example.com/lifestyle/linkedin"),
            };
            // Each row must show its address, and a tap must log "[browser] " followed by that
            // same address.
            foreach (var (label, url) in links)
            {
                Assert.Equal(url, AppScreen.Find<Label>(label).Text);
                AppScreen.Tap(label);
                AppScreen.Until(() => AppScreen.Toasts.Contains("[browser] " + url), "the browser on " + url);
            }
        }

        // While the contacts are still loading (a server that never answers), a tap on a row
        // opens nothing and the page stays.
        [Fact]
        public void FollowUsRowsOpenNothingBeforeTheContactsLoad()
        {
            StartHome("en");
            // Port 0 lets the system pick a free port. The listener is started but never accepts
            // or replies, so the app's request stays pending and the page remains in its loading
            // state.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            string url = Environment.GetEnvironmentVariable("LIFESTYLE_API_URL");
            try
            {
                // The chosen port is read back from LocalEndpoint after Start.
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", $"http://127.0.0.1:{((IPEndPoint)silent.LocalEndpoint).Port}/");
                OpenItem<FollowUsPage>("en", "Follow Us", null);

                foreach (var label in new[] { "englishWebsite", "englishFacebook", "englishInstgram", "englishTwitter", "englishLinkedIn" })
                    AppScreen.Tap(label);

                // This fixed pause can only show that no browser line arrived within half a
                // second.
                System.Threading.Thread.Sleep(500);
                Assert.DoesNotContain(AppScreen.Toasts, l => l.StartsWith("[browser]"));
                Assert.IsType<FollowUsPage>(AppScreen.Page);
            }
            finally
            {
                // The earlier URL is restored before the listener stops, so later tests are not
                // left pointing at a dead port.
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", url);
                silent.Stop();
            }
        }

        // The message reaches the server and Home comes back; an empty subject is refused.
        [Fact]
        public void ContactUsSendsTheMessage()
        {
            StartHome("en");
            OpenItem<ContactUsPage>("en", "Contact Us", null);
            // The form is pre-filled from the stored user's UserName and Email.
            Assert.Equal("sara", AppScreen.Find<Entry>("Name").Text);
            Assert.Equal("sara@example.com", AppScreen.Find<Entry>("Email").Text);
            AppScreen.Type("Body", "The water reminder is late");

            // The Subject is still empty here, so Send is refused and the page stays.
            AppScreen.TapText("Send");
            AppScreen.WaitToast("Fill All Fields Please");
            Assert.IsType<ContactUsPage>(AppScreen.Page);

            AppScreen.Type("Subject", "Reminder");
            AppScreen.TapText("Send");

            AppScreen.WaitToast("Message Sent Successfully");
            AppScreen.WaitFor<HomePage>();
            // The back-end prints the message as "from name <email>: subject: body", and the
            // harness waits for that line on the server's output.
            AppScreen.WaitServerLine("Support message from sara <sara@example.com>: Reminder: The water reminder is late");
        }

        // A second back-end whose data file is empty, for the duration of the action.
        static void WithEmptyBackend(Action action)
        {
            // The data file is created per call and deleted in finally.
            string file = Path.GetTempFileName();
            // An empty JSON object stands for a data file holding no texts and no contacts.
            File.WriteAllText(file, "{}");
            string url = Environment.GetEnvironmentVariable("LIFESTYLE_API_URL");
            // Backend(0) supplies the start info for a back-end process; its actual address is
            // read from its output below.
            var start = AppScreen.Backend(0);
            start.Environment["LIFESTYLE_BACKEND_DATA_FILE"] = file;
            // using var disposes the process at the end of the method, after the finally block has
            // killed it.
            using var server = Process.Start(start);
            try
            {
                string line;
                // Reads the server's output until the line announcing its address. If the stream
                // ends first, line is null and the assert fails.
                while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("Now listening on: "))
                {
                }
                Assert.NotNull(line);
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", line.Substring(line.IndexOf("http")).Trim() + "/");
                action();
            }
            finally
            {
                // The order is: restore the URL, stop the server, then delete its data file.
                Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", url);
                server.Kill();
                File.Delete(file);
            }
        }
    }
}
