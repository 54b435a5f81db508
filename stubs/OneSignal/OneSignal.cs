// Stand-in for the OneSignal push SDK's OneSignal class: keeps the app id and handler it is given.
public class OneSignal
{
    public enum OSInFocusDisplayOption
    {
        InAppAlert,
        Notification,
    }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; } = OSInFocusDisplayOption.InAppAlert;

    private static string appId;
    private static NotificationOpened notificationOpenedHandler;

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

        /// <summary>
        /// This only stores the app id and handler, whereas the OneSignal SDK starts up and
        /// registers for push here.
        /// </summary>
        public void EndInit()
        {
            OneSignal.appId = appId;
            notificationOpenedHandler = notificationOpened;
        }
    }
}
