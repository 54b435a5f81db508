// Stand-in for the OneSignal push SDK's OneSignal class: keeps the app id, handler and display option.
public class OneSignal
{
    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification,
    }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; } = OSInFocusDisplayOption.InAppAlert;

    public static string AppId { get; private set; }
    public static bool Initialized { get; private set; }

    /// <summary>The handler given at init; a test opens a notification by calling it.</summary>
    public static NotificationOpened NotificationOpenedHandler { get; private set; }

    public static UnityBuilder StartInit(string appId)
    {
        return new UnityBuilder(appId);
    }

    public class UnityBuilder
    {
        private readonly string appId;
        private NotificationOpened notificationOpened;

        internal UnityBuilder(string appId)
        {
            this.appId = appId;
        }

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            notificationOpened = handler;
            return this;
        }

        public void EndInit()
        {
            AppId = appId;
            NotificationOpenedHandler = notificationOpened;
            Initialized = true;
        }
    }
}
