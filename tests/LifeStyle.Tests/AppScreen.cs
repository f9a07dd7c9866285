/*
 * Runs the app in-process against a locally started back-end and gives tests a way to drive and
 * inspect the screen. The back-end process is started once and shared for the rest of the run.
 * Each Start resets per-test state: a new database path, cleared environment overrides and popups,
 * reset App statics and an emptied toast list. Console output is captured line by line as Toasts,
 * and the server's standard output is captured separately. Lookup helpers search the top popup,
 * the open slide menu and the page, and Until polls with a timeout. All of this is static and
 * process-wide, which is why test parallelization is disabled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LifeStyle;
using LifeStyle.Models;
using Phone;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SlideOverKit;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LifeStyle.Tests
{
    /// <summary>
    /// The app as the example starts it: the phone, a fresh database, `new App()`, the back-end
    /// stand-in on 127.0.0.1; and a finger on the screen. Toasts and the server's lines are kept.
    /// </summary>
    public static class AppScreen
    {
        /// <summary>
        /// Receives everything the app writes to Console, which StartServer redirects here.
        /// </summary>
        static readonly Lines toasts = new Lines();
        static readonly Lines serverOutput = new Lines();
        /// <summary>
        /// Null until the first Start; it is never replaced afterwards.
        /// </summary>
        static Process server;

        /// <summary>
        /// Returns a copy taken under the writer's lock, so callers can enumerate it while new
        /// lines arrive.
        /// </summary>
        public static List<string> Toasts => toasts.All;

        public static Page Page => PhoneDevice.CurrentPage;

        /// <summary>
        /// The topmost popup, or null when no popup is open.
        /// </summary>
        public static PopupPage Popup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// Starts the app with an empty database; with a language, as if it had been chosen.
        /// </summary>
        public static void Start(string language = null, Action<string> beforeStart = null)
        {
            StartServer();
            // A new GUID directory for each start gives every test an empty database file.
            Environment.SetEnvironmentVariable("LIFESTYLE_DB_PATH",
                Path.Combine(Path.GetTempPath(), "lifestyle-tests", Guid.NewGuid().ToString("N"), "app.db3"));
            // These overrides and statics may have been changed by an earlier test in the same
            // process, so each one is reset before the app is created.
            Environment.SetEnvironmentVariable("LIFESTYLE_GALLERY_PICK", null);
            Environment.SetEnvironmentVariable("LIFESTYLE_STORE_VERSION", null);
            Plugin.Connectivity.ConnectivityImplementation.Override = null;
            PopupNavigation.Instance.PopAllAsync();
            App.UserId = null;
            App.registerUserModel = new RegisterModel { QuestionSystems = new List<UserAnswer>() };
            if (language != null)
            {
                var setting = new AppSetting { language = language };
                // Storing the setting before the app exists makes the app open as if the language
                // had already been picked.
                Services.SqliteService.Insert(ref setting);
            }
            // Runs after the database path is set, so anything it inserts goes into this test's
            // fresh database.
            beforeStart?.Invoke(language);
            PhoneDevice.Init(360, 640);
            App.ScreenWidth = PhoneDevice.ScreenWidth;
            App.ScreenHeight = PhoneDevice.ScreenHeight;
            // Cleared just before the app starts, so toasts from earlier tests are not counted.
            // The server output is not cleared.
            toasts.Clear();
            PhoneDevice.Start(new App());
        }

        /// <summary>
        /// The named element on the screen: the top popup, the open slide menu, else the page.
        /// </summary>
        public static T Find<T>(string name) where T : Element
        {
            // Searched in order of what covers the screen: the top popup, then the slide menu,
            // then the page. The first scope that has the name wins, and null scopes are skipped.
            var scopes = new List<Element> { Popup, (Page as MenuContainerPage)?.SlideMenu, Page };
            var found = scopes.Where(s => s != null).Select(s => s.FindByName<T>(name)).FirstOrDefault(e => e != null);
            return found ?? throw new Xunit.Sdk.XunitException($"no {typeof(T).Name} '{name}' on {Page?.GetType().Name}");
        }

        public static void Tap(string name) => PhoneTouch.Tap(Find<Element>(name));

        public static void Type(string name, string text) => PhoneTouch.Enter(Find<Element>(name), text);

        /// <summary>
        /// Taps the visible button or list row that shows this text.
        /// </summary>
        public static void TapText(string text)
        {
            // Unlike Find, only one overlay is searched: the popup if one is open, otherwise the
            // slide menu. The page follows it.
            var roots = new Element[] { (Element)Popup ?? (Page as MenuContainerPage)?.SlideMenu, Page }.Where(r => r != null).ToArray();
            // Matches a description that ends with the text, or that has the text just before a "
            // |" column separator, as in a list row. The first match in tree order is tapped.
            var item = PhoneTouch.Items(roots).FirstOrDefault(e => PhoneTouch.Describe(e).EndsWith(text) || PhoneTouch.Describe(e).Contains(text + " |"));
            PhoneTouch.Tap(item ?? throw new Xunit.Sdk.XunitException($"'{text}' is not shown on {Page?.GetType().Name}"));
        }

        /// <summary>
        /// Waits until the screen shows a page of type T and returns it.
        /// </summary>
        public static T WaitFor<T>() where T : Page
        {
            Until(() => Page is T, "page " + typeof(T).Name);
            return (T)Page;
        }

        public static T WaitForPopup<T>() where T : PopupPage
        {
            Until(() => Popup is T, "popup " + typeof(T).Name);
            return (T)Popup;
        }

        public static void WaitToast(string text) => Until(() => Toasts.Contains(text), "toast '" + text + "'");

        public static string WaitServerLine(string start)
        {
            Until(() => serverOutput.All.Any(l => l.Contains(start)), "server line '" + start + "'");
            // Returns the newest matching line, so a line repeated during the run yields the
            // latest one.
            return serverOutput.All.Last(l => l.Contains(start));
        }

        public static void Until(Func<bool> condition, string what, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            // Checks every 50 ms. When the time runs out, the error names what was awaited, the
            // current page and every toast so far.
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    throw new Xunit.Sdk.XunitException($"waited for {what}; the screen shows {Page?.GetType().Name}; toasts: {string.Join(" / ", Toasts)}");
                Thread.Sleep(50);
            }
        }

        static void StartServer()
        {
            // The back-end is started only once per test process; later Start calls reuse it.
            if (server != null)
                return;
            // From here on, Console writes go into the toasts list.
            Console.SetOut(toasts);
            int port = FreePort();
            server = Process.Start(Backend(port));
            server.OutputDataReceived += (s, e) => { if (e.Data != null) serverOutput.WriteLine(e.Data); };
            server.BeginOutputReadLine();
            // Kills the server when the test process exits; the exception raised when the process
            // has already ended is ignored.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch (InvalidOperationException) { } };
            // Every helper that reads this variable now reaches the server on the chosen port.
            Environment.SetEnvironmentVariable("LIFESTYLE_API_URL", $"http://127.0.0.1:{port}/");
            // The host prints "Now listening" once it accepts requests. Tests wait for that line
            // so the first request doesn't arrive too early.
            Until(() => serverOutput.All.Any(l => l.Contains("Now listening")), "the back-end to start");
        }

        /// <summary>
        /// The back-end stand-in built beside the tests, on 127.0.0.1 at this port (0: a free one).
        /// </summary>
        public static ProcessStartInfo Backend(int port)
        {
            // The name of the parent of the test output folder is taken as the build
            // configuration; for bin/Debug/net8.0/ that gives Debug.
            string configuration = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name;
            // Climbs five levels from the test output folder to a stubs directory, and selects the
            // back-end build with the same configuration name.
            string dll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/Backend/bin", configuration, "net10.0/Backend.dll"));
            return new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{port}")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(dll),
            };
        }

        /// <summary>
        /// A port on 127.0.0.1 that nothing listens on.
        /// </summary>
        public static int FreePort()
        {
            // Binding to port 0 makes the operating system assign an unused port. Stopping the
            // listener leaves that port with nothing listening on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A writer that keeps each line written to it.
        /// </summary>
        class Lines : TextWriter
        {
            readonly List<string> lines = new List<string>();
            readonly StringBuilder current = new StringBuilder();

            public override Encoding Encoding => Encoding.UTF8;

            /// <summary>
            /// Lines are appended from the server's output thread while tests read them, so each
            /// access locks the same list.
            /// </summary>
            public List<string> All { get { lock (lines) return lines.ToList(); } }

            public void Clear() { lock (lines) lines.Clear(); }

            public override void Write(char value)
            {
                lock (lines)
                {
                    // A line is stored only when its newline arrives, with any trailing carriage
                    // return removed; text after the last newline is not yet in All.
                    if (value == '\n')
                    {
                        lines.Add(current.ToString().TrimEnd('\r'));
                        current.Clear();
                    }
                    else
                        current.Append(value);
                }
            }
        }
    }
}
