using UnityEngine;
using com.daysofwonder.async;

public class JoinSyncAsyncToggleButton : MonoBehaviour
{
    public PanelJoinController controller;

    public bool isSync;

    public void ToggleModeFilter()
    {
        // Each button's isSync flag, set per instance, selects which mode it filters on.
        controller.ChangeModeFilter(isSync ? GameConfiguration.GameMode.SYNC : GameConfiguration.GameMode.ASYNC);
    }
}
