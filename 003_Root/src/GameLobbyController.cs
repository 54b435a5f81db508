/*
 * Fills the game lobby panel from the game details the lobby passes in, and lets the lobby change
 * the variant and extension display afterwards. SetGameInfos writes the name, mode label,
 * visibility icon and text, maximum players, karma label, player list and extension toggle in one
 * pass. UpdateRoomVariante and UpdateRoomExtension each touch only their own widgets, so they can
 * run after SetGameInfos without resetting the rest. Child objects are looked up by exact name
 * under TextSyncAsync and PanelVisibility, so renaming them in the scene breaks these lookups.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using com.zenmerix.async;

// Manage info in game lobby panel
public class GameLobbyController : MonoBehaviour
{
    public LobbyManager manager;

    public TextMeshProUGUI TextNom;
    public GameObject TextSyncAsync;
    public GameObject PanelVisibility;
    public PlayerListController PlayerList;
    public TextMeshProUGUI TextNbPlayers;
    public TextMeshProUGUI TextKarmaValue;
    public Toggle ExtensionToggle;

    public Image VarianteImg;
    public Sprite VarianteCImg;
    public Sprite VarianteKImg;
    public Sprite VarianteUImg;
    public TextMeshProUGUI VarianteTxt;

    // Parameter sent from lobby
    public void SetGameInfos(com.zenmerix.IGameDetails details)
    {
        TextNom.text = details.configuration.name;

        // Transform.Find searches only direct children by exact name; if a child is missing it
        // returns null and reading .gameObject throws.
        GameObject SyncImg = TextSyncAsync.transform.Find("Text-Sync").gameObject;
        GameObject AsyncImg = TextSyncAsync.transform.Find("Text-Async").gameObject;

        // Any mode other than SYNCHRONOUS shows the async label.
        if (details.configuration.game_mode == GameConfiguration.GameMode.SYNCHRONOUS)
        {
            SyncImg.SetActive(true);
            AsyncImg.SetActive(false);
        }
        else
        {
            SyncImg.SetActive(false);
            AsyncImg.SetActive(true);
        }

        GameObject visibilityPublic = PanelVisibility.transform.Find("Image-Visibility-Public").gameObject;
        GameObject visibilityPrivate = PanelVisibility.transform.Find("Image-Visibility-Private").gameObject;
        // The lookup uses the child name exactly as spelled here, so the scene object must carry
        // the same spelling.
        GameObject visibilityText = PanelVisibility.transform.Find("Text-Visiblity").gameObject;

        if (details.configuration.@private == true)
        {
            visibilityPublic.SetActive(false);
            visibilityPrivate.SetActive(true);
            visibilityText.GetComponent<TextMeshProUGUI>().text = I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/PRIVATE");
        }
        else
        {
            visibilityPublic.SetActive(true);
            visibilityPrivate.SetActive(false);
            visibilityText.GetComponent<TextMeshProUGUI>().text = I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/PUBLIC");
        }

        // Shows the configured maximum, not how many players have joined; the joined players go to
        // PlayerList below.
        TextNbPlayers.text = details.configuration.max_players.ToString();

        PlayerList.UpdatePlayerList(details.players);

        // The label is two-valued: a minimum of 0 shows "no matter", and any other minimum, for
        // example 50, shows "great" without the number.
        TextKarmaValue.text = (details.configuration.min_karma == 0) ? I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/NO_MATTER") : I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/GREAT");

        // Starts from the local GameParams setting; UpdateRoomExtension can later overwrite it
        // with the room's value.
        ExtensionToggle.isOn = GameParams.Get.UseExtension;
    }

    // Parameter sent from lobby
    public void UpdateRoomVariante(e_GameType variante)
    {
        // A variant not listed here leaves the previous image and text unchanged.
        switch (variante)
        {
            case e_GameType.Allegiance:
                VarianteImg.sprite = VarianteKImg;
                VarianteTxt.text = I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/ALLEGEIANCE");
                break;
            case e_GameType.Classic:
                VarianteImg.sprite = VarianteCImg;
                VarianteTxt.text = I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/CLASSIC");
                break;
            case e_GameType.Union:
                VarianteImg.sprite = VarianteUImg;
                VarianteTxt.text = I2.Loc.ScriptLocalization.Get("CAT_LOBBY_CREATE/UNION");
                break;
        }
    }

    // Parameter sent from lobby
    public void UpdateRoomExtension(bool extension)
    {
        ExtensionToggle.isOn = extension;
    }
}
