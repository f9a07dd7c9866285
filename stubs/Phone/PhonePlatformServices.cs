// Stands in for the platform services Android or iOS hand Xamarin.Forms (Device.PlatformServices):
// the main thread is whoever calls, timers are real timers, and opening an address prints it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    internal class PhonePlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();
        private static readonly HashSet<Timer> Timers = new HashSet<Timer>();

        /// <summary>
        /// A fixed false, so callers never hand work to another thread, whereas Android answers
        /// true on any thread other than the main looper's.
        /// </summary>
        public bool IsInvokeRequired => false;

        /// <summary>
        /// A fixed Light, whereas a phone reports its current system theme, which may be Dark.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        // There is no separate UI thread: the action runs at once, on the caller's thread.
        public void BeginInvokeOnMainThread(Action action)
        {
            action();
        }

        public Ticker CreateTicker()
        {
            return new PhoneTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            using (var sha = SHA256.Create())
            {
                return Hex(sha.ComputeHash(Encoding.UTF8.GetBytes(input)));
            }
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 14;
                case NamedSize.Header: return 22;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            if (uri.IsFile)
            {
                return File.OpenRead(uri.LocalPath);
            }
            var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                response.Dispose();
                return null;
            }
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            // A folder under the machine's temp path stands in for the application's isolated
            // storage, which Android's services wrap.
            return new PhoneStorage(Path.Combine(Path.GetTempPath(), "Phone.UserStore"));
        }

        public void OpenUriAction(Uri uri)
        {
            Console.Out.WriteLine("[open] " + uri);
            Console.Out.Flush();
        }

        // Calls the callback every interval until it returns false, as Device.StartTimer promises.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // Each tick runs on a thread-pool thread, not on the main thread where a phone runs
            // Device.StartTimer callbacks.
            timer = new Timer(_ =>
            {
                bool again;
                try
                {
                    again = callback();
                }
                catch (Exception e)
                {
                    // A throwing callback is only written to the error stream and stops this
                    // timer, rather than surfacing as an unhandled exception.
                    Console.Error.WriteLine("[timer] " + e);
                    again = false;
                }
                lock (Timers)
                {
                    if (again && Timers.Contains(timer))
                    {
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                        return;
                    }
                    Timers.Remove(timer);
                }
                timer.Dispose();
            });
            lock (Timers)
            {
                Timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        public void QuitApplication()
        {
        }

        // Nothing is drawn, so native views measure nothing.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(new Size(0, 0));
        }

        private static string Hex(byte[] bytes)
        {
            var text = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                text.Append(b.ToString("x2"));
            }
            return text.ToString();
        }
    }

    // The frame clock behind Xamarin.Forms animations: a signal about every 16 ms while enabled.
    internal class PhoneTicker : Ticker
    {
        private readonly object gate = new object();
        private Timer timer;

        protected override void EnableTimer()
        {
            lock (gate)
            {
                if (timer == null)
                {
                    timer = new Timer(_ => SendSignals(), null, 16, 16);
                }
            }
        }

        protected override void DisableTimer()
        {
            lock (gate)
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }

    // The app's private storage: a folder on this machine.
    internal class PhoneStorage : IIsolatedStorageFile
    {
        private readonly string root;

        public PhoneStorage(string root)
        {
            this.root = root;
            Directory.CreateDirectory(root);
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Full(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Full(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        private string Full(string path)
        {
            return Path.Combine(root, path);
        }
    }
}
