/*
 * Keeps the device screen from sleeping once this component wakes.
 */
using UnityEngine;

public class SmartphoneHandler : MonoBehaviour 
{
    void Awake () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
