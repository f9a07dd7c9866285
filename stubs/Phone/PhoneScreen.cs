// Stands in for the Android or iOS platform's navigation: it holds the app's modal stack, shows
// the page on top (OnAppearing) and hides the one it covers (OnDisappearing), as a phone does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Phone
{
    // Xamarin.Forms hands every page's PushModalAsync/PopModalAsync to the application's
    // NavigationProxy, which passes them to its Inner: this screen, set there as a platform does.
    internal class PhoneScreen : INavigation
    {
        private readonly Application app;
        // The app may navigate from any thread its awaits resume on.
        private readonly object gate = new object();
        private readonly List<Page> modals = new List<Page>();

        public PhoneScreen(Application app)
        {
            this.app = app;
        }

        public Page CurrentPage
        {
            get
            {
                lock (gate)
                {
                    return modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
                }
            }
        }

        public IReadOnlyList<Page> ModalStack
        {
            get
            {
                lock (gate)
                {
                    return modals.ToArray();
                }
            }
        }

        // Only a NavigationPage keeps a navigation stack; the screen itself has none.
        public IReadOnlyList<Page> NavigationStack => new Page[0];

        public Task PushModalAsync(Page page)
        {
            return PushModalAsync(page, true);
        }

        public Task PushModalAsync(Page page, bool animated)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            Page covered;
            lock (gate)
            {
                covered = CurrentPage;
                modals.Add(page);
            }
            covered?.SendDisappearing();
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            return PopModalAsync(true);
        }

        public Task<Page> PopModalAsync(bool animated)
        {
            Page popped;
            lock (gate)
            {
                if (modals.Count == 0)
                {
                    return Task.FromException<Page>(new InvalidOperationException("Can't pop modal without any modals pushed"));
                }
                popped = modals[modals.Count - 1];
                modals.RemoveAt(modals.Count - 1);
            }
            popped.SendDisappearing();
            CurrentPage?.SendAppearing();
            return Task.FromResult(popped);
        }

        // A new MainPage replaces everything on the screen, modal pages included.
        public void ShowMainPage(Page previous)
        {
            Page shown;
            lock (gate)
            {
                shown = modals.Count > 0 ? modals[modals.Count - 1] : previous;
                modals.Clear();
            }
            if (shown != null && shown != app.MainPage)
            {
                shown.SendDisappearing();
            }
            app.MainPage?.SendAppearing();
        }

        public Task PushAsync(Page page)
        {
            return PushAsync(page, true);
        }

        public Task PushAsync(Page page, bool animated)
        {
            throw NoNavigationPage("PushAsync");
        }

        public Task<Page> PopAsync()
        {
            return PopAsync(true);
        }

        public Task<Page> PopAsync(bool animated)
        {
            throw NoNavigationPage("PopAsync");
        }

        public Task PopToRootAsync()
        {
            return PopToRootAsync(true);
        }

        public Task PopToRootAsync(bool animated)
        {
            throw NoNavigationPage("PopToRootAsync");
        }

        public void InsertPageBefore(Page page, Page before)
        {
            throw NoNavigationPage("InsertPageBefore");
        }

        public void RemovePage(Page page)
        {
            throw NoNavigationPage("RemovePage");
        }

        private static InvalidOperationException NoNavigationPage(string what)
        {
            return new InvalidOperationException(what + " is not supported globally on Android, please use a NavigationPage.");
        }
    }
}
