/*
 * Simple setters for the player details panel's text fields; SetConnected chooses a localized
 * connected or disconnected label. PanelPlayersController also writes score and rank directly.
 */
using TMPro;
using UnityEngine;

public class PlayerDetailsController : MonoBehaviour {
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI connected;
    public TextMeshProUGUI nbGames;
    public TextMeshProUGUI score;
    public TextMeshProUGUI rank;
    public TextMeshProUGUI karma;

    public void SetPlayerName(string _playerName)
    {
        playerName.text = _playerName;
    }

    public void SetNbGames(string _nbGames)
    {
        nbGames.text = _nbGames;
    }

    public void SetScore(string _score)
    {
        score.text = _score;
    }

    public void SetRank(string _rank)
    {
        rank.text = _rank;
    }

    public void SetKarma(string _karma)
    {
        karma.text = _karma;
    }

    public void SetConnected(bool _connected)
    {

        // The localization keys are used exactly as written and must match the entries in the
        // localization table.
        connected.text = _connected ? 
            I2.Loc.ScriptLocalization.Get("CAT_LOBBY_FRIENDS_HALL/CONNCTED") : 
            I2.Loc.ScriptLocalization.Get("CAT_LOBBY_FRIENDS_HALL/DISCONNECTED");
    }
}
