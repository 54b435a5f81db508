/*
 * Holds the match settings as a singleton read by the view code. Start sets PlayReal on and the
 * classic game type, then restores the extension and hard AI flags from DataManager. The setters
 * for extension, alternative portraits and hard AI also save their value; the other setters only
 * change the field.
 */
using UnityEngine;

public class GameParams : Singleton<GameParams>
{
    public bool UsePlayReal;
    public bool PlayRealQuickGame;

    public int NbPlayersTotal;
    public e_GameType GameType;
    public e_JoinGameFrom JoinGameFrom;
    public bool UseExtension;
    public bool UseHardIA;
    public bool UseTutorial;
    /// <summary>
    /// Read by BoardView to swap deck back textures; saved under ALTERNATE_PORTRAIT.
    /// </summary>
    public bool AlternativeCards;

    public GameParams() { }
	// Use this for initialization
	void Start () 
    {
        // These assignments replace any values set in the inspector each time Start runs.
        UsePlayReal =true;
        GameType = e_GameType.Classic;
        LoadGameInformations();
	}

    public void SetUsePlayReal(bool _enable)
    {
        UsePlayReal = _enable;
    }

    public void SetNbPlayersTotal(int _amount)
    {
        NbPlayersTotal = _amount;
    }

    public void SetUseExtension(bool _enable)
    {
        UseExtension = _enable;
        Singleton<DataManager>.Get.SaveGameInfo(e_GameInformations.USE_EXTENSION, _enable);
    }

    public void SetUseAlternativePortrait(bool _enable)
    {
        AlternativeCards = _enable;
        Singleton<DataManager>.Get.SaveGameInfo(e_GameInformations.ALTERNATE_PORTRAIT, _enable);
    }

    public void SetUseHardIA(bool _enable)
    {
        UseHardIA = _enable;
        Singleton<DataManager>.Get.SaveGameInfo(e_GameInformations.USE_HARD_IA, _enable);
    }

    public void SetGameType(e_GameType _eGameType)
    {
        GameType = _eGameType;
    }

    public void SetUseTuto(bool _enable)
    {
        UseTutorial = _enable;
    }

    /// <summary>
    /// Only the extension and hard AI flags are loaded here, and going through the setters writes
    /// each loaded value straight back to DataManager.
    /// </summary>
    private void LoadGameInformations()
    {
        SetUseExtension(Singleton<DataManager>.Get.LoadGameInfo(e_GameInformations.USE_EXTENSION));
        SetUseHardIA(Singleton<DataManager>.Get.LoadGameInfo(e_GameInformations.USE_HARD_IA));
    }
}
