// Stand-in for the online SDK's com.zenmerix.game.push types (device kinds; the rest are serializer keys only).
namespace com.zenmerix.game.push
{
    public class Devices
    {
        public enum Type
        {
            IPHONE
        }
    }

    public class Device { }
    public class DeviceType { }
    public class Notification { }
    public class PushToDevice { }
    public class Error { }
    public class RegisterPushObject { }
    public class PushObjectRegistration { }
    public class UnregisterPushObject { }
    public class PushObjectUnregistered { }
    public class EnablePushNotification { }
    public class PushRegistration { }
    public class PushContext { }
    public class SteamPushRegistration { }
    public class SteamPushContext { }
    public class TokenMessage { }
    public class InvalidTokenMessage { }
    public class TokenChangedMessage { }
}
