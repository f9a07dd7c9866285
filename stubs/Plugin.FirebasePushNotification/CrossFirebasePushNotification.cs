// Stands in for the Plugin.FirebasePushNotification package (CrossFirebasePushNotification.Current,
// Token, OnTokenRefresh): the device token is made once per run, when first asked for, and
// OnTokenRefresh reports that moment, as Firebase does when it hands out a new token.
using System;

namespace Plugin.FirebasePushNotification
{
    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);

    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public interface IFirebasePushNotification
    {
        string Token { get; }
        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new FirebasePushNotificationImplementation();
    }

    public class FirebasePushNotificationImplementation : IFirebasePushNotification
    {
        private readonly object gate = new object();
        private string token;

        public string Token
        {
            get
            {
                string made = null;
                lock (gate)
                {
                    if (token == null)
                    {
                        token = made = Guid.NewGuid().ToString("N");
                    }
                }
                if (made != null)
                {
                    OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(made));
                }
                return token;
            }
        }

        public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
    }
}
