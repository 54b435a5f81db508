/*
 * Shows the games a player can join, or in resume mode the games already in progress, as RoomGrid
 * rows under content, and fills an info panel for the row picked. The manager pushes game lists
 * into RefreshRoomList or AutoRefreshRoomList. A row's Select calls DisplayRoomInfos, and
 * JoinDisplayedGame then joins or resumes that game through the manager. resumeMode and
 * currentModeFilter decide which lists and games are shown, and currentlySelectedRoom decides
 * which game the info panel and join act on.
 */
using System;
using com.zenmerix;
using com.zenmerix.async;
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HaraldDTO.Domain.GameState.Events;

public class PanelJoinController : MonoBehaviour
{
    public LobbyManager manager;
    public GameObject roomPrefab;
    public GameObject content;
    /// <summary>
    /// Null until a row is selected. While it is set, AutoRefreshRoomList leaves the list alone,
    /// and GetCurrentGame and JoinDisplayedGame act on this row's roomId.
    /// </summary>
    public RoomGrid currentlySelectedRoom;
    public TextMeshProUGUI selectedRoomNameLabel;
    public PlayerListController playerList;
    public GameObject panelSyncAsync;
    public GameObject PanelInfo;    

    public Image VisibilityImg;
    public TextMeshProUGUI VisibilityTxt;    
    public Image VarianteImg;
    public Sprite VarianteCImg;
    public Sprite VarianteKImg;
    public Sprite VarianteUImg;

    public Sprite VisibilityPubSprite;
    public Sprite VisibilityPriSprite;

    public TextMeshProUGUI VarianteTxt;    
    public Toggle Extension;    

    //indicate if we are in resume mode
    public bool resumeMode = false;

    //Indicates the current server-side filter of joinable games
    GameConfiguration.GameMode currentModeFilter = GameConfiguration.GameMode.SYNCHRONOUS;

    //No game message
    [Space(20)]
    public TextMeshProUGUI TextNoRoom;

    /// <summary>
    /// With the field values unchanged, ChangeModeFilter here only sets the sync/async button locks
    /// and SetResumeMode returns at once, so neither asks the manager for a list.
    /// </summary>
    void Start()
    {
        ChangeModeFilter(currentModeFilter);
        SetResumeMode(resumeMode);
    }

    public void UpdateNoGameOverlay(int nbRooms)
    {
        // The no-game text is shown only when zero rows were added.
        TextNoRoom.gameObject.SetActive(nbRooms == 0 ? true : false);
    }

    public void AutoRefreshRoomList(IEnumerable<com.zenmerix.IGameDetails> gameList, bool inProgress)
    {
        // Rows are not rebuilt while a room is selected, since a rebuild destroys every row,
        // including the selected one that currentlySelectedRoom points to.
        if (currentlySelectedRoom == null)
        {
            RefreshRoomList(gameList, inProgress);
        }
    }

    public void RefreshRoomList(IEnumerable<com.zenmerix.IGameDetails> gameList, bool inProgress)
    {
        // A list of the other kind is dropped; for example, an in-progress list (inProgress true)
        // that arrives while resumeMode is false is ignored.
        if (inProgress != resumeMode)
        {
            return;
        }
        RefreshRoomList(gameList, currentModeFilter);
    }

    private void RemoveAllRoomsFromList()
    {
        foreach (RectTransform room in content.transform)
        {
            // Unity's Destroy takes effect at the end of the frame, so the children stay in place
            // while this loop walks them.
            Destroy(room.gameObject);
        }
    }

