// Stand-in for Com.OneSignal (not served here): a plain stand-in for the push service. It keeps
// the handler it is given and shows on the console that push was started; no notification comes.
using System;

namespace Com.OneSignal.Abstractions
{
    public class OSNotificationOpenedResult
    {
    }
}

namespace Com.OneSignal
{
    using Com.OneSignal.Abstractions;

    public class OneSignal
    {
        string appId;
        Action<OSNotificationOpenedResult> notificationOpened;

        public static OneSignal Current { get; } = new OneSignal();

        public OneSignal StartInit(string appId)
        {
            this.appId = appId;
            return this;
        }

        public OneSignal HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
        {
            notificationOpened = handler;
            return this;
        }

        public void EndInit()
        {
            Console.WriteLine($"[OneSignal] started: {appId}, opened notifications handled: {notificationOpened != null}");
        }
    }
}
