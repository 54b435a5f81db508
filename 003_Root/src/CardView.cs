/*
 * Handles touch input on a card that sits in the player's hand or in the reserve. Turn, round
 * state and the tutorial's permission decide whether input is accepted; the current player and
 * round state are recomputed through GameEngine from GameManager's command list on each call. Each
 * Unity mouse callback passes the tutorial gate and then calls its *Game counterpart. A hand card
 * rises on hover, is picked up on press or drag, follows the pointer, and on release is played
 * through GameManager and handed back to the pool. During FillUpHand, one tap on a reserve card
 * opens its info after 0.2 s, and a quick second tap draws it instead. isReady is cleared before
 * some tweens and set again when they complete, so overlapping hover animations are skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CardView : MonoBehaviour
{
    [Space(20)]
    public Vector3 baseScale = Vector3.one * 0.9f;

    public bool isReady = true;

    public Card Card;
    public HandView HandView;
    /// <summary>
    /// Slot index passed to HandView.RemoveCard when this card is picked up.
    /// </summary>
    public int CardIndexUI;

    public bool isDragging;
    public bool isSelected;
    /// <summary>
    /// isHover follows the pointer (set on enter, cleared on exit). onHover only makes sure the
    /// info sound plays once per hover.
    /// </summary>
    public bool isHover;
    public bool onHover;
    public bool isOnBoard;

    /// <summary>
    /// Both are set in OnSelectCard: screenPoint keeps the card's depth from the camera, and offset
    /// keeps the grabbed point under the pointer while dragging.
    /// </summary>
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 hoverTransform;
    private Vector3 baseRotationOnHover;

    [Space(20)]
    public e_OutlineType OutlineType;
    public GameObject Outline;
    /// <summary>
    /// Indexed by (int)e_OutlineType, so it needs an entry for each outline type that is used.
    /// </summary>
    public Material[] OutlineMat;
    public Renderer OutlineRenderer;

    public bool CanBeSelected = true;

    public List<Renderer> RendererList;

    [Space(20)]
    public Renderer BlobShadowRenderer;
    public GameObject GlowTransform;
    public GameObject CrossClose;
    public Sequence Sequence;

    public float HoverMoveUp = 0.05f;
    /// <summary>
    /// Subtracted from the screen-space depth while dragging, so the dragged card sits slightly
    /// closer to the camera than where it was picked up.
    /// </summary>
    public float ShowUp = 0.05f;

    [Space(20)]
    public Vector3 cursorPoint;
    public Vector3 tempPos;

    /// <summary>
    /// Non-null while a first reserve tap waits for a possible second tap.
    /// </summary>
    private Coroutine doubleClickCoroutine;
    /// <summary>
    /// When set, a reserve card ignores hover, exit and taps.
    /// </summary>
    public bool IsLocked = false;

    public float HoverMoveUpReserve = 0.05f;

    [Space(20)]
    public Material AlternateMaterial;
    public Material AlternateBackMaterial;
    public Renderer CardRenderer;

    void Awake()
    {
        // A forced refresh applies the blue material even if OutlineType already holds Blue.
        RefreshOutline(e_OutlineType.Blue, true);
        BlobShadowRenderer.gameObject.SetActive(false);
        Fade(true);


        // With AlternativeCards on, renderer materials 0 and 1 take the textures of
        // AlternateBackMaterial and AlternateMaterial.
        if(Singleton<GameParams>.Get.AlternativeCards)
        {
            CardRenderer.materials[0].mainTexture = AlternateBackMaterial.mainTexture;
            CardRenderer.materials[1].mainTexture = AlternateMaterial.mainTexture;
        }
    }

    public void OnEnable()
    {
        // The card's transform and collider are reset on each enable, so a reused card starts at
        // its parent's origin, unrotated, at baseScale.
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = baseScale;
        GetComponent<BoxCollider>().enabled = true;
    }

    private bool ActionTutoAllowed()
    {
        if (Singleton<TutoPhaseManager>.Get.ActionsAreFree())
        {
            return true;
        }
        // With the tutorial not free, only the card type it asks for is allowed, and only while
        // the needed action is playing a card, drawing from the reserve or expanding the hand.
        return (Singleton<TutoPhaseManager>.Get.WhichCardNeeded() == Card.CardType &&
           (Singleton<TutoPhaseManager>.Get.WhichActionNeeded() == e_ActionToDo.PlayCard ||
           Singleton<TutoPhaseManager>.Get.WhichActionNeeded() == e_ActionToDo.DrawFromReserve ||
           Singleton<TutoPhaseManager>.Get.WhichActionNeeded() == e_ActionToDo.ExpandHand));
    }

    private void OnMouseDown()
    {
        // Presses without an active touch are ignored, so only touch-driven presses reach the game
        // logic.
        if (Input.touchCount <= 0)
        {
            return;
        }

        if (Singleton<GameParams>.Get.UseTutorial)
        {
            if (ActionTutoAllowed())
            {
                OnMouseDownGame();
            }
            else if(!Singleton<TutoPhaseManager>.Get.ActionsAreFree())
            {
                // Even a card the tutorial did not ask for passes the press through while the
                // needed action is ExpandHand, so the player can open the hand from any card.
                if (Singleton<TutoPhaseManager>.Get.WhichActionNeeded() == e_ActionToDo.ExpandHand)
                {
                    OnMouseDownGame();

                }
            }
            else
            {
                OnMouseDownGame();
            }
        }
        else
        {
            OnMouseDownGame();
        }
    }

    private void OnMouseUp()
    {
        if (Input.touchCount <= 0)
        {
            return;
        }

        if (!Singleton<GameView>.Get.isInterractable)
        {
            return;
        }

        if (Singleton<GameParams>.Get.UseTutorial)
        {
            if (ActionTutoAllowed())
            {
                OnMouseUpGame();
            }
        }
        else
        {
            OnMouseUpGame();
        }
    }

    private void OnMouseEnter()
    {
        if (Singleton<GameParams>.Get.UseTutorial)
        {
            if (ActionTutoAllowed())
            {
                OnMouseEnterGame();
            }
        }
        else
        {
            OnMouseEnterGame();
        }
    }

    private void OnMouseOver()
    {
        if (Singleton<GameParams>.Get.UseTutorial)
        {
            if (ActionTutoAllowed())
            {
                OnMouseOverGame();
            }
        }
        else
        {
            OnMouseOverGame();
        }
    }

    private void OnMouseDrag()
    {
        if (Input.touchCount <= 0)
            return;

        if (!Singleton<GameView>.Get.isInterractable)
        {
            return;
        }

        if (Singleton<GameParams>.Get.UseTutorial)
        {
            if (ActionTutoAllowed())
            {
                OnMouseDragGame();
            }
        }
        else
        {
            OnMouseDragGame();
        }
    }

    private void OnMouseExit()
    {
        if (Singleton<GameParams>.Get.UseTutorial)
        {
            if (ActionTutoAllowed())
            {
                OnMouseExitGame();
            }
        }
        else
        {
            OnMouseExitGame();
        }
    }

    private void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended)
            {
                // A touch that ends re-runs the hover or exit logic, depending on isHover, so the
                // card settles in the right raised or lowered state.
                if (isHover)
                {
                    OnMouseOver();
                }
                else
                {
                    OnMouseExit();
                }
                
            }

        }
    }

    private void OnMouseDownGame()
    {

        // The current player ID comes from evaluating the command list starting at index 0.
        int PlayerToPlay = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        // When it is not the main player's turn, or the view is not interactable, a press can only
        // open a collapsed hand.
        if (PlayerToPlay != Singleton<GameView>.Get.MainPlayerID || !Singleton<GameView>.Get.isInterractable)
        {
            //Quand la main rentre
            if (HandView.isReady && !HandView.IsExpanded && isReady && Card.BoardPlace == e_BoardPlace.Hand)
            {
                HandView.SwitchHand();
            }
            return;
        }

        // The press position is recorded so that OnMouseDragGame can start a drag once the pointer
        // has moved far enough.
        cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        e_RoundState RoundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);


        if (Card.BoardPlace == e_BoardPlace.Hand)
        {
            // In a play state, pressing a hovered card in a ready, expanded hand picks it up, and
            // pressing a collapsed hand opens it. A Blaireau card can never be picked up for the
            // council.
            if (RoundState == e_RoundState.PlayLastCardToVillage ||
            RoundState == e_RoundState.PlayFirstCardToVillage ||
            RoundState == e_RoundState.PlayCardToCouncil ||
            RoundState == e_RoundState.PlayCardToVillage)
            {
                if (HandView.isReady && HandView.IsExpanded && isHover && isReady)
                {
                    if (Card.CardType == e_CardType.Blaireau && RoundState == e_RoundState.PlayCardToCouncil)
                    {
                        return;
                    }
                    OnSelectCard();
                }
                // Main qui se sort en main cliquée
                else if (HandView.isReady && !HandView.IsExpanded && isReady)
                {
                    HandView.SwitchHand();
                }
            }
            else if (RoundState == e_RoundState.ActivateCardEffect)
            {
                if (HandView.isReady && HandView.IsExpanded && isHover && isReady)
                {
                    // During an effect, the current effect decides through GetNeeded whether this
                    // card is selected. The view is then refreshed and the hand collapses.
                    if (Singleton<GameView>.Get.CurrentEffect != null && Singleton<GameView>.Get.CurrentEffect.GetNeeded(Card))
                    {
                        RefreshOutline(e_OutlineType.Green, false);
                        Outline.SetActive(false);
                        isSelected = true;
                        
                    }
                    else
                    {
                        Outline.SetActive(false);
                        isSelected = false;
                    }
                    
                    Singleton<GameView>.Get.Refresh();
                    HandView.SwitchHand();
                }
                // Main qui se sort en main cliquée
                else if (HandView.isReady && !HandView.IsExpanded)
                {
                    // With the hand collapsed, tapping a selected card removes it from the
                    // effect's selection and kills its Sequence. Tapping any other card opens the
                    // hand.
                    if (isSelected)
                    {
                        if (Singleton<GameView>.Get.CurrentEffect != null)
                        {
                            Singleton<GameView>.Get.CurrentEffect.RemoveSelectedCard(Card.CardID);
                            Outline.SetActive(false);
                            isSelected = false;

                            Sequence.Kill();
                            Sequence = null;

                            Singleton<GameView>.Get.Refresh();
                        }
                        
                    }
                    else
                    {
                        HandView.SwitchHand();
                    }
                    
                }

            }
            else
            {
                if (HandView.isReady && !HandView.IsExpanded)
                {
                    HandView.SwitchHand();
                }
            }

        }
        else if (Card.BoardPlace == e_BoardPlace.Reserve)
        {
            if (!Singleton<GameView>.Get.isInterractable)
            {
                return;
            }
            if (RoundState == e_RoundState.FillUpHand)
            {
                if (IsLocked == true)
                {
                    return;
                }

                // Double tap: the first tap starts a 0.2 s timer that opens the info view. A
                // second tap before it fires stops the timer and draws the card. Example: taps at
                // 0 s and 0.15 s draw the card; taps at 0 s and 0.3 s show info at 0.2 s, and the
                // second tap starts a new timer.
                if (doubleClickCoroutine == null)
                {
                    doubleClickCoroutine = StartCoroutine(DoubleClick());
                }
                else
                {
                    StopCoroutine(doubleClickCoroutine);
                    doubleClickCoroutine = null;
                    Singleton<GameView>.Get.DrawCardInfoView.AutoDrawFromReserve(Card);
                }
            }
        }
    }

    private void OnMouseDragGame()
    {
        int PlayerToPlay = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        if (PlayerToPlay != Singleton<GameView>.Get.MainPlayerID || !Singleton<GameView>.Get.isInterractable)
        {
            return;
        }
        
        e_RoundState RoundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        if (Card.BoardPlace == e_BoardPlace.Hand)
        {
            if (RoundState == e_RoundState.PlayLastCardToVillage ||
            RoundState == e_RoundState.PlayFirstCardToVillage ||
            RoundState == e_RoundState.PlayCardToCouncil ||
            RoundState == e_RoundState.PlayCardToVillage)
            {
                // Every drag frame starts a new 0.1 s tween toward the pointer's world point plus
                // the grab offset, which makes the card trail the finger slightly.
                if (isDragging)
                {
                    cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                    cursorPoint -= Vector3.forward * ShowUp;

                    var curPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
                    transform.DOMove(curPosition, 0.1f);
                    transform.DOScale(baseScale, 0.25f);
                }
                else
                {
                    // If the card is not yet dragging, it is picked up once the pointer has moved
                    // more than 100 px from the press point, under the same conditions as picking
                    // it up by press.
                    if (DeltaMove() && HandView.isReady && HandView.IsExpanded && isHover && isReady)
                    {
                        if (Card.CardType == e_CardType.Blaireau && RoundState == e_RoundState.PlayCardToCouncil)
                        {
                            return;
                        }
                        OnSelectCard();
                    }
                }
                    
            }
        }
    }

    private void OnMouseUpGame()
    {
        int PlayerToPlay = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        if (PlayerToPlay != Singleton<GameView>.Get.MainPlayerID)
        {
            return;
        }

        e_RoundState RoundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);


        if (Card.BoardPlace == e_BoardPlace.Hand)
        {
            if (RoundState == e_RoundState.PlayLastCardToVillage ||
                RoundState == e_RoundState.PlayFirstCardToVillage ||
                RoundState == e_RoundState.PlayCardToCouncil ||
                RoundState == e_RoundState.PlayCardToVillage)
            {
                // Releasing a dragged card refreshes the hand layout first, then plays the card,
                // and only then clears isDragging.
                if (isDragging)
                {
                    HandView.Refresh();
                    ReleaseCardToBoard();
                    isDragging = false;
                }
            }
        }
    }

    private void OnMouseEnterGame()
    {

        if(Card == null)
        {
            return;
        }
        // Enter events are ignored while a hover or exit tween has isReady cleared.
        if (!isReady)
        {
            return;
        }

        int PlayerToPlay = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        e_RoundState RoundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        if (Card.BoardPlace == e_BoardPlace.Hand)
        {
            isHover = true;
            if (HandView.IsExpanded && HandView.isReady)
            {
                HandView.ShowInfo(Card.CardType);
            }

            if (HandView.isReady && HandView.IsExpanded && CanBeSelected)
            {
                // During an effect, a green outline is shown only when the current effect is
                // Renard.
                if (RoundState == e_RoundState.ActivateCardEffect &&
                    PlayerToPlay == Singleton<GameView>.Get.MainPlayerID)
                {
                    if (Singleton<GameView>.Get.isInterractable && Singleton<GameView>.Get.CurrentEffect != null &&
                        Singleton<GameView>.Get.CurrentEffect.GetEffectType() == e_Effect.Renard)
                    {
                        RefreshOutline(e_OutlineType.Green, false);
                        Outline.SetActive(true);
                    }
                    else
                    {
                        Outline.SetActive(false);
                    }
                }
                else if (RoundState == e_RoundState.PlayLastCardToVillage ||
                         RoundState == e_RoundState.PlayFirstCardToVillage ||
                         RoundState == e_RoundState.PlayCardToCouncil ||
                         RoundState == e_RoundState.PlayCardToVillage)
                {
                    if (Singleton<GameView>.Get.isInterractable && PlayerToPlay == Singleton<GameView>.Get.MainPlayerID)
                    {
                        if (Card.CardType == e_CardType.Blaireau && RoundState == e_RoundState.PlayCardToCouncil)
                        {
                            return;
                        }
                        RefreshOutline(e_OutlineType.Green, false);
                        Outline.SetActive(true);
                    }
                    else
                    {
                        Outline.SetActive(false);
                    }
                }
                else
                {
                    Outline.SetActive(false);
                }

                // Only on the main player's turn does the card rise to HoverMoveUp and scale to
                // twice baseScale. If the pointer has left by the time the tween completes, the
                // exit logic runs then so the card does not stay raised.
                if (Singleton<GameView>.Get.MainPlayerID == PlayerToPlay)
                {
                    transform.DOLocalMoveZ(HoverMoveUp, 0.25f);
                    transform.DOScale(baseScale * 2f, 0.25f).OnComplete(() =>
                    {
                        isReady = true;
                        if (!isHover)
                        {
                            OnMouseExit();
                        }
                    });
                }
                else
                {
                    isReady = true;
                }
            }
            else if (HandView.isReady && HandView.IsExpanded && !CanBeSelected)
            {
                if (Singleton<GameView>.Get.MainPlayerID == PlayerToPlay)
                {
                    transform.DOLocalMoveZ(HoverMoveUp, 0.25f);
                    transform.DOScale(baseScale * 2f, 0.25f).OnComplete(() =>
                    {
                        isReady = true;
                        if (!isHover)
                        {
                            OnMouseExit();
                        }
                    });
                }
                else
                {
                    isReady = true;
                }
            }
        }
        else if (Card.BoardPlace == e_BoardPlace.Reserve)
        {

            if (PlayerToPlay == Singleton<GameView>.Get.MainPlayerID)
            {
                if(IsLocked == true)
                {
                    return;
                }

                // A reserve card reacts only during FillUpHand on the main player's turn: blue
                // outline, a small rise and a 1.1 times scale.
                if (RoundState == e_RoundState.FillUpHand)
                {
                    isHover = true;
                    isReady = false;
                    RefreshOutline(e_OutlineType.Blue, false);
                    Outline.SetActive(true);

                    transform.DOLocalMoveZ(HoverMoveUpReserve, 0.25f);
                    transform.DOScale(baseScale * 1.1f, 0.25f).OnComplete(() => isReady = true);
                }
            }
        }

    }
    private void OnMouseOverGame()
    {
        if(Card == null)
        {
            return;
        }
        if (Card.BoardPlace == e_BoardPlace.Hand)
        {
            if (isDragging)
            {
                return;
            }
            // onHover keeps the info sound to once per hover. OnMouseEnter is then called again on
            // every over event, so the hover state follows changes in turn and round state.
            if (!onHover && HandView.IsExpanded && HandView.isReady)
            {
                SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);
                onHover = true;
            }

            OnMouseEnter();
        }
    }
    private void OnMouseExitGame()
    {
        if(Card == null)
        {
            return;
        }
        int PlayerToPlay = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        isHover = false;
        onHover = false;

        e_RoundState RoundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        if (Card.BoardPlace == e_BoardPlace.Hand)
        {
            if (HandView.isReady && HandView.IsExpanded)
            {
                Outline.SetActive(false);
                HandView.HideInfo();
                isReady = false;
                // The hand card returns to Z 0 and to a uniform scale of 1, not to baseScale. With
                // baseScale 0.9, the hover scale is 1.8 and after exit it is 1.0.
                transform.DOLocalMoveZ(0, 0.25f);
                transform.DOScale(1f, 0.25f).OnComplete(() => isReady = true);
            }
        }
        else if(Card.BoardPlace == e_BoardPlace.Reserve)
        {
            if (IsLocked == true)
            {
                return;
            }
            isReady = false;

            // During FillUpHand on the main player's turn, the blue outline stays on after exit,
            // so drawable reserve cards remain marked.
            if (RoundState == e_RoundState.FillUpHand && PlayerToPlay == Singleton<GameView>.Get.MainPlayerID)
            {
                RefreshOutline(e_OutlineType.Blue, false);
                Outline.SetActive(true);
            }
            else
            {
                Outline.SetActive(false);
            }
            transform.DOLocalMoveZ(-0.01f, 0.25f);
            transform.DOScale(baseScale * 1f, 0.25f).OnComplete(() => isReady = true);
        }
    }

    private bool DeltaMove()
    {
        tempPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        // Distance is in screen pixels. Example: a press at (500,300) and a pointer at (560,380)
        // are exactly 100 px apart, which is not over the threshold, so the result is false.
        if (Mathf.Abs(Vector3.Distance(tempPos, cursorPoint)) > 100f)
        {
            return true;
        }
        return false;
    }

    private IEnumerator DoubleClick()
    {
        yield return new WaitForSeconds(0.2f);

        // Runs only if no second tap came within 0.2 s. Clearing the handle lets the next tap
        // start a new double-tap cycle.
        Singleton<GameView>.Get.DrawCardInfoView.Show(true, Card);
        SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);
        StopCoroutine(doubleClickCoroutine);
        doubleClickCoroutine = null;
    }

    private void OnSelectCard()
    {
        isDragging = true;

        SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);
        HandView.HideInfo();
        // The card is removed from the hand layout and the hand collapses, so the card can move
        // freely with the pointer.
        HandView.RemoveCard(transform, CardIndexUI);
        HandView.SwitchHand();
        Outline.SetActive(false);

        transform.DOLocalRotate(Vector3.zero, 0.1f);

        //force card on mouse
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        //Create a GlowCircle on the card
        GlowTransform = Singleton<PoolSystem>.Get.Instantiate(Singleton<PoolSystem>.Get.GlowTransformPrefab);
        GlowTransform.transform.SetParent(transform);
        // The glow is a pooled object parented to the card, placed slightly in front of it, and
        // set to its Middle state while the card is dragged.
        GlowTransform.transform.localPosition = new Vector3(0, 0, -0.001f);
        GlowTransform.transform.localEulerAngles = Vector3.zero;
        GlowTransform.transform.localScale = Vector3.one;

        GlowTransformView tempGlowTransformView = GlowTransform.GetComponent<GlowTransformView>();
        tempGlowTransformView.SetGlowTransformState(e_GlowTransformState.Middle);
    }

    public void ReleaseCardToBoard()
    {
        // Needs the GlowTransform created by OnSelectCard. The release position is stored on
        // GameView.
        Singleton<GameView>.Get.ReleaseClickPosition = transform.position;

        // The glow is reparented to the board before the card goes back to the pool, and switched
        // to its High state.
        GlowTransform.transform.SetParent(Singleton<GameView>.Get.BoardView.transform);

        GlowTransformView tempGlowTransformView = GlowTransform.GetComponent<GlowTransformView>();
        tempGlowTransformView.SetGlowTransformState(e_GlowTransformState.High);

        PlayCard();
        
    }

    private void PlayCard()
    {
        e_RoundState RoundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        isOnBoard = true;

        HandView.LastPlayedCard = transform.gameObject;


        // The round state picks the GameManager call. The first village card passes false, and the
        // last or a regular village card passes true. In any other state nothing is sent, yet the
        // card is still refreshed and returned to the pool.
        switch (RoundState)
        {
            case e_RoundState.PlayFirstCardToVillage:
                Singleton<GameManager>.Get.PlayCardToVillage(Singleton<GameView>.Get.MainPlayerID, Card.CardID, false);
                break;

            case e_RoundState.PlayLastCardToVillage:
                Singleton<GameManager>.Get.PlayCardToVillage(Singleton<GameView>.Get.MainPlayerID, Card.CardID, true);
                break;

            case e_RoundState.PlayCardToCouncil:
                Singleton<GameManager>.Get.PlayCardToCouncil(Singleton<GameView>.Get.MainPlayerID, Card.CardID);
                break;

            case e_RoundState.PlayCardToVillage:
                Singleton<GameManager>.Get.PlayCardToVillage(Singleton<GameView>.Get.MainPlayerID, Card.CardID, true);
                break;
        }

        if (Singleton<GameParams>.Get.UseTutorial)
        {
            Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.PlayCard, Card.CardType);
        }

        Singleton<GameView>.Get.Refresh();

        
        
        // The card object goes back to the pool only after the tutorial step and the view refresh.
        Singleton<PoolSystem>.Get.Destroy(gameObject);
    }

    public void ReplaceCardInHand()
    {
        // Only a card flagged as on board scales back to one and loses the flag.
        if (isOnBoard)
        {
            transform.DOScale(Vector3.one, 0.5f);
            isOnBoard = false;
        }
    }

    public void SwitchOutline(bool _enable)
    {
        e_RoundState RoundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        if (_enable)
        {
            // In the council round a Blaireau card is dimmed instead of re-coloured, but its
            // outline is still switched on.
            if (Card.CardType == e_CardType.Blaireau && RoundState == e_RoundState.PlayCardToCouncil)
            {
                Fade(false);
            }
            else if(RoundState == e_RoundState.PlayFirstCardToVillage || 
                    RoundState == e_RoundState.PlayCardToCouncil|| 
                    RoundState == e_RoundState.PlayLastCardToVillage || 
                    RoundState == e_RoundState.PlayCardToVillage)
            {
                RefreshOutline(e_OutlineType.Blue, false);

            }
            if(!Outline.activeSelf)
            {
                Outline.SetActive(true);
            }

        }
        else
        {
            Outline.SetActive(false);
        }
    }

    public void RefreshOutline(e_OutlineType _OutlineType, bool _forceRefresh = false)
    {
        // Every call first fades the card back to full white. The material is swapped only when
        // the type changes, unless the swap is forced.
        Fade(true);
        if (_forceRefresh)
        {
            OutlineType = _OutlineType;
            OutlineRenderer.material = OutlineMat[(int)OutlineType];
        }
        else
        {
            if (OutlineType != _OutlineType)
            {
                OutlineType = _OutlineType;
                OutlineRenderer.material = OutlineMat[(int)OutlineType];
            }

        }
    }

    public void Fade(bool _in)
    {
        // Fading tweens each material's color over 1 s, to white when fading in and to 40 percent
        // white when fading out.
        if (_in)
        {
            foreach (Renderer _renderer in RendererList)
            {
                foreach (Material _material in _renderer.materials)
                {
                    _material.DOColor(Color.white, 1f);
                }
            }
        }
        else
        {
            foreach (Renderer _renderer in RendererList)
            {
                foreach (Material _material in _renderer.materials)
                {
                    _material.DOColor(Color.white * 0.4f, 1f);
                }
            }

        }

    }

    private void FillUpRendererList()
    {
        // Inactive children are included. Only renderers whose material uses the shader named
        // below are kept for Fade.
        Renderer[] myRenderers = this.GetComponentsInChildren<Renderer>(true);
        RendererList = new List<Renderer>();
        for (int i = 0; i < myRenderers.Length; i++)
        {
            
            if (myRenderers[i].material.shader.name.Equals("Unlit/Texture Colored"))
            {
                RendererList.Add(myRenderers[i]);
            }
        }
    }
}
