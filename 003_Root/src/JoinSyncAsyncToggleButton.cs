/*
 * Button handler that passes its fixed mode to the join panel's filter: isSync true picks
 * SYNCHRONOUS and false picks ASYNCHRONOUS.
 */
using UnityEngine;
using com.zenmerix.async;

public class JoinSyncAsyncToggleButton : MonoBehaviour
{
    public PanelJoinController controller;

    public bool isSync;

    public void ToggleModeFilter()
    {
        controller.ChangeModeFilter(isSync ? GameConfiguration.GameMode.SYNCHRONOUS : GameConfiguration.GameMode.ASYNCHRONOUS);
    }
}
