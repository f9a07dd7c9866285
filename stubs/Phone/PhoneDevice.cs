// Stands in for the phone itself (what MainActivity or AppDelegate does for Xamarin.Forms): it
// sets up the platform stand-ins, starts the app, shows its pages and has a Back key.
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class PhoneDevice
    {
        private static PhonePlatformServices services;
        private static Application app;
        private static PhoneScreen screen;
        private static Page leavingMainPage;

        public static int ScreenWidth { get; private set; }

        public static int ScreenHeight { get; private set; }

        // What the screen shows: the top modal page, else the MainPage (popups aside).
        public static Page CurrentPage => screen?.CurrentPage ?? Application.Current?.MainPage;

        // Call before the app is made: Application's constructor reads the system resources.
        public static void Init(int width = 360, int height = 640)
        {
            ScreenWidth = width;
            ScreenHeight = height;
            if (services == null)
            {
                services = new PhonePlatformServices();
                Device.PlatformServices = services;
            }
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
            Device.Info = new PhoneDeviceInfo(width, height);
            Device.SetIdiom(TargetIdiom.Phone);
        }

        public static void Start(Application application)
        {
            if (application == null)
            {
                throw new ArgumentNullException(nameof(application));
            }
            if (services == null)
            {
                Init();
            }
            if (app != null)
            {
                app.PropertyChanging -= OnAppPropertyChanging;
                app.PropertyChanged -= OnAppPropertyChanged;
            }
            app = application;
            screen = new PhoneScreen(application);
            Application.Current = application;
            application.NavigationProxy.Inner = screen;
            application.PropertyChanging += OnAppPropertyChanging;
            application.PropertyChanged += OnAppPropertyChanged;
            application.SendStart();
            CurrentPage?.SendAppearing();
        }

        // The hardware Back key, for the top popup when one is open, else for the page. True when it
        // was handled; false means a phone would leave the app.
        // Page's own handling pops a modal page and needs a SynchronizationContext, as a phone's
        // main thread has; a plain one is lent for the call when the caller has none.
        public static bool BackButton()
        {
            Page page = (Page)PopupNavigation.Instance.PopupStack.LastOrDefault() ?? CurrentPage;
            if (page == null)
            {
                return false;
            }
            SynchronizationContext before = SynchronizationContext.Current;
            if (before == null)
            {
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            }
            try
            {
                return page.SendBackButtonPressed();
            }
            finally
            {
                if (before == null)
                {
                    SynchronizationContext.SetSynchronizationContext(null);
                }
            }
        }

        private static void OnAppPropertyChanging(object sender, Xamarin.Forms.PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                leavingMainPage = ((Application)sender).MainPage;
            }
        }

        private static void OnAppPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage) && sender == app)
            {
                Page previous = leavingMainPage;
                leavingMainPage = null;
                screen.ShowMainPage(previous);
            }
        }
    }
}
