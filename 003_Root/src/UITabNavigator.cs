/*
 * Tab moves selection to the selectable below the current one, and Shift+Tab to the one above.
 * When there is none, selection wraps to the EventSystem's first selected object. Input fields
 * also get a simulated click so the caret appears.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITabNavigator : MonoBehaviour
{
    EventSystem system;

    void Start()
    {
        // Caches the EventSystem active at Start; a later replacement is not picked up.
        system = EventSystem.current;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // With nothing selected, Tab does nothing, so a first selection must come from a click
            // or firstSelectedGameObject.
            if (system.currentSelectedGameObject == null)
                return;

            // Uses the explicit or automatic Up/Down navigation of the current Selectable, so tab
            // order follows that layout.
            Selectable next = (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) ? system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp() : system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();

            if (next != null)
            {
                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                    inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret

                system.SetSelectedGameObject(next.gameObject);
            }
            else
            {
                system.SetSelectedGameObject(system.firstSelectedGameObject);
            }
        }
    }
}