    private void AddRoomToList(IGameDetails game)
    {
        GameObject room = Instantiate(roomPrefab) as GameObject;
        RoomGrid roomGrid = room.GetComponent<RoomGrid>();
       
        roomGrid.roomId = game.game_id;
        roomGrid.controller = this;
        RectTransform roomRectTransform = room.GetComponent<RectTransform>();

        roomGrid.UpdateName(game.configuration.name);
        // Seats are shown as joined players over the maximum; for example, 2 players in a 4-player
        // game gives "2/4".
        roomGrid.UpdatePlace(game.players.Count + "/" + game.configuration.max_players);

        //EXTRACT VARIANTE INFO
        if (game as GameDetails != null) {

            HaraldDTO.Domain.GameState.Events.InitPartyEvent partyInfo = manager.SummaryData2InitEvent(game as GameDetails);
            if (partyInfo != null)
            {
                roomGrid.UpdateVariante((e_GameType) partyInfo.Variante);
            }
        }       

        // Both branches write the same LogoSprite. Resume rows show sync or async and hide the
        // seat count, while joinable rows show public or private.
        if (resumeMode)
        {
            if (game.configuration.game_mode == GameConfiguration.GameMode.SYNCHRONOUS)
            {
                roomGrid.UpdateSyncAsyncLogo(true);
            }
            else if (game.configuration.game_mode == GameConfiguration.GameMode.ASYNCHRONOUS)
            {
                roomGrid.UpdateSyncAsyncLogo(false);
            }
            roomGrid.EnableDisablePlace(false);
        }
        else
        {
            roomGrid.UpdatePublicPrivateLogo(!game.configuration.@private);
        }

        // SetParent keeps the world transform by default, which can change the local scale, so the
        // scale is reset to keep the row at its own size.
        roomRectTransform.SetParent(content.transform);
        roomRectTransform.localScale = new Vector2(1, 1);
    }

    public void RefreshRoomList(IEnumerable<com.zenmerix.IGameDetails> gameList, GameConfiguration.GameMode modeFilter)
    {
        RemoveAllRoomsFromList();

        //sort games by mode
        gameList = gameList.OrderBy(x => x.configuration.game_mode);
        int nbRooms = 0;
        foreach (IGameDetails game in gameList)
        {
            // In resume mode every game is listed, grouped by mode through the OrderBy above.
            // Otherwise only games of modeFilter are listed.
            if (resumeMode || (game.configuration.game_mode == modeFilter))
            {
                AddRoomToList(game);
                nbRooms++;
            }
        }

        //update the no game overlay
        UpdateNoGameOverlay(nbRooms);
    }

    public IGameDetails GetCurrentGame()
    {
        if (resumeMode)
        {
            // Needs currentlySelectedRoom to be set. The lookup goes to the in-progress list or
            // the lobby list to match the kind of rows being shown.
            return manager.GetInProgressGameById(currentlySelectedRoom.roomId);
        }
        else
        {
            return manager.GetLobbyGameById(currentlySelectedRoom.roomId);
        }
    }

    public void DisplayRoomInfos(RoomGrid room)
    {
        // The previous row is unselected only when it is a different one, so clicking the same row
        // again keeps it highlighted.
        if (currentlySelectedRoom && (room != currentlySelectedRoom))
        {
            currentlySelectedRoom.Unselect();
        }
        currentlySelectedRoom = room;


        PanelInfo.SetActive(true);
        // The lookup may return null if the game left the manager's list since the row was built;
        // the info panel is then hidden rather than half-filled.
        IGameDetails game = GetCurrentGame();
        if (game == null)
        {
            PanelInfo.SetActive(false);
            return;
        }

        selectedRoomNameLabel.text = game.configuration.name;
        playerList.UpdatePlayerList(game.players);

        if (game.configuration.@private)
        {
            VisibilityImg.sprite = VisibilityPriSprite;
            VisibilityTxt.GetComponent<TextMeshProUGUI>().text = ScriptLocalization.Get("CAT_LOBBY_CREATE/PRIVATE");
        }
        else
        {
            VisibilityImg.sprite = VisibilityPubSprite;
            VisibilityTxt.GetComponent<TextMeshProUGUI>().text = ScriptLocalization.Get("CAT_LOBBY_CREATE/PUBLIC");
        }

        //EXTRACT Variante INFO
        if (game as GameDetails != null)
        {

            HaraldDTO.Domain.GameState.Events.InitPartyEvent info = manager.SummaryData2InitEvent(game as GameDetails);
            if (info != null)
            {
                UpdateRoomExtension(info.IsExtensionEnable);
                UpdateRoomVariante((e_GameType)info.Variante);
            }
        }
        else if (game as StatusReport != null)
        {
            // Both GameDetails and StatusReport go through the manager's conversion. If the game
            // is neither, or the conversion gives null, the extension toggle and variant keep the
            // previous room's values.
            HaraldDTO.Domain.GameState.Events.InitPartyEvent info = manager.SummaryData2InitEvent(game as StatusReport);
            if (info != null)
            {
                UpdateRoomExtension(info.IsExtensionEnable);
                UpdateRoomVariante((e_GameType)info.Variante);
            }
        }

    }

