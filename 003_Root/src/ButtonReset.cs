/*
 * Switches a button between a pressed state, where its EventTrigger and optional Button are
 * disabled and only Hover shows, and a normal state showing Background and Exit. Setting IsPressed
 * repaints at once, and OnEnable reapplies the stored state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonReset : MonoBehaviour
{
    public Button Button;
    public EventTrigger EventTrigger;

    private bool isPressed;
    public bool IsPressed
    {
        get { return isPressed; }
        set
        {
            isPressed = value;
            Refresh();
        }
    }

    public GameObject Background;
    public GameObject Exit;
    public GameObject Hover;

    public void Awake()
    {
        // Falls back to an EventTrigger on the same object; Refresh uses it without a null check.
        if (EventTrigger == null)
        {
            EventTrigger = GetComponent<EventTrigger>();
        }
    }

    void OnEnable()
    {
        Refresh();
    }

    void Refresh()
    {
        if (isPressed)
        {
            EventTrigger.enabled = false;
            if (Button != null)
            {
                Button.enabled = false;
            }
            Background.SetActive(false);
            Exit.SetActive(false);
            Hover.SetActive(true);
        }
        else
        {
            EventTrigger.enabled = true;
            if (Button != null)
            {
                Button.enabled = true;
            }
            Background.SetActive(true);
            Exit.SetActive(true);
            Hover.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the normal visuals on disable but leaves isPressed as it is, so OnEnable brings back
    /// the pressed look if it was set.
    /// </summary>
    void OnDisable()
    {
        Background.SetActive(true);
        Exit.SetActive(true);
        Hover.SetActive(false);
    }
}
