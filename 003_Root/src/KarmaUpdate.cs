/*
 * Button hook that sends its inspector-set karma value to the controller as the minimum karma.
 */
using UnityEngine;

public class KarmaUpdate : MonoBehaviour
{
    public int karma;
    public PanelCreateController controller;

    public void UpdateKarma()
    {
        controller.ChangeMinKarma(karma);
    }
}
