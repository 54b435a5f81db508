// Stand-in for the OneSignal push SDK's OSNotificationOpenedResult (the project reads no member of it).
public class OSNotificationOpenedResult
{
}
