// Stand-in for the Rg.Plugins.Popup package (not served by any registry here): the one popup
// stack of the app. A pushed popup appears (its OnAppearing runs) and a popped one disappears.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        private sealed class PopupStackNavigation : IPopupNavigation
        {
            private readonly List<PopupPage> stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => stack.AsReadOnly();

            /// <summary>
            /// In this stub the animate argument of all three calls is ignored and a popup appears
            /// or goes at once, whereas the package animates the change when animate is true.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                if (page == null)
                {
                    return Task.FromException(new ArgumentNullException(nameof(page)));
                }
                if (stack.Contains(page))
                {
                    return Task.FromException(new InvalidOperationException("The popup is already shown."));
                }
                // Code inside the popup may reach the app through its parent.
                if (Application.Current != null)
                {
                    page.Parent = Application.Current;
                }
                stack.Add(page);
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                if (stack.Count == 0)
                {
                    return Task.FromException(new InvalidOperationException("There is no popup to pop."));
                }
                Remove(stack[stack.Count - 1]);
                return Task.CompletedTask;
            }

            public Task PopAllAsync(bool animate = true)
            {
                while (stack.Count > 0)
                {
                    Remove(stack[stack.Count - 1]);
                }
                return Task.CompletedTask;
            }

            private void Remove(PopupPage page)
            {
                stack.Remove(page);
                page.SendDisappearing();
            }
        }
    }
}
