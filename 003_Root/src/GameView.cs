/*
 * Keeps one scene-wide controller that turns the game state into the on-screen views and sends the
 * player's button presses back to the game manager. Every state read goes through
 * GameEngine.ComputeEvents over the GameManager command list with an evaluation kind, so the only
 * state held here is CurrentEffect, SelectedCard, the click position and the timer and lock
 * fields. Refresh is the central pass: it either starts the end-game sequence, or updates the
 * effect, anchors, lock panel, villages, hand, council, reserve and board, in that order. The
 * button handlers change state through GameManager and then call Refresh. A short click window
 * lets the main player send a cooperative target point through a raycast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Opencoding.CommandHandlerSystem;

public class GameView : Singleton<GameView>
{
  public Camera myCamera;

  [Space(20)]
  public HandView HandView;
  public PlayerView[] PlayerView;
  public CouncilView CouncilView;
  public BoardView BoardView;
  public ReserveView ReserveView;

  public TokenExpandView TokenExpandView;
  public TokenInfoView TokenInfoView;
  public DrawCardInfoView DrawCardInfoView;
  public ExtensionSelectionView ExtensionSelectionView;

  public GameObject CanvasObject;
  public GameObject HandTriggerSwitch;

  [Space(20)]
  public GameObject PanelLock;
  public GameObject AntiClick;
  public TMPro.TextMeshProUGUI LockCurrentPlayer;

  [Space(20)]
  public List<CardData> CardData;
  public Material[] CarpetColorMaterial;

  [Space(20)]
  public int MainPlayerID;
  /// <summary>
  /// Effect waiting for the main player. Refresh clears it at the start and end of a turn, and
  /// RefreshEffectButton builds a new one only while it is null.
  /// </summary>
  [HideInInspector] public AEffect CurrentEffect;
  [HideInInspector] public Vector3 ReleaseClickPosition;
  /// <summary>
  /// Anchors of the cards chosen by the last village card's effect. ComputeAnchor fills them during
  /// FillUpHand.
  /// </summary>
  [HideInInspector] public AnchorTokenStruct[] SelectedCard;

  [Space(20)]
  public CanvasGUIHandler CanvasGUIHandler;

  [Space(20)]
  public GameObject TargetCoop;
  /// <summary>
  /// True only from 0.2 s to 3.2 s after HandleCoopTarget is called. During that time Update takes
  /// a single click.
  /// </summary>
  private bool HandleCoopClick = false;
  private Coroutine CoopTargetClick_Coroutine;

  /// <summary>
  /// Set by SetRefreshTimer, which turns its long arguments into floats.
  /// </summary>
  [Space(20)]
  public float TotalTime = 1;
  public float RemainingTime = 0.5f;

  [HideInInspector] public bool isInterractable;

  public bool extendedScore;

  public DateTime DateTimeGameBoot;

  public override void Awake()
  {
    base.Awake();
    // A z of -0.1 is the same offset that Next restores at the end of a turn.
    ReleaseClickPosition = new Vector3(0, 0, -0.1f);
    CanvasObject.SetActive(true);
    // Two slots, indexed by the position of each selected card ID in ComputeAnchor.
    SelectedCard = new AnchorTokenStruct[2];
  }

  private void Start()
  {
    // Registers the methods marked CommandHandler (SwitchExtendedScore, UpdateIAStatus) with the
    // command handler system. OnDisable unregisters them so a disabled view stops receiving
    // commands.
    Opencoding.CommandHandlerSystem.CommandHandlers.RegisterCommandHandlers(this);
    // Without real-player networking, every seat starts marked offline.
    if (!Singleton<GameParams>.Get.UsePlayReal)
    {
      for (int i = 0; i < PlayerView.Length; i++)
      {
        UpdatePlayerStatus(i, e_Presence.OFFLINE);
      }
    }

    // Logs a screen-display analytics event for the start of the game.
    Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("game_start", "title", "in-game", "not_applicable", 0, "click_play_button",
                                                                                                                               "not_applicable", 0, "not_applicable").GetDico());
    DateTimeGameBoot = System.DateTime.Now;
  }

  private void OnDisable()
  {
    Opencoding.CommandHandlerSystem.CommandHandlers.UnregisterCommandHandlers(this);
  }

  public void Refresh()
  {
    // The player count is read before the branch because the end-game path needs it too.
    bool end = GameEngine.Get.ComputeEvents<bool>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsEnd);
    int playerCount = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.PlayerCount);
    if (end)
    {
      RefreshEndGame(playerCount);
      return;
    }

    e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
    // Clearing the effect here makes RefreshEffectButton build a fresh one the next time the round
    // reaches ActivateCardEffect.
    if (roundState == e_RoundState.EndTurn || roundState == e_RoundState.StartTurn)
    {
      CurrentEffect = null;
    }

    // SelectedCard, CurrentEffect and the lock panel are updated before any area view redraws.
    ComputeAnchor();
    RefreshEffectButton();
    RefreshPanelLock();

    // Only the first playerCount seats are activated; seats past that keep whatever active state
    // they had.
    for (int i = 0; i < playerCount; i++)
    {
      PlayerView[i].gameObject.SetActive(true);
      RefreshVillage(i);
    }
    RefreshHand();
    RefreshCouncil();
    RefreshReserve();
    RefreshBoard();
  }

  [CommandHandler(Description = "SwitchExtendedScore")]
  public void SwitchExtendedScore()
  {
    extendedScore = !extendedScore;
  }

  private void RefreshPanelLock()
  {
    // This tutorial step runs before the end test, so it still fires on the last round after the
    // game has ended.
    bool isLastRound = GameEngine.Get.ComputeEvents<bool>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsLastRound);
    if (Singleton<GameParams>.Get.UseTutorial && isLastRound)
    {
      Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.LastRound, e_CardType.NoType);
    }

    bool end = GameEngine.Get.ComputeEvents<bool>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsEnd);
    if (end)
    {
      return;
    }

    e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);

    // The lock panel pops up only at the start of a turn.
    if (roundState != e_RoundState.StartTurn)
    {
      return;
    }

    int playerID = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
    int currentRound = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRound);

    PanelLock.SetActive(true);
    SoundManager.Get.PlaySound(e_Sound.PanelPopupInGame);

    // For the main player the text shows the last-turn message first, then the setup message for
    // round 0, and otherwise the usual turn message. Each branch moves the tutorial on in the same
    // way.
    if (MainPlayerID == playerID)
    {
      if (isLastRound)
      {
        LockCurrentPlayer.text = I2.Loc.ScriptLocalization.Get("CAT_GAME/LAST_TURN");
        if (Singleton<GameParams>.Get.UseTutorial)
        {
          Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.PlayerTurnFinish, e_CardType.NoType);
        }
      }
      else
      {
        if (currentRound == 0)
        {
          LockCurrentPlayer.text = I2.Loc.ScriptLocalization.Get("CAT_GAME/MISE_EN_PLACE");
          if (Singleton<GameParams>.Get.UseTutorial)
          {
            Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.PlayerTurnFinish, e_CardType.NoType);
          }
        }
        else
        {
          LockCurrentPlayer.text = I2.Loc.ScriptLocalization.Get("CAT_GAME/YOUR_TURN");
          if (Singleton<GameParams>.Get.UseTutorial)
          {
            Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.PlayerTurnFinish, e_CardType.NoType);
          }
        }
      }
    }
    else
    {
      var name = string.Empty;
      if (Singleton<GameParams>.Get.UsePlayReal)
      {
        // Pseudos are stored by player ID (GameManager.SetPlayerIDGameView), while the carpet
        // colour below belongs to the seat whose VillageView.PlayerID matches.
        name = PlayerView[playerID].PlayerPseudo;
      }
      else
      {
        // An AI seat shows the localized AI label and then the pseudo with "IA" removed; for
        // example, the pseudo "IA2" becomes the label followed by " 2".
        name = I2.Loc.ScriptLocalization.Get("CAT_GAME/IA") + " " + PlayerView[playerID].PlayerPseudo.Replace("IA", string.Empty);
      }
      // Counts the seats that come before the first village owned by the current player to get
      // that seat's index.
      int view = 0;
      foreach (var v in Singleton<GameView>.Get.PlayerView)
      {
        if (v.VillageView.PlayerID == playerID)
        {
          break;
        }

        view++;
      }
      var carpetColor = string.Empty;
      // Each known carpet colour becomes a TextMeshPro rich-text colour tag placed before the
      // name. Any other colour leaves the name uncoloured.
      switch (PlayerView[view].VillageView.eCarpetColor)
      {
        case e_CarpetColor.GREEN:
          carpetColor = "<color=#74BF00>";
          break;
        case e_CarpetColor.PURPLE:
          carpetColor = "<color=#9930FF>";
          break;
        case e_CarpetColor.BLUE:
          carpetColor = "<color=#00BFBF>";
          break;
        case e_CarpetColor.BROWN:
          carpetColor = "<color=#BE8450>";
          break;
        default:
          carpetColor = string.Empty;
          break;
      }
      LockCurrentPlayer.text = I2.Loc.ScriptLocalization.Get("CAT_GAME/TURN_OF") + " " + carpetColor + name;
    }
  }

  private void RefreshHand()
  {
    int currentPlayer = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
    // The hand trigger is shown only on another player's turn while the view is interactable. On
    // the main player's own turn it is always hidden.
    if (currentPlayer == MainPlayerID)
    {
      HandTriggerSwitch.SetActive(false);
    }
    else if (!isInterractable)
    {
      HandTriggerSwitch.SetActive(false);
    }
    else
    {
      HandTriggerSwitch.SetActive(true);
    }

    HandView.RefreshCardGroup();
  }

  private void RefreshVillage(int _playerViewID)
  {
    int currentPlayer = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
    PlayerView _playerView = PlayerView[_playerViewID];
    // The working emote appears only in local play against the hard AI, and only on the seat whose
    // village belongs to the current player.
    if (Singleton<GameParams>.Get.UseHardIA && !Singleton<GameParams>.Get.UsePlayReal && currentPlayer == PlayerView[_playerViewID].VillageView.PlayerID)
    {
      _playerView.DisplayEmoteWorking();
    }
    else
    {
      _playerView.HideEmoteWorking();
    }
    e_GameType eGameType = GameEngine.Get.ComputeEvents<e_GameType>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.GameType);
    if (eGameType == e_GameType.Union)
    {
      // In Union games the carpet colour follows the parity of the player ID: even IDs get green
      // and odd IDs get purple, so player 3 is purple.
      _playerView.VillageView.UpdateCarpetColor(_playerView.VillageView.PlayerID % 2 == 0 ? e_CarpetColor.GREEN : e_CarpetColor.PURPLE);
    }
    _playerView.VillageView.RefreshCardGroup();
    _playerView.VillageView.RefreshTokens();
    _playerView.RefreshPoints();
  }

  [CommandHandler(Description = "UpdateIAStatus")]
  public void UpdateIAStatus(int _playerID, e_ReplacedBy _eReplaceBy)
  {
    // Updates every seat whose village matches the ID, not just the first.
    foreach (var view in PlayerView)
    {
      if (view.VillageView.PlayerID == _playerID)
      {
        view.ReplaceBy(_eReplaceBy);
      }
    }
  }

  /// <summary>
  /// Uses the same seat lookup as UpdateIAStatus, applied to presence.
  /// </summary>
  public void UpdatePlayerStatus(int _playerID, e_Presence _ePresence)
  {
    foreach (var view in PlayerView)
    {
      if (view.VillageView.PlayerID == _playerID)
      {
        view.RefreshPresence(_ePresence);
      }
    }
  }

  private void RefreshCouncil()
  {
    CouncilView.RefreshCardGroup();
  }

  private void RefreshReserve()
  {
    ReserveView.RefreshCardGroup();
  }

  private void RefreshBoard()
  {
    BoardView.Refresh();
  }

  public void ReplaceLastCard_InHand()
  {
    HandView.ReplaceCard_InHand();
  }

  private void RefreshEffectButton()
  {
    e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
    // Inside the effect phase the pass button turns blue. Outside it the validate button is
    // darkened and hidden.
    if (roundState == e_RoundState.ActivateCardEffect)
    {
      // An effect is built only when none is waiting, so repeated refreshes in the same phase keep
      // one effect instance.
      if (CurrentEffect == null)
      {
        Card lastCard = GameEngine.Get.ComputeEvents<Card>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage);

        // A Loup card gives no effect on the last round. Otherwise its effect comes from the last
        // council card if there is one, or else from the Loup card itself, and in both cases it
        // belongs to the Loup card's player.
        if (lastCard.CardType == e_CardType.Loup)
        {
          bool isLastRound = GameEngine.Get.ComputeEvents<bool>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsLastRound);
          if (isLastRound)
          {
            CurrentEffect = null;
          }
          else
          {
            Card lastCardCouncil = GameEngine.Get.ComputeEvents<Card>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.LastCardPlayedCouncil);
            if (lastCardCouncil != null)
            {
              CurrentEffect = lastCardCouncil.MakeNewEffect(lastCard.PlayerID);
            }
            else
            {
              CurrentEffect = lastCard.MakeNewEffect(lastCard.PlayerID);
            }
          }
        }
        else
        {
          CurrentEffect = lastCard.MakeNewEffect(lastCard.PlayerID);
        }
      }

      BoardView.ButtonPass.GetComponent<ButtonView>().SetColor(e_ButtonType.Blue);
    }
    else
    {
      BoardView.ButtonValidate.GetComponent<ButtonView>().SetColor(e_ButtonType.Dark);
      BoardView.ButtonValidate.SetActive(false);
    }
  }

  public void TidyView()
  {
    TokenExpandView.Hide();
    TokenInfoView.Hide();
    DrawCardInfoView.Hide();
    HandView.SwitchHandTo(false);
  }

  // buttons
  public void Next()
  {
    e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
    // Each round state moves forward in its own way; any other state ignores the button.
    switch (roundState)
    {
      case e_RoundState.StartTurn:
        {
          Singleton<GameManager>.Get.StartTurn();
          Refresh();
        }
        break;
      case e_RoundState.ActivateCardEffect:
        {
          // In the effect phase, Next passes only when no effect is waiting. With an effect
          // waiting, the player has to validate or pass it.
          if (CurrentEffect is null)
          {
            Singleton<GameManager>.Get.PassEffect();
            Refresh();
          }
        }
        break;
      case e_RoundState.EndTurn:
        {
          // This works out to (0, 0, -0.1), the same value Awake sets.
          ReleaseClickPosition = Vector3.zero - Vector3.forward * 0.1f;
          Singleton<GameManager>.Get.EndTurn(true);
          Refresh();
        }
        break;
    }
  }

  public void ActivateCardEffect()
  {
    if (Singleton<GameParams>.Get.UseTutorial)
    {
      Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.ValidateEffect, e_CardType.NoType);
    }
    
    Singleton<GameManager>.Get.ActivateEffect(MainPlayerID, CurrentEffect);

    // The sound is chosen from the last village card, which is read after the activation call.
    Card lastCard = GameEngine.Get.ComputeEvents<Card>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage);
    PlayCardEffectSound(lastCard);
    Refresh();
  }

  public void PlayCardEffectSound(Card card)
  {
    if (card.Effect == null)
    {
      return;
    }
    // Loup cards have their own sound. Every other effect turns its effect type into the animal
    // sound enum by numeric value.
    if (card.CardType == e_CardType.Loup)
    {
      SoundManager.Get.PlayAnimalSound(e_AnimalSound.Loup);
      return;
    }
    SoundManager.Get.PlayAnimalSound((e_AnimalSound)card.Effect.GetEffectType());
  }


  public void PassEffect()
  {
    e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
    // During a guided tutorial step the pass is ignored unless actions are free or passing is the
    // expected action; in that case Refresh is skipped too.
    if (Singleton<GameParams>.Get.UseTutorial && !Singleton<TutoPhaseManager>.Get.ActionsAreFree() && Singleton<TutoPhaseManager>.Get.WhichActionNeeded() != e_ActionToDo.PassEffect)
    {
      return;
    }
    switch (roundState)
    {
      case e_RoundState.ActivateCardEffect:
        {
          Singleton<GameManager>.Get.PassEffect();
          if (Singleton<GameParams>.Get.UseTutorial)
          {
            Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.PassEffect, e_CardType.NoType);
          }
        }
        break;
    }
    // Refresh runs even when the state was not the effect phase.
    Refresh();
  }

  // Timer
  public void SetRefreshTimer(long _totalTime, long _remainingTime)
  {
    TotalTime = _totalTime;
    RemainingTime = _remainingTime;
    // BoardView restarts its timer after both values are stored.
    BoardView.ResetTimer();
  }

  public AnchorTokenStruct AddToSelectedTokens(int _cardID)
  {
    AnchorTokenStruct _token = new AnchorTokenStruct();
    _token.anchorTransform = null;
    _token.boardPlace = e_BoardPlace.NoBoard;
    _token.PlayerID = -10;

    // Looks in the council first, then in each seat's village, then in the hand, and returns the
    // first anchor that has a transform. If nothing matches, the hand's result is returned
    // unchanged.
    _token = CouncilView.GetAnchor(_cardID);
    if (_token.anchorTransform != null)
    {
      return _token;
    }

    foreach (var view in PlayerView)
    {
      _token = view.VillageView.GetAnchor(_cardID, view.VillageView.PlayerID);
      if (_token.anchorTransform != null)
      {
        return _token;
      }
    }

    _token = HandView.GetAnchor(_cardID);
    if (_token.anchorTransform != null)
    {
      return _token;
    }

    return _token;
  }

  public void ComputeAnchor()
  {
    e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
    // Anchors are computed only in the FillUpHand state, and only when the last village card has
    // an effect.
    if (roundState != e_RoundState.FillUpHand)
    {
      return;
    }
    var effect = GameEngine.Get.ComputeEvents<Card>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage).Effect;
    if (effect == null)
    {
      return;
    }
    AnchorTokenStruct _token = new AnchorTokenStruct();
    _token.anchorTransform = null;
    _token.boardPlace = e_BoardPlace.NoBoard;
    _token.PlayerID = -10;

    // Both slots are reset to an empty token (null transform, NoBoard, player -10), so a selection
    // from an earlier effect does not stay behind.
    SelectedCard[0] = _token;
    SelectedCard[1] = _token;
    for (int i = 0; i < effect.selectedCardIDs.Count; i++)
    {
      _token = AddToSelectedTokens(effect.selectedCardIDs[i]);
      // A card ID with no anchor leaves its own slot empty instead of moving later IDs down.
      if (_token.anchorTransform != null)
      {
        SelectedCard[i] = _token;
      }
    }
  }

  public void RefreshEndGame(int _playerCount)
  {
    // The villages are refreshed once more, so the final points are on screen before the score is
    // sent.
    for (int i = 0; i < _playerCount; i++)
    {
      RefreshVillage(i);
    }
    Singleton<GameManager>.Get.SendScore();
    StartCoroutine(RefreshEndGameCoroutine());
  }

  public IEnumerator RefreshEndGameCoroutine()
  {
    // After 1.5 s it hides the help, settings and emote buttons and the lock panel, turns on the
    // anti-click blocker and shows the points panel.
    yield return new WaitForSeconds(1.5f);
    if (Singleton<GameParams>.Get.UseTutorial)
    {
      Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.EndGame, e_CardType.NoType);
    }
    CanvasGUIHandler.ShowButtonViewHelp(false);
    CanvasGUIHandler.ShowButtonViewParams(false);
    CanvasGUIHandler.ShowButtonEmote(false);
    PanelLock.SetActive(false);
    AntiClick.SetActive(true);
    CanvasGUIHandler.PanelPointsGUI.Display();
  }

  public void DisplayEmote(int _playerID, e_EmoteType _eEmoteType)
  {
    for (int i = 0; i < PlayerView.Length; i++)
    {
      // Stops at the first seat that owns the village, unlike UpdatePlayerStatus, which visits
      // every match.
      if (PlayerView[i].VillageView.PlayerID == _playerID)
      {
        PlayerView[i].DisplayEmote(_eEmoteType);
        return;
      }
    }
  }

  public CardData GetCardData(e_CardType _cardType)
  {
    // Returns null when no entry has the requested card type.
    return CardData.Find(x => x.CardType == _cardType);
  }

  public void DisplayCoopTarget(Vector3 _position, float _duration)
  {
    TargetCoop.SetActive(true);
    // The marker takes the given x and y, but its z is fixed at -0.05.
    TargetCoop.transform.position = new Vector3(_position.x, _position.y, -0.05f);
    StartCoroutine(DisplayCoopTargetingCoroutine(_duration));
  }

  IEnumerator DisplayCoopTargetingCoroutine(float _duration)
  {
    yield return new WaitForSeconds(_duration);
    TargetCoop.SetActive(false);
  }

  public void HandleCoopTarget()
  {
    CoopTargetClick_Coroutine = StartCoroutine(Handle_CoopTargetClick_Coroutine());
  }

  IEnumerator Handle_CoopTargetClick_Coroutine()
  {
    // A click in the first 0.2 s is not taken; after that, a click within the next 3 s is taken.
    yield return new WaitForSeconds(0.2f);
    HandleCoopClick = true;
    yield return new WaitForSeconds(3f);
    HandleCoopClick = false;
  }
  // Update is called once per frame
  void Update()
  {
    if (HandleCoopClick && Input.GetMouseButtonDown(0))
    {
      // The first left click in the window stops the timer and closes the window before the
      // raycast, so at most one target is sent per window, and none if the ray hits nothing.
      StopCoroutine(CoopTargetClick_Coroutine);
      CoopTargetClick_Coroutine = null;
      HandleCoopClick = false;

      Ray ray = myCamera.ScreenPointToRay(Input.mousePosition);
      RaycastHit hit;
      // Only colliders within 9 units along the ray count. The hit's x and y are sent with the
      // main player's ID.
      float distance = 9f;
      // Check if the ray hit something
      if (Physics.Raycast(ray, out hit, distance))
      {
        Singleton<GameManager>.Get.SendCoopTarget(MainPlayerID, hit.point.x, hit.point.y);
      }
    }
  }
}