    public void UpdateRoomVariante(e_GameType variante)
    {
        // Any value other than these three leaves the previous sprite and text in place.
        switch (variante)
        {
            case e_GameType.Allegiance:
                VarianteImg.sprite = VarianteKImg;
                VarianteTxt.text = ScriptLocalization.Get("CAT_LOBBY_CREATE/ALLEGEIANCE");
                break;

            case e_GameType.Classic:
                VarianteImg.sprite = VarianteCImg;
                VarianteTxt.text = ScriptLocalization.Get("CAT_LOBBY_CREATE/CLASSIC");
                break;

            case e_GameType.Union:
                VarianteImg.sprite = VarianteUImg;
                VarianteTxt.text = ScriptLocalization.Get("CAT_LOBBY_CREATE/UNION");
                break;
        }
    }

    public void UpdateRoomExtension(bool extension)
    {
        this.Extension.isOn = extension;
    }

    public void JoinDisplayedGame(string password = "")
    {
         if (currentlySelectedRoom != null)
        {
            if (!resumeMode)
            {
                // roomId is a long and is passed as text. The password only reaches the join call;
                // resuming takes none.
                manager.JoinGameById(Convert.ToString(currentlySelectedRoom.roomId), password);
            }
            else
            {
                manager.ResumeGameById(Convert.ToString(currentlySelectedRoom.roomId));
            }
        }
    }

    public void ChangeModeFilter(GameConfiguration.GameMode modeFilter)
    {
        //check if the filter is different than the one used to fetch the game list.
        //if different, trigger a lobby refresh
        bool triggerRefresh = false;
        // A refresh is requested only when the filter actually changes, so calling this again with
        // the same mode only re-sets the button locks.
        if (currentModeFilter != modeFilter)
        {
            triggerRefresh = true;
        }
        currentModeFilter = modeFilter;
        //if resuming, no filter to deal with
        if (!resumeMode)
        { 
            GameObject syncMenuButton = panelSyncAsync.transform.Find("Button-Sync").gameObject;
            GameObject asyncMenuButton = panelSyncAsync.transform.Find("Button-Async").gameObject;
            // Each button is locked while its own mode is the active filter.
            syncMenuButton.GetComponent<ButtonHandler>().IsLocked = (modeFilter == GameConfiguration.GameMode.SYNCHRONOUS);
            asyncMenuButton.GetComponent<ButtonHandler>().IsLocked = (modeFilter == GameConfiguration.GameMode.ASYNCHRONOUS);
        }
        
        if (triggerRefresh)
        {
            manager.RefreshJoinGameList();
        }
    }

    public void SetResumeMode(bool resume)
    {
        // Returning on an unchanged mode keeps the current rows and avoids a new request.
        if (resumeMode == resume)
        {
            return;
        }
        // The sync/async filter buttons are hidden in resume mode, since that list is not filtered
        // by mode.
        panelSyncAsync.SetActive(!resume);
        RemoveAllRoomsFromList();
        // resumeMode is set before the request, so the list that comes back passes the inProgress
        // check in RefreshRoomList.
        resumeMode = resume;
        if (!resume)
        {
            manager.RefreshJoinGameList() ;
        }
        else
        {
            manager.RefreshResumeGameList();
        }
    }
}
