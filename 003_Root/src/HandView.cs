/*
 * Keeps the on-screen hand of cards in step with the game engine's state for the main player, and
 * animates it with DOTween. RefreshCardGroup asks the engine for the current hand and compares it
 * with the last one it saw in currentHand. Cards that appeared are drawn from the deck or taken
 * from the reserve, and cards that vanished are removed. Each card Transform in HandCards pairs
 * with the anchor at the same index in AnchorPoints. Refresh re-lays the anchors as a collapsed
 * fan or an expanded row, then tweens every card onto its anchor. The isReady flag is cleared
 * during that motion so that SwitchHandTo ignores calls until the cards settle.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class HandView : MonoBehaviour {

    #region Params

    [Space(20)]

    GameManager gameManager;

    /// <summary>
    /// The hand as last read from the engine; RefreshCardGroup diffs the engine's new hand against
    /// it to find drawn and played cards.
    /// </summary>
    private CardGroup currentHand;

    /// <summary>
    /// Card objects currently in the hand; entry i is always laid out on AnchorPoints[i], so the
    /// two lists must stay the same length after a refresh.
    /// </summary>
    [Space(20)]
    public List<Transform> HandCards;
    /// <summary>
    /// Empty helper transforms, one per card, created by AddAnchorPoint and repositioned from
    /// scratch on every RefreshAnchorPosition.
    /// </summary>
    public List<Transform> AnchorPoints;

    [Space(20)]
    public Transform DrawCardFromAnchor;
    public Transform DrawUpAnchor;

    [Space(20)]
    public Transform ExpandHandPosition;
    public Transform CollapseHandPosition;

    public HandBlueFX HandBlueFX;

    /// <summary>
    /// Degrees between neighbouring cards in the collapsed fan.
    /// </summary>
    public float CardAngleOffset = 25f;

    /// <summary>
    /// False while cards are tweening to their anchors; SwitchHandTo does nothing until it is true
    /// again.
    /// </summary>
    public bool isReady = true;
    [Space(20)]
    public bool IsExpanded = false;
    /// <summary>
    /// Set once the hand has been discarded at the end of the last round; RefreshCardGroup then
    /// stops updating the hand.
    /// </summary>
    public bool HandEmpty = false;

    [Space(20)]

    public SpriteRenderer BlackPanel;

    public SpriteRenderer PanelUp;
    public TextMeshPro TextUp;

    public SpriteRenderer PanelDown;
    public TextMeshPro TextDown;

    public SpriteRenderer PanelBonus;
    public TextMeshPro TextBonus;

    public TextMeshPro TextCardName;

    public SpriteRenderer LogoAction;
    public SpriteRenderer LogoBonus;

    /// <summary>
    /// Both sprite arrays are indexed by (int)e_CardType in ShowInfo, so their order must follow
    /// that enum.
    /// </summary>
    [Space(20)]
    public Sprite[] LogoActionSprite;
    public Sprite[] LogoBonusSprite;

    /// <summary>
    /// The card most recently played out of the hand; ReplaceCard_InHand reactivates it and appends
    /// it back.
    /// </summary>
    [Space(20)]
    [HideInInspector]
    public GameObject LastPlayedCard;

    #endregion

    #region Cards

    /// <summary>
    /// Resets both lists to empty, which discards anything assigned in the Inspector, so cards and
    /// anchors only ever come from the draw and anchor methods.
    /// </summary>
    void Start() {
        currentHand = new CardGroup();

        HandCards = new List<Transform>();
        AnchorPoints = new List<Transform>();

        isReady = true;

        IsExpanded = false;
        HandEmpty = false;

        // During the tutorial the TriggerAction on the black panel is disabled; the GameParams
        // null check lets the hand run without that singleton.
        if (Singleton<GameParams>.Get != null && Singleton<GameParams>.Get.UseTutorial)
            BlackPanel.GetComponent<TriggerAction>().isEnable = false;
    }

    /// <summary>
    /// Spawns a pooled card prefab chosen by the card's type at the draw anchor, attaches it to the
    /// hand, sorts the hand and tweens the card up to DrawUpAnchor over 0.5 s before refreshing the
    /// layout.
    /// </summary>
    public void DrawCard(Card _card = null) {

        // The round state decides below whether the card appears at the draw pile or at a board
        // position.
        e_RoundState currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>
                (Singleton<GameManager>.Get.commandList,0,e_Evaluation.CurrentRoundState);

        // A slot is added before the card so that, once Refresh runs, there is one anchor for the
        // new card.
        AddAnchorPoint();

        //Draw Card
        GameObject CardPrefab = Singleton<PoolSystem>.Get.CardPrefabs[(int)_card.CardType];
        GameObject CardCurrent = Singleton<PoolSystem>.Get.Instantiate(CardPrefab, DrawCardFromAnchor.position, DrawCardFromAnchor.rotation);

        // While the Renard effect is resolving during FillUpHand, the new card starts at the
        // anchor of the first selected card that is on the board, offset 0.01 along negative z,
        // instead of at the draw pile.
        if(currentRoundState == e_RoundState.FillUpHand && Singleton<GameView>.Get.CurrentEffect != null &&
           Singleton<GameView>.Get.CurrentEffect.GetEffectType() == e_Effect.Renard) 
        {
            if (Singleton<GameView>.Get.SelectedCard[0].boardPlace != e_BoardPlace.NoBoard &&
               Singleton<GameView>.Get.SelectedCard[0].anchorTransform != null) {
                   CardCurrent.transform.position = Singleton<GameView>.Get.SelectedCard[0].anchorTransform.position - Vector3.forward * 0.01f;

               } else if(Singleton<GameView>.Get.SelectedCard[1].boardPlace != e_BoardPlace.NoBoard &&
               Singleton<GameView>.Get.SelectedCard[1].anchorTransform != null) {
                   CardCurrent.transform.position = Singleton<GameView>.Get.SelectedCard[1].anchorTransform.position - Vector3.forward * 0.01f;
               }
        }


        CardView CardBehaviorScript = CardCurrent.GetComponent<CardView>();
        CardBehaviorScript.Card = _card;
        CardBehaviorScript.HandView = this;
        // The pre-add count is the position the card is appended at, before SortHand reorders the
        // list.
        CardBehaviorScript.CardIndexUI = HandCards.Count;

        CardCurrent.transform.SetParent(gameObject.transform);

        HandCards.Add(CardCurrent.transform);

        // Sorting with HandCardComparer happens before Refresh, so anchors are assigned in sorted
        // order.
        SortHand();

        // Refresh only runs after the rise tween ends, so the card first moves up and then slides
        // into its slot.
        CardCurrent.transform.DOMove(DrawUpAnchor.position, 0.5f).OnComplete(()=> {

            Refresh();
        });
    }

    /// <summary>
    /// Moves a card object that came out of the reserve into the hand, rescaling it to 1 over 0.5
    /// s; with no object it falls back to DrawCard.
    /// </summary>
    public void DrawCardFromReserve(GameObject cardObject, Card _card) {

        AddAnchorPoint();

        // On this path DrawCard adds a second anchor; RefreshAnchorPosition drops anchors beyond
        // HandCards.Count, so the extra one is removed there.
        if(cardObject == null) {
            DrawCard(_card);
            return;
        }

        //Draw Card
        CardView CardBehaviorScript = cardObject.GetComponent<CardView>();
        CardBehaviorScript.Card = _card;
        CardBehaviorScript.CardIndexUI = HandCards.Count;
        CardBehaviorScript.Outline.SetActive(false);

        cardObject.transform.SetParent(gameObject.transform);

        HandCards.Add(cardObject.transform);

        SortHand();

        cardObject.transform.DOScale(Vector3.one, 0.5f);

        Refresh();

    }

    /// <summary>
    /// Removes the card Transform from the list along with one anchor and re-lays the hand; nothing
    /// happens on an empty hand.
    /// </summary>
    public void RemoveCard(Transform _cardTransform, int _anchorIndex) {

        if (HandCards.Count > 0) {

            HandCards.Remove(_cardTransform);

            RemoveAnchorPoint(_anchorIndex);

            Refresh();
        }
    }

    /// <summary>
    /// Reactivates the last played card first, because an inactive object cannot be moved, then
    /// returns it to the end of the hand.
    /// </summary>
    public void ReplaceCard_InHand() {

        //On active la carte pour pouvoir la déplacer
        LastPlayedCard.SetActive(true);
        LastPlayedCard.GetComponent<CardView>().ReplaceCardInHand();

        ReplaceCard (LastPlayedCard);

        Refresh();
    }

    /// <summary>
    /// Appends an existing card object to the hand with a fresh anchor; unlike DrawCard it does not
    /// sort.
    /// </summary>
    void ReplaceCard (GameObject _card) {

        //On ajoute un slot pour la nouvelle carte
        AddAnchorPoint();

        //On l'ajoute dans la main
        _card.GetComponent<CardView>().CardIndexUI = HandCards.Count;

        _card.transform.SetParent(gameObject.transform);        

        HandCards.Add(_card.transform);

        Refresh();
    }

    /// <summary>
    /// Toggles between expanded and collapsed, with no isReady check; nothing happens once the
    /// engine reports the game has ended.
    /// </summary>
    public void SwitchHand() {

        bool isEnd = GameEngine.Get.ComputeEvents<bool>
                (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsEnd);

        if (isEnd) return;

        // Expanding hides the blue hint effect and darkens the screen; collapsing fades the panel
        // out and hides the card info.
        IsExpanded = !IsExpanded;

        if (IsExpanded) {
            HandBlueFX.Hide();
            ShowBlackPanel();
            SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);

            // In the tutorial, expanding the hand counts as the ExpandHand action and advances the
            // tutorial step.
            if (Singleton<GameParams>.Get.UseTutorial)
                Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.ExpandHand, e_CardType.NoType);
        }
        else  {
            HideBlackPanel();
        }

        Refresh();
    }

    /// <summary>
    /// Sets the expanded state explicitly, but only when the previous layout has finished
    /// (isReady); the flag is cleared here and restored by the tweens started in Refresh.
    /// </summary>
    public void SwitchHandTo(bool _expandHand) {

        bool isEnd = GameEngine.Get.ComputeEvents<bool>
                (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsEnd);

        if (isEnd) return;

        if (isReady) {
            isReady = false;

            IsExpanded = _expandHand;

            if (IsExpanded) {
                HandBlueFX.Hide();
                ShowBlackPanel();
                SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);
            }
            else {
                HideBlackPanel();
            }

            Refresh();
        }

    }

    #endregion

    #region Refresh

    public void Refresh() {
        // isReady becomes true again when a card's move tween completes (in RefreshCards or
        // BounceTween), or at once when no card has a move to make.
        isReady = HandCards.Count == 0;

        RefreshAnchorPosition();
        RefreshCards();
    }

    /// <summary>
    /// Recomputes every anchor from zero: moves the hand to its expanded or collapsed position,
    /// fades the black panel, trims surplus anchors and lays the anchors out as a fan or a row.
    /// </summary>
    void RefreshAnchorPosition() {

        // With no anchors the hand neither moves nor touches the black panel.
        if (AnchorPoints.Count == 0) return;

        if (IsExpanded) {
            transform.DOMove(ExpandHandPosition.position, 0.5f);
            BlackPanel.gameObject.SetActive(true);
            BlackPanel.DOColor(new Color(0, 0, 0, 0.6f), 0.15f);
        }
        else {
            transform.DOMove(CollapseHandPosition.position, 0.5f);
            BlackPanel.DOColor(new Color(0, 0, 0, 0), 0.15f).OnComplete(() => {
                BlackPanel.gameObject.SetActive(false);
            });
        }


        // Surplus anchors, such as the extra one left by DrawCardFromReserve's fallback, are
        // removed so each card has exactly one.
        if (AnchorPoints.Count > HandCards.Count) {
            int excessAnchors = AnchorPoints.Count - HandCards.Count;
            for (int _i = 0; _i < excessAnchors; _i++)
                RemoveAnchorPoint(0);
        }

        // Every anchor is reset so the layout below depends only on its index, not on a previous
        // layout.
        foreach (Transform t in AnchorPoints) {
            t.localPosition = Vector3.zero;
            t.localEulerAngles = Vector3.zero;
        }

        if (!IsExpanded) {
            // Fan example with the default 25 and three anchors: Offset = 25 / 2 * 3 = 37.5,
            // giving z angles -37.5, -12.5 and 12.5. Each anchor is also pushed 0.1 along its own
            // up axis and i * 0.005 along forward, so later cards are stacked slightly deeper.
            float Offset = CardAngleOffset / 2 * AnchorPoints.Count;

            for (int _i = 0; _i < AnchorPoints.Count; _i++) {
                AnchorPoints[_i].localEulerAngles = new Vector3(0, 0, -Offset + _i * CardAngleOffset);
                AnchorPoints[_i].localPosition += AnchorPoints[_i].up * 0.1f;
                AnchorPoints[_i].localPosition += AnchorPoints[_i].forward * (_i * 0.005f);
            }
        }
        else {
            // Row layout: each anchor steps 0.15 to the right per index and i * 0.0025 back along
            // z, and tilts slightly.
            for (int _i = 0; _i < AnchorPoints.Count; _i++) {
                AnchorPoints[_i].localPosition += AnchorPoints[_i].right * (_i * 0.15f);
                AnchorPoints[_i].localPosition += AnchorPoints[_i].up * 0.1f;
                AnchorPoints[_i].localPosition -= AnchorPoints[_i].forward * (_i * 0.0025f);
                // The tilt is (Count - 1) * 2.5 - i * 5 degrees; with three anchors that gives 5,
                // 0 and -5.
                AnchorPoints[_i].localEulerAngles -= new Vector3(0, 0, -(AnchorPoints.Count - 1) * 2.5f + _i * 5);
            }

            // Half the world distance between the first and last anchors; subtracting it from
            // every x centres the row on the hand.
            float Offset = Vector3.Distance(AnchorPoints[0].position, AnchorPoints[AnchorPoints.Count - 1].position) / 2;
            // The list is reversed in place; this is harmless because every anchor is reset and
            // re-placed by index on the next refresh.
            AnchorPoints.Reverse();
            for (int _i = 0; _i < AnchorPoints.Count; _i++)
                AnchorPoints[_i].localPosition -= Vector3.right * Offset;

        }
    }

    /// <summary>
    /// Puts each card on its anchor and sets its look for the current player, round state and
    /// active effect. Cards being dragged leave the hand, selected cards bounce in the collapsed
    /// view, and in the expanded view cards are faded according to the effect's selection.
    /// </summary>
    void RefreshCards() {

        int currentPlayerID = GameEngine.Get.ComputeEvents<int>
                (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        e_RoundState currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>
                (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        // Zero means no hand card is among the current effect's selected IDs; otherwise it holds
        // the last such ID found.
        int selectedCardID = 0;

        if (Singleton<GameView>.Get.CurrentEffect != null) {
            for(int i = 0; i < HandCards.Count; ++i) {
                CardView cardView = HandCards[i].GetComponent<CardView>();
                if(Singleton<GameView>.Get.CurrentEffect != null && Singleton<GameView>.Get.CurrentEffect.selectedCardIDs.Contains(cardView.Card.CardID)) {
                    selectedCardID = cardView.Card.CardID;
                }
            }
        }

        for (int _i = 0; _i < HandCards.Count; _i++) {

            CardView CardBehaviorScript = HandCards[_i].GetComponent<CardView>();

            // Selection only persists while a card effect is being activated; in any other state
            // every card is deselected.
            if (currentRoundState != e_RoundState.ActivateCardEffect) CardBehaviorScript.isSelected = false;

            // A dragged card is handed over to CouncilView and leaves the hand together with one
            // anchor; the next card then takes index _i.
            if (CardBehaviorScript.isDragging) {
                HandCards[_i].SetParent(Singleton<GameView>.Get.CouncilView.transform);
                HandCards.RemoveAt(_i);

                RemoveAnchorPoint(_i);
                _i--;
                continue;
            }
            else {
                // Rotation follows the anchor's angles, so the fan or row tilt reaches the card
                // over 0.5 s.
                HandCards[_i].DOLocalRotate(AnchorPoints[_i].localEulerAngles, 0.5f);

                // A selected card in the collapsed hand bounces instead of resting; if its bounce
                // sequence already exists, the card is already placed, so isReady is set at once.
                if (CardBehaviorScript.isSelected && !IsExpanded) {

                    if (CardBehaviorScript.Sequence == null)
                        BounceTween(HandCards[_i], _i, CardBehaviorScript);
                    else
                        isReady = true;
                }
                else {
                    // Any running bounce is stopped and the close cross hidden before the card is
                    // sent back to its anchor.
                    CardBehaviorScript.Sequence.Kill();
                    CardBehaviorScript.Sequence = null;
                    CardBehaviorScript.CrossClose.SetActive(false);

                    // Each finished move sets isReady back to true and updates the blue hint. That
                    // update only runs for the main player in the collapsed hand, and it uses the
                    // round state read when this refresh began.
                    HandCards[_i].DOLocalMove(AnchorPoints[_i].localPosition, 0.75f).OnComplete(() => {

                        HandBlueFX.Refresh();

                        if (!IsExpanded && currentPlayerID == Singleton<GameView>.Get.MainPlayerID) {
                        
                            // The hint is hidden when two cards are already selected during effect
                            // activation, and always during FillUpHand; otherwise it is shown.
                            if(Singleton<GameView>.Get.CurrentEffect != null && 
                               Singleton<GameView>.Get.CurrentEffect.selectedCardIDs.Count == 2 &&
                               currentRoundState == e_RoundState.ActivateCardEffect) {

                                HandBlueFX.Hide();
                            } else {

                                HandBlueFX.Show();
                            }


                            if (currentRoundState == e_RoundState.FillUpHand) {
                                HandBlueFX.Hide();
                            }
                                
                        }

                        isReady = true;
                    });
                }
            }

            // Cards return to full scale only when the current player is the viewing player.
            if (Singleton<GameView>.Get.MainPlayerID == currentPlayerID)
                HandCards[_i].DOScale(Vector3.one, 0.5f);

            // In the expanded hand of the viewing player, a card stays bright and selectable if
            // nothing is selected or if it is the selected card. Other cards are faded and locked,
            // but only while ActivateCardEffect is running.
            if (IsExpanded && Singleton<GameView>.Get.MainPlayerID == currentPlayerID) {

                CardBehaviorScript.Sequence.Kill();

                // Example: with selected ID 12, the card with ID 12 stays bright and selectable
                // and every other card fades out and cannot be selected.
                if (selectedCardID == 0) {

                    CardBehaviorScript.Fade(true);
                    CardBehaviorScript.CanBeSelected = true;
                }
                    
                else if (selectedCardID == CardBehaviorScript.Card.CardID) {

                    CardBehaviorScript.Fade(true);
                    CardBehaviorScript.CanBeSelected = true;
                }
                        
                else {

                    CardBehaviorScript.Fade(false);
                    CardBehaviorScript.CanBeSelected = false;
                }
                        

                // Outside ActivateCardEffect this overrides the branch above, so every card is
                // bright and selectable.
                if (currentRoundState != e_RoundState.ActivateCardEffect) {
                    CardBehaviorScript.Fade(true);
                    CardBehaviorScript.CanBeSelected = true;
                }

                //BLAIREAU
                if (CardBehaviorScript.Card.CardType == e_CardType.Blaireau && currentRoundState == e_RoundState.PlayCardToCouncil) CardBehaviorScript.Fade(false);

                // The outline is hidden on every card in both branches.
                CardBehaviorScript.Outline.SetActive(false);
            }
            else {
     
                CardBehaviorScript.Outline.SetActive(false);
                CardBehaviorScript.Fade(true);
            }
            
        }

        // Once two cards are selected by the effect, the blue hint is hidden regardless of what
        // the tween callbacks chose.
        if(Singleton<GameView>.Get.CurrentEffect != null && Singleton<GameView>.Get.CurrentEffect.selectedCardIDs.Count == 2) {
            HandBlueFX.Hide();
        }
    }

    /// <summary>
    /// Lifts the card 0.05 above its anchor along the hand's up axis, then loops it forever up and
    /// down by 0.01. The loop is stored on the CardView so RefreshCards can kill it.
    /// </summary>
    void BounceTween(Transform t, int i, CardView cardView) {

        cardView.CrossClose.SetActive(true);

        t.DOLocalMove(AnchorPoints[i].localPosition + (transform.up * 0.05f), 0.75f).OnComplete(()=> {

            isReady = true;

            // The loop is created only after the lift ends, so its start position is the raised
            // one.
            cardView.Sequence = DOTween.Sequence();
            cardView.Sequence.SetLoops(-1, LoopType.Yoyo);
            cardView.Sequence.Append(t.DOLocalMove(t.localPosition + (t.up * 0.01f), 0.75f).SetEase(Ease.Linear));
        });
    }

    /// <summary>
    /// HandCardComparer decides the order, and Refresh then maps that order onto the anchors.
    /// </summary>
    void SortHand() {
        HandCardComparer comparer = new HandCardComparer();
        HandCards.Sort(comparer);
    }

    /// <summary>
    /// Coroutine that sends each card back to the draw anchor in turn, 0.5 s apart, and returns
    /// each to the pool. HandCards itself is not emptied.
    /// </summary>
    public IEnumerator DiscardHand() {

        foreach (Transform CardTransform in HandCards) {

            CardTransform.DOMove(DrawCardFromAnchor.position, 0.75f);
            CardTransform.DOLocalRotate(DrawCardFromAnchor.localEulerAngles, 0.75f);

            yield return new WaitForSeconds(0.5f);

            // The object is returned to the pool 0.5 s into its 0.75 s move, so the tween is cut
            // short.
            Singleton<PoolSystem>.Get.Destroy(CardTransform.gameObject);
        }
    }

    #endregion

    #region CardGroup

    /// <summary>
    /// Syncs the displayed hand with the engine: diffs the new hand against currentHand, draws the
    /// new cards, removes the played ones, stores the new group and refreshes.
    /// </summary>
    public void RefreshCardGroup() {

        // After the final discard the hand stays empty and is never rebuilt.
        if (HandEmpty) return;

        //Récupérer le nouveau cardGroup
        CardGroup cardsInHand = GameEngine.Get.ComputeEvents<CardGroup>
                (Singleton<GameManager>.Get.commandList, Singleton<GameView>.Get.MainPlayerID, e_Evaluation.GetCardsInHand);

        e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>
                (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        int currentPlayerID = GameEngine.Get.ComputeEvents<int>
                (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        bool isLastRound = GameEngine.Get.ComputeEvents<bool>
                (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsLastRound);

        // At the end of the viewing player's turn in the last round, the hand is discarded instead
        // of synced.
        if (roundState == e_RoundState.EndTurn && currentPlayerID == Singleton<GameView>.Get.MainPlayerID && isLastRound) {
            StartCoroutine(DiscardHand());
            HandEmpty = true;
        }
        else {

            //Boucle sur les nouvelles cartes
            foreach (Card card in cardsInHand.GetAllCards()) {
                //Si la carte n'est pas dans le previous (donc vient d'être piochée)
                if (!currentHand.Contains(card)) {

                    //Draw card from World Card
                    DrawnCardStruct[] drawnCards = GameEngine.Get.ComputeEvents<DrawnCardStruct[]>
                        (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.GetLastDrawnCards);

                    // Without draw information a new card is drawn from the pile. Otherwise only
                    // the first two draw entries are checked to find where the card came from.
                    if (drawnCards == null) {

                        DrawCard(card);
                    }
                    else {

                        e_BoardPlace drawnType = e_BoardPlace.NoBoard;

                        if (drawnCards[0].Card != null && drawnCards[0].Card.CardID == card.CardID)
                            drawnType = drawnCards[0].BoardPlace;

                        else if (drawnCards[1].Card != null && drawnCards[1].Card.CardID == card.CardID)
                            drawnType = drawnCards[1].BoardPlace;

                        // Cards drawn from the deck, or not found in the draw list, use DrawCard;
                        // any other board place takes the card object out of the reserve.
                        if (drawnType == e_BoardPlace.NoBoard) {
                            DrawCard(card);
                        }
                        else if (drawnType == e_BoardPlace.Deck) {
                            DrawCard(card);
                        }
                        else
                            DrawCardFromReserve(Singleton<GameView>.Get.ReserveView.RemoveCardFromReserve(card.CardID), card);
                    }
                }
            }



            // Cards in the old hand but not the new one have been played, and their objects are
            // removed.
            foreach (Card card in currentHand.GetAllCards()) {
                //Si la carte n'est plus dans le new (donc vient d'être jouée)
                if (!cardsInHand.Contains(card)) {

                    // The loop has to break after removal, because RemoveCard changes HandCards
                    // and would invalidate this enumerator.
                    foreach (Transform CardTransform in HandCards) {

                        //On cherche la transform de la carte dans la liste des cartes descendantes
                        if (CardTransform.GetComponent<CardView>().Card.CardID == card.CardID) {
                            RemoveCard(CardTransform, CardTransform.GetComponent<CardView>().CardIndexUI);
                            Singleton<PoolSystem>.Get.Destroy(CardTransform.gameObject);
                            break;
                        }
                    }
                }
            }

            //On le remplace
            currentHand = cardsInHand;

            // Anchors and cards are laid out once, after every addition and removal.
            Refresh();
        }
    }

    #endregion

    #region Anchor

    /// <summary>
    /// Creates an empty anchor parented to the hand with a gizmo component; its position is set
    /// later by RefreshAnchorPosition.
    /// </summary>
    public void AddAnchorPoint() {

        // The name uses the current count, so names can repeat after anchors are removed.
        GameObject anchor = new GameObject("Anchor" + AnchorPoints.Count);
        anchor.AddComponent<AnchorGizmo>();

        anchor.transform.SetParent(gameObject.transform);
        anchor.transform.localEulerAngles = Vector3.zero;

        AnchorPoints.Add(anchor.transform);
    }

    /// <summary>
    /// Always destroys the first anchor in the list whatever index is given; since every layout
    /// re-places anchors by index, only the number of anchors affects the result.
    /// </summary>
    public void RemoveAnchorPoint(int _index) {

        Destroy(AnchorPoints[0].gameObject);
        AnchorPoints.RemoveAt(0);
    }

    /// <summary>
    /// Finds the hand card with the given ID and returns its board place, player and the anchor at
    /// its position. If no card matches, anchorTransform stays null.
    /// </summary>
    public AnchorTokenStruct GetAnchor(int _cardID) {

        AnchorTokenStruct testTransformStruct = new AnchorTokenStruct();
        testTransformStruct.anchorTransform = null;

        // The index only advances for non-null card transforms, so destroyed entries do not shift
        // the anchor lookup.
        int currentAnchorIndex = 0;

        foreach(Transform CardTransform in HandCards) {

            if (CardTransform != null) {
                CardView cardBehavior = CardTransform.GetComponent<CardView>();

                if (cardBehavior.Card.CardID == _cardID) {
                    testTransformStruct.boardPlace = cardBehavior.Card.BoardPlace;
                    testTransformStruct.PlayerID = cardBehavior.Card.PlayerID;
                    testTransformStruct.anchorTransform = AnchorPoints[currentAnchorIndex];
                    return testTransformStruct;
                }

                currentAnchorIndex++;
            }
        }

        return testTransformStruct;
    }

    #endregion

    #region Card Info

    //Show Card Infos
    public void ShowBlackPanel() {

        // Activates the panel before fading to 60 % black so the fade is visible.
        BlackPanel.gameObject.SetActive(true);
        BlackPanel.DOColor(new Color(0, 0, 0, 0.6f), 0.15f);
    }

    //Hide Card Infos
    public void HideBlackPanel() {

        // The panel is deactivated only once the fade to transparent ends.
        BlackPanel.DOColor(new Color(0, 0, 0, 0), 0.15f).OnComplete(() => {
            BlackPanel.gameObject.SetActive(false);
        });
        // Hiding the panel also clears any card info shown on top of it.
        HideInfo();
    }

    /// <summary>
    /// Fills the info panel for one card type from GameView's card data through localization terms,
    /// then shows every part instantly, since a zero-duration fade applies at once.
    /// </summary>
    public void ShowInfo(e_CardType _cardType) {

        e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>
                (Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        TextUp.GetComponent<Localize>().SetTerm(Singleton<GameView>.Get.GetCardData(_cardType).CardEffectInfosLong);
        TextDown.GetComponent<Localize>().SetTerm(Singleton<GameView>.Get.GetCardData(_cardType).CardBonusInfos);
        TextCardName.GetComponent<Localize>().SetTerm(Singleton<GameView>.Get.GetCardData(_cardType).CardName);
        // The bonus amount is written directly as text instead of through a localization term.
        TextBonus.text = Singleton<GameView>.Get.GetCardData(_cardType).CardBonusAmount.ToString() + "";

        // A Blaireau card gets an extra localized line while cards are being played to the
        // council.
        if (_cardType == e_CardType.Blaireau && roundState == e_RoundState.PlayCardToCouncil) TextCardName.text += "\n" + ScriptLocalization.Get("CAT_GAME/CANT_BE_PLAYED");

        // An enum value beyond the end of either sprite array throws here.
        LogoAction.sprite = LogoActionSprite[(int)_cardType];
        LogoBonus.sprite = LogoBonusSprite[(int)_cardType];

        PanelUp.DOFade(1, 0);
        TextUp.DOFade(1, 0);

        PanelDown.DOFade(1, 0);
        TextDown.DOFade(1, 0);

        PanelBonus.DOFade(1, 0);
        TextBonus.DOFade(1, 0);

        TextCardName.DOFade(1, 0);

        LogoAction.DOFade(1, 0);
        LogoBonus.DOFade(1, 0);
    }

    /// <summary>
    /// Hides each info element instantly with a zero-duration fade to alpha 0, matching the
    /// elements ShowInfo reveals.
    /// </summary>
    public void HideInfo() {
        PanelUp.DOFade(0, 0);
        TextUp.DOFade(0, 0);

        PanelDown.DOFade(0, 0);
        TextDown.DOFade(0, 0);

        PanelBonus.DOFade(0, 0);
        TextBonus.DOFade(0, 0);

        TextCardName.DOFade(0, 0);

        LogoAction.DOFade(0, 0);
        LogoBonus.DOFade(0, 0);
    }

    #endregion

    #region Tutorial

    /// <summary>
    /// Clears the hover flag on every hand card.
    /// </summary>
    public void TutoFixCardSelection() {
        foreach (Transform t in HandCards) {
            t.GetComponent<CardView>().isHover = false;
        }
    }

    #endregion
}
