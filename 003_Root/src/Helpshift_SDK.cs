/*
 * Installs the Helpshift support SDK when the component starts. On request it logs a
 * screen-display event, then opens a support conversation.
 */
using UnityEngine;
using Helpshift;

public class Helpshift_SDK : MonoBehaviour
{
	HelpshiftSdk help;

	void Start()
	{
		help = HelpshiftSdk.getInstance();

        help.install (
			@"YOUR_HELPSHIFT_API_KEY",
			@"YOUR_HELPSHIFT_DOMAIN",
			@"YOUR_HELPSHIFT_APP_ID");

	}

	public void ShowFAQ()
	{
		// Recorded as a move from "menu" to "customer_support".
		Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("screen_display", "menu", "customer_support", "not_applicable", 0, "customer_support", string.Empty, 0, "not_applicable").GetDico());
		help = HelpshiftSdk.getInstance();
        help.showConversation ();
    }
}
