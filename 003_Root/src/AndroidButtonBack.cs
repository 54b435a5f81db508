/*
 * Turns the Escape key, which Unity reports for the Android back key, into a click on this
 * object's Button, or failing that on its ButtonHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidButtonBack : MonoBehaviour {

    Button Button;
	ButtonHandler ButtonHandler;

	void Awake()
	{
		Button = GetComponent<Button>();
		ButtonHandler = GetComponent<ButtonHandler>();
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			GoBack();
		}
	}

	void GoBack() {
		if (Button) {
			Button.onClick.Invoke();
		}
		else if (ButtonHandler) {
			ButtonHandler.OnClickEvent.Invoke();
		}
	}
}
