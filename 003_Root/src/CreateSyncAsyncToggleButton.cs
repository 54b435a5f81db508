/*
 * Each toggle button holds a fixed isSync choice and pushes the matching game mode to
 * PanelCreateController when clicked.
 */
using UnityEngine;
using com.zenmerix.async;

public class CreateSyncAsyncToggleButton : MonoBehaviour
{
    public PanelCreateController controller;
    public bool isSync;

    public void ToggleMode()
    {
        controller.ChangeMode((isSync==true?GameConfiguration.GameMode.SYNCHRONOUS : GameConfiguration.GameMode.ASYNCHRONOUS));
    }
}
