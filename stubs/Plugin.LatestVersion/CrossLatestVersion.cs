// Stands in for the Plugin.LatestVersion package (CrossLatestVersion.Current, ILatestVersion): the
// installed version is the app assembly's, the store's version is the setting
// LIFESTYLE_STORE_VERSION (the installed version when unset), and opening the store prints its address.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Plugin.LatestVersion.Abstractions;

namespace Plugin.LatestVersion.Abstractions
{
    public interface ILatestVersion
    {
        string InstalledVersionNumber { get; }
        Task<bool> IsUsingLatestVersion();
        Task OpenAppInStore();
    }
}

namespace Plugin.LatestVersion
{
    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new LatestVersionImplementation();
    }

    public class LatestVersionImplementation : ILatestVersion
    {
        public const string StoreVersionVariable = "LIFESTYLE_STORE_VERSION";
        private const string AppAssemblyName = "LifeStyle";

        /// <summary>
        /// Taken from the app assembly's version, as three parts, or two when it has no build
        /// number. The package instead reads the version name the app was installed with.
        /// </summary>
        public string InstalledVersionNumber
        {
            get
            {
                var version = AppAssembly()?.GetName().Version ?? new Version(1, 0, 0);
                return version.Build >= 0 ? version.ToString(3) : version.ToString(2);
            }
        }

        public string StoreVersionNumber
        {
            get
            {
                var store = Environment.GetEnvironmentVariable(StoreVersionVariable);
                return string.IsNullOrWhiteSpace(store) ? InstalledVersionNumber : store.Trim();
            }
        }

        public Task<bool> IsUsingLatestVersion()
        {
            string installed = InstalledVersionNumber;
            string store = StoreVersionNumber;
            if (Version.TryParse(Normalize(installed), out var a) && Version.TryParse(Normalize(store), out var b))
            {
                return Task.FromResult(a >= b);
            }
            return Task.FromResult(string.Equals(installed, store, StringComparison.OrdinalIgnoreCase));
        }

        public Task OpenAppInStore()
        {
            string name = AppAssembly()?.GetName().Name ?? AppAssemblyName;
            Console.Out.WriteLine("[store] https://play.google.com/store/apps/details?id=com." + name);
            Console.Out.Flush();
            return Task.CompletedTask;
        }

        // The app is a library, so the entry assembly is only the fallback.
        private static Assembly AppAssembly()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => a.GetName().Name == AppAssemblyName)
                ?? Assembly.GetEntryAssembly();
        }

        // "2" and "2.1" compare like "2.0" and "2.1.0".
        private static string Normalize(string version)
        {
            return version.Contains(".") ? version : version + ".0";
        }
    }
}
