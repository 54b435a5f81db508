using UnityEngine;

public class PublicPrivateButton : MonoBehaviour {

    public PanelCreateController controller;

    public bool isPublic;

    // Toggle visibility of room to create
    public void ToggleMode()
    {
        // Each button carries its own isPublic flag set in the Inspector. Two instances share this
        // one script.
        controller.ChangeVisibility(isPublic);
    }
}
