using UnityEngine;

public class OneSignal_SDK : MonoBehaviour {
	void Start()
	{ 
		// Opening a notification is logged as an app_boot with launch_method "notification".
		OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
			.HandleNotificationOpened(HandleNotificationOpened)
			.EndInit();

        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
	}

	// Called when a notification is opened.
	// The name of the method can be anything as long as the signature matches.
	// Method must be static or this object should be marked as DontDestroyOnLoad
	
	private static void HandleNotificationOpened(OSNotificationOpenedResult result) {

        // Static, so it does not depend on this object still existing when the notification is
        // opened.
        Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.APP_BOOT, Singleton<Amplitude_SDK>.Get.CreateAppBoot("app_boot", "notification", "none").GetDico());
    }
}
