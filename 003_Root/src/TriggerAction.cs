/*
 * Forwards Unity's mouse callbacks on this object's collider to UnityEvents set in the inspector,
 * for press, release, enter and exit. Setting isEnable to false silences all four without removing
 * listeners.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Unity sends OnMouse messages only to objects with a collider.
/// </summary>
[RequireComponent(typeof(Collider))]
public class TriggerAction : MonoBehaviour
{
    public UnityEvent OnMouseDownEvents;
    public UnityEvent OnMouseUpEvents;
    public UnityEvent OnMouseEnterEvents;
    public UnityEvent OnMouseExitEvents;
    public bool isEnable = true;

    void OnMouseDown()
    {
        if (isEnable)
        {
            OnMouseDownEvents.Invoke();
        }
    }

    void OnMouseUp()
    {
        if(isEnable)
        {
            OnMouseUpEvents.Invoke();
        }
    }

    void OnMouseEnter()
    {
        if (isEnable)
        {
            OnMouseEnterEvents.Invoke();
        }
    }

    void OnMouseExit()
    {
        if (isEnable)
        {
            OnMouseExitEvents.Invoke();
        }
    }
}
