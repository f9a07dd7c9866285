// Stands in for the Acr.UserDialogs package (UserDialogs.Instance, IUserDialogs): toasts and the
// loading indicator are printed as lines on standard output, which plays the phone's screen.
using System;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
        IDisposable Loading(string title = null);
        void ShowLoading(string title = null);
        void HideLoading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();
    }

    public class UserDialogsImpl : IUserDialogs
    {
        // The toast goes away by itself on a phone; here it is a line that stays on the screen.
        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            Print(title);
            return new Hider(null);
        }

        // Shows the indicator; disposing the result hides it.
        public IDisposable Loading(string title = null)
        {
            ShowLoading(title);
            return new Hider(HideLoading);
        }

        public void ShowLoading(string title = null)
        {
            Print("[loading] " + title);
        }

        // Hiding prints nothing: the indicator's line is simply no longer current.
        public void HideLoading()
        {
        }

        private static void Print(string line)
        {
            lock (Console.Out)
            {
                Console.Out.WriteLine(line);
                Console.Out.Flush();
            }
        }

        private sealed class Hider : IDisposable
        {
            private Action hide;

            public Hider(Action hide)
            {
                this.hide = hide;
            }

            public void Dispose()
            {
                hide?.Invoke();
                hide = null;
            }
        }
    }
}
