/*
 * Invokes uEvent when Return or keypad Enter is pressed in the focused, non-empty TMP_InputField
 * on this object.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class TextMeshPro_OnSubmit : MonoBehaviour {

	TMP_InputField InputField;

	public UnityEvent uEvent;
	bool waitRelease;

	void Awake() {
		InputField = GetComponent<TMP_InputField>();
	}

	void OnGUI() {
		if (!waitRelease && InputField.isFocused && InputField.text != string.Empty)
		{
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
			{
				uEvent.Invoke();
				// OnGUI can run several times a frame, so one press fires only once until the key
				// is released.
				waitRelease = true;
			}		
			}
		if (waitRelease)
		{
			if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter))
			{
				waitRelease = false;
			}
		}
	}
}
