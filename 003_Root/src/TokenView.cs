/*
 * Draws and drives one board token that stands for a stack of same-type cards in a player's
 * village or in the council. Mouse enter, exit and down first pass a tutorial gate, then ask
 * GameEngine.ComputeEvents over GameManager's command list for the current player and round state
 * before reacting. RefreshView takes the token's CardList, counts face-up and face-down cards, and
 * redraws counts, pips, particles, selection and close button. It then calls RefreshEvolutionStack
 * for the tier look. RefreshTokenState turns TokenState into outline, inline, lock and tint
 * effects, so handlers must set TokenState before calling it.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UITouch = UnityEngine.Touch;
public class TokenView : MonoBehaviour {
    /// <summary>
    /// Its CardType, BoardPlace and PlayerID drive the tutorial check, the board lookup in
    /// ExpandToken and the border material.
    /// </summary>
    public Card card;
    /// <summary>
    /// Assigned by RefreshView and fetched again from the engine by ExpandToken before the expand
    /// view opens.
    /// </summary>
    public CardList CardList;

    /// <summary>
    /// The token reacts to hover, exit and info clicks only when one of these two views is non-null
    /// and isReady.
    /// </summary>
    [Space(20)] [HideInInspector] public VillageView villageView;
    [HideInInspector] public CouncilView councilView;
    /// <summary>
    /// Tier set by RefreshView from the face-up count: 0 gives NONE, 1 LOW, 2 MIDDLE, 3 or more
    /// HIGH.
    /// </summary>
    [Space(20)] public e_EvolutionStack EvolutionStack;

    /// <summary>
    /// Written by the pointer handlers and drawn by RefreshTokenState, which reads it as it stands.
    /// </summary>
    public e_TokenState TokenState;

    [Space(20)] public TextMeshPro VisibleText;

    public TextMeshPro HiddenText;
    [Space(20)] public GameObject InLineFX;
    public GameObject OutLineFX;
    public GameObject LockedFX;
    /// <summary>
    /// Three effects: index 0 is lit for MIDDLE, index 1 for HIGH, and index 2 is only ever
    /// switched off here.
    /// </summary>
    public GameObject[] Particules;
    public GameObject BorderFX;
    /// <summary>
    /// Index 1 is the face texture for MIDDLE and index 2 for HIGH.
    /// </summary>
    public Texture[] TextTextures;
    /// <summary>
    /// Indexed by e_OutlineType cast to int and shared by the outline and the inline renderers.
    /// </summary>
    [Space(20)] public Material[] OutlineMaterial;
    public Renderer OutLineRenderer;
    /// <summary>
    /// Indexed by e_CardType cast to int, so its order must follow that enum.
    /// </summary>
    public Material[] BorderMaterial;
    public Renderer BorderRenderer;
    /// <summary>
    /// Tint captured in Awake; every state except ACTION_BAD puts it back on the border after
    /// ACTION_BAD set it to black.
    /// </summary>
    Color BorderRendererColor;

    /// <summary>
    /// Needs at least four entries: pips 0 to 2 show counts one to three, and pip 3 alone stands
    /// for four or more.
    /// </summary>
    [Space(20)] public GameObject[] HiddenPoints;
    /// <summary>
    /// Indexes 0 and 1 are used directly in round 0, and index 1 is also scaled by
    /// RefreshEvolutionStack.
    /// </summary>
    public GameObject[] VisibleParts;
    public GameObject[] HiddenParts;
    /// <summary>
    /// Shown only while a card effect is active and this stack holds a selected card.
    /// </summary>
    [Space(20)] public GameObject CloseButton;
    /// <summary>
    /// Recomputed by RefreshView from the current effect's selected IDs, and cleared when a click
    /// deselects the stack.
    /// </summary>
    public bool isSelected;
    [Space(20)] public bool canBeSelected = true;
    public bool isProtected;

    /// <summary>
    /// Starting at -1 makes the first RefreshView redraw the face-up count, even when that count is
    /// 0.
    /// </summary>
    private int visible = -1;
    /// <summary>
    /// Last face-down count that was drawn (Awake draws 0). RefreshView only redraws the pips when
    /// the new count differs from it.
    /// </summary>
    private int hide = 0;
    /// <summary>
    /// Every renderer here is tinted by RefreshTokenState; FillUpRendererList can rebuild it.
    /// </summary>
    [Space(20)] public List<Renderer> RendererList;
    /// <summary>
    /// Update kills it whenever the token is not selected.
    /// </summary>
    public Sequence Sequence;
    /// <summary>
    /// Captured in Awake so OnDisable can restore the scale after tweens changed it.
    /// </summary>
    Vector3 baseScale;
    [Space(20)] public Material AlternateMaterial;
    public Material AlternateBackMaterial;
    public Renderer PortraitRenderer;
    public Renderer HiddenPortraitRenderer;
    public void Awake() {
        baseScale = transform.localScale;
        canBeSelected = true;
        isSelected = false;
        // Reset the counters and pips so that the caches visible and hide line up with what is
        // drawn.
        if (VisibleText != null) VisibleText.text = "0";
        HiddenText.text = "0";
        foreach (var item in HiddenPoints) {
            item.SetActive(false);
        }
        if (CloseButton != null) CloseButton.SetActive(false);
        // Read before any state change so the original tint can be restored later.
        BorderRendererColor = BorderRenderer.material.GetColor("_TintColor");

        // Swaps both portrait textures when the game is set to use alternative card art.
        if (GameParams.Get.AlternativeCards) {
            PortraitRenderer.material.mainTexture = AlternateMaterial.mainTexture;
            HiddenPortraitRenderer.material.mainTexture = AlternateBackMaterial.mainTexture;
        }
    }
    /// <summary>
    /// In tutorial mode the click counts only when ActionTutoAllowed agrees; otherwise it goes
    /// straight to the game handler.
    /// </summary>
    void OnMouseDown() {
        if (GameParams.Get.UseTutorial) {
            if (ActionTutoAllowed()) {
                OnMouseDownGame();
            }
        } else {
            OnMouseDownGame();
        }
    }
    void OnMouseEnter() {
        if (GameParams.Get.UseTutorial) {
            if (ActionTutoAllowed()) {
                OnMouseEnterGame();
            }
        } else {
            OnMouseEnterGame();
        }
    }
    void OnMouseExit() {
        if (GameParams.Get.UseTutorial) {
            if (ActionTutoAllowed()) {
                OnMouseExitGame();
            }
        } else {
            OnMouseExitGame();
        }
    }

    /// <summary>
    /// Free actions allow everything. Otherwise the card type must match the one the tutorial asks
    /// for, and the needed action must fit this token's place. For example, if SelectTokenVillage
    /// is needed for the right type but the token sits in the council, the result is false.
    /// DisplayTokenInfo is allowed in either place.
    /// </summary>
    bool ActionTutoAllowed() {
        if(TutoPhaseManager.Get.ActionsAreFree())
        {
            return true;
        }

        if(TutoPhaseManager.Get.WhichCardNeeded() != card.CardType)
        {
            return false;
        }

        return TutoPhaseManager.Get.WhichActionNeeded() == e_ActionToDo.SelectTokenVillage && card.BoardPlace == e_BoardPlace.Village 
            || TutoPhaseManager.Get.WhichActionNeeded() == e_ActionToDo.SelectTokenCouncil && card.BoardPlace == e_BoardPlace.Council 
            || TutoPhaseManager.Get.WhichActionNeeded() == e_ActionToDo.DisplayTokenInfo;
    }
    /// <summary>
    /// When another player has the turn, a click only opens the info panel.
    /// </summary>
    void OnMouseDownGame() {
        int mainPlayer = GameEngine.Get.ComputeEvents<int> (GameManager.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        if (mainPlayer != GameView.Get.MainPlayerID) {
            ShowInfos (true);
            return;
        }
        e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        // A click in PlayFirstCardToVillage does nothing.
        if (roundState == e_RoundState.PlayFirstCardToVillage) {

        } else if (roundState == e_RoundState.ActivateCardEffect) {
            if (isSelected) {
                // The token stands for the whole stack, so every card in it is removed from the
                // effect's selection, and the sound and view refresh run for each card while an
                // effect exists.
                foreach (var item in CardList.GetCards ()) {
                    if (GameView.Get.CurrentEffect != null ) {
                        GameView.Get.CurrentEffect.RemoveSelectedCard (item.CardID);
                        isSelected = false;
                        SoundManager.Get.PlaySound(e_Sound.ClickCancel);
                        GameView.Get.Refresh();
                    }
                }
            } else {
                if (canBeSelected) {
                    ExpandToken ();
                }
            }
        } else {
            // The council view is checked first; either ready view opens info and advances the
            // tutorial's info step.
            if (councilView != null && councilView.isReady) {
                ShowInfos (true);
                if(GameParams.Get.UseTutorial)
                {
                    TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.DisplayTokenInfo,card.CardType);
                }
            } else if (villageView != null && villageView.isReady) {
                ShowInfos (true);
                if(GameParams.Get.UseTutorial)
                {
                    TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.DisplayTokenInfo,card.CardType);
                }
            }
        }
    }
    /// <summary>
    /// Hovering gives a green SELECTED state only during ActivateCardEffect, on the main player's
    /// turn and when the token is selectable.
    /// </summary>
    void OnMouseEnterGame() {
        int mainPlayer = GameEngine.Get.ComputeEvents<int> (GameManager.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        if (mainPlayer != GameView.Get.MainPlayerID) {
            return;
        }
        if (villageView != null && villageView.isReady || councilView != null && councilView.isReady) {
            e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
            if (roundState == e_RoundState.ActivateCardEffect) {
                //dans se cas là, les carte ne peuvent pas etre chosie et il ne faut pas afficher le selected (vert)
                if (canBeSelected) {
                    TokenState = e_TokenState.SELECTED;
                    RefreshTokenState ();

                }
            }
        }
    }

    /// <summary>
    /// On exit during ActivateCardEffect the state is chosen by priority: selected gives NONE, then
    /// not selectable gives ACTION_BAD, then protected gives PROTECTED, else ACTION_GOOD. Outside
    /// that round state, only selected or protected tokens are redrawn, and any other TokenState is
    /// left as it was.
    /// </summary>
    void OnMouseExitGame() {
        int mainPlayer = GameEngine.Get.ComputeEvents<int> (GameManager.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        if (mainPlayer != GameView.Get.MainPlayerID) {
            return;
        }
        if (villageView != null && villageView.isReady || councilView != null && councilView.isReady) {
            e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
            if (roundState == e_RoundState.ActivateCardEffect) {
                if (isSelected)
                {
                    TokenState = e_TokenState.NONE;
                }else if( !canBeSelected)
                {
                    TokenState = e_TokenState.ACTION_BAD;
                }else if(isProtected)
                {
                    TokenState = e_TokenState.PROTECTED;
                }else
                {
                    TokenState = e_TokenState.ACTION_GOOD;
                }
                
                RefreshTokenState ();
            }else if(isSelected)
            {
                TokenState = e_TokenState.NONE;
                RefreshTokenState ();
                return;
            }else if(isProtected)
            {
                TokenState = e_TokenState.PROTECTED;
                RefreshTokenState ();
                return;
            }
        }
    }

    /// <summary>
    /// Leaves at once if the expand view is already open or not ready, so repeated clicks cannot
    /// reopen it.
    /// </summary>
    public void ExpandToken() {
        if (GameView.Get.TokenExpandView.isExpanded) {
            return;
        }
        if (!GameView.Get.TokenExpandView.isReady) {
            return;
        }
        if(GameParams.Get.UseTutorial)
        {
            if(card.BoardPlace == e_BoardPlace.Village)
            {
                TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.SelectTokenVillage,card.CardType);
            }else
            {
                TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.SelectTokenCouncil,card.CardType);
            }

        }
        // Village stacks are read with the card owner's PlayerID and council stacks with 0. If
        // BoardPlace is neither of these, the current CardList is shown unchanged.
        CardGroup board;
        if (card.BoardPlace == e_BoardPlace.Village) {
            board = GameEngine.Get.ComputeEvents<CardGroup> (GameManager.Get.commandList, card.PlayerID, e_Evaluation.GetCardsInVillage);
            // CardListTab is indexed by the card type cast to int.
            CardList = board.CardListTab [(int)card.CardType];
        } else if (card.BoardPlace == e_BoardPlace.Council) {
            board = GameEngine.Get.ComputeEvents<CardGroup> (GameManager.Get.commandList, 0, e_Evaluation.GetCardsInCouncil);
            CardList = board.CardListTab [(int)card.CardType];
        }
        GameView.Get.TokenExpandView.Show (CardList, transform);
    }

    public void ShowInfos(bool _enable) {
        GameView.Get.TokenInfoView.Show (_enable, card.CardType);
    }
    /// <summary>
    /// Caches the list even when round 0 returns early, so ExpandToken and later calls see the
    /// newest stack.
    /// </summary>
    public void RefreshView(CardList _cardList) {
        CardList = _cardList;
        
        int round = GameEngine.Get.ComputeEvents<int> (GameManager.Get.commandList, 0, e_Evaluation.CurrentRound);
        e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        // In round 0 an opponent's token shows only its first hidden part, and the main player's
        // token shows its first two visible parts with the count fixed at 1. Both return before
        // counts, selection and the close button are updated.
        if ( round == 0) {
            if(card.PlayerID != GameView.Get.MainPlayerID)
            {
                foreach (var item in VisibleParts) {
                    item.SetActive(false);
                }
                foreach (var item in HiddenParts) {
                    item.SetActive(false);
                }
                HiddenParts[0].SetActive(true);
                return;
            }
            else
            {
                foreach (var item in VisibleParts) {
                    item.SetActive(false);
                }
                foreach (var item in HiddenParts) {
                    item.SetActive(false);
                }            
                VisibleParts[0].SetActive(true);
                VisibleParts[1].SetActive(true);
                VisibleText.text = "1" + string.Empty;
                return;
            }
        } else {
            // From round 1 on, every visible part is on and every hidden part is off.
            foreach (var item in VisibleParts) {
                item.SetActive(true);
            }
            foreach (var item in HiddenParts) {
                item.SetActive(false);
            }
        }

        int cardvisible = 0;
        int cardhide = 0;

        foreach (Card item in _cardList.GetCards()) {
            if (item.IsVisible) {
                cardvisible++;
            }else {
                cardhide++;
            }
        }
        // Pips and the hidden count are redrawn only when the face-down count changed since the
        // last call.
        if(cardhide != hide)
        {
            // This runs before hide is updated, so HideEffect still sees the old count. It runs
            // only when the count grows while the current effect is Sanglier.
            if(GameView.Get.CurrentEffect != null && cardhide > hide && GameView.Get.CurrentEffect.GetEffectType() == e_Effect.Sanglier)
            {
                HideEffect();
            }
            HiddenText.text = cardhide + string.Empty;
            // Example: a count of 2 lights pips 0 and 1 with a punch and turns off pips 2 and 3. A
            // count of 5 shows pip 3 alone, and the text reads 5.
            if (cardhide >= 4) {
                for (int i = 0; i < 3; i++) {
                    HiddenPoints[i].SetActive(false);
                }
                HiddenPoints[3].SetActive(true);
                HiddenPoints[3].transform.DOPunchScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f, 0, 0f);
            } else {
                HiddenPoints[3].SetActive(false);
                for (int i = 0; i < cardhide; i++) {
                    HiddenPoints[i].SetActive(true);
                    HiddenPoints[i].transform.DOPunchScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f, 0, 0f);
                }
                for (int i = cardhide; i < 4; i++) {
                    HiddenPoints[i].SetActive(false);
                }
            }
            hide = cardhide;
        }
        // Example: 2 face-up cards give MIDDLE with particle 0 lit; 0 gives NONE with all
        // particles off.
        if (cardvisible != visible) {
            if (cardvisible < 1) {
                EvolutionStack = e_EvolutionStack.NONE;
                Particules [0].SetActive (false);
                Particules [1].SetActive (false);
                Particules [2].SetActive (false);
            } else if (cardvisible < 2) {
                EvolutionStack = e_EvolutionStack.LOW;
                Particules [0].SetActive (false);
                Particules [1].SetActive (false);
                Particules [2].SetActive (false);
            } else if (cardvisible < 3) {
                EvolutionStack = e_EvolutionStack.MIDDLE;
                Particules [0].SetActive (true);
                Particules [1].SetActive (false);
                Particules [2].SetActive (false);
            } else {
                EvolutionStack = e_EvolutionStack.HIGH;
                Particules [0].SetActive (false);
                Particules [1].SetActive (true);
                Particules [2].SetActive (false);
            }
            
            if (VisibleText != null) {
                VisibleText.text = cardvisible + string.Empty;
                // Punches by the text's current local scale, with 10 vibrations and elasticity 1.
                VisibleText.transform.DOPunchScale (VisibleText.transform.localScale, 0.5f, 10, 1);
            }
            visible = cardvisible;
        }
        // Breaks on the first card whose ID is in the effect's selected list. With no current
        // effect, every pass sets false. An empty list leaves isSelected as it was.
        foreach (var item in _cardList.GetCards()) {
            if (GameView.Get.CurrentEffect != null && GameView.Get.CurrentEffect.selectedCardIDs.Contains (item.CardID)) {
                isSelected = true;
                break;
            }
            isSelected = false;
        }

        if (roundState == e_RoundState.ActivateCardEffect) {
            CloseButton.SetActive(isSelected);
        } else {
            CloseButton.SetActive(false);
        }
        // Runs on every call, even when neither count changed, so the tier look is tweened again
        // each time.
        RefreshEvolutionStack();
    }

    /// <summary>
    /// NONE, LOW and MIDDLE tween the text to 0.1 and part 1 to 2 and hide the border. NONE also
    /// greys the text. MIDDLE and HIGH add a face texture. HIGH grows them to 0.13 and 2.3 and
    /// shows a border made from the card type's material.
    /// </summary>
    public void RefreshEvolutionStack() {
        switch (EvolutionStack) {
            case e_EvolutionStack.NONE:
                VisibleText.transform.DOScale(0.1f, 0.5f);
                VisibleParts[1].transform.DOScale(2f, 0.5f);
                BorderFX.SetActive(false);
                VisibleText.fontMaterial.SetTexture("_FaceTex", null);
                VisibleText.color = new Color(0.75f,0.75f,0.75f,1);
                break;
            case e_EvolutionStack.LOW:
                VisibleText.transform.DOScale(0.1f, 0.5f);
                VisibleParts[1].transform.DOScale(2f, 0.5f);
                BorderFX.SetActive(false);
                VisibleText.fontMaterial.SetTexture("_FaceTex", null);
                VisibleText.color = Color.white;
                break;
            case e_EvolutionStack.MIDDLE:
                VisibleText.transform.DOScale(0.1f, 0.5f);
                VisibleParts[1].transform.DOScale(2f, 0.5f);
                BorderFX.SetActive(false);
                VisibleText.fontMaterial.SetTexture("_FaceTex", TextTextures[1]);
                VisibleText.color = Color.white;
                break;
            case e_EvolutionStack.HIGH:
                VisibleText.transform.DOScale(0.13f, 0.5f);
                VisibleParts[1].transform.DOScale(2.3f, 0.5f);
                RefreshBorder (card.CardType);
                BorderFX.SetActive (true);
                VisibleText.fontMaterial.SetTexture("_FaceTex", TextTextures[2]);
                VisibleText.color = Color.white;
                break;

        }
    }

    public void RefreshTokenState()
    {
        // Asked again here so the state is drawn correctly even when called from outside the
        // pointer handlers.
        int mainPlayer = GameEngine.Get.ComputeEvents<int> (GameManager.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        
        // When the view is not interactable or another player has the turn, only NONE and
        // PROTECTED are drawn. Any other state returns without changing the visuals, and particles
        // are not touched.
        if(!GameView.Get.isInterractable || GameView.Get.MainPlayerID != mainPlayer)
        {
            // NONE clears outline, inline and lock, restores the border tint and fades every
            // listed renderer back to white over one second.
            if(TokenState == e_TokenState.NONE)
            {
                OutLineFX.SetActive(false);
                InLineFX.SetActive(false);
                LockedFX.SetActive(false);
                BorderRenderer.material.SetColor("_TintColor",BorderRendererColor);
                VisibleText.color = Color.white;
                foreach (var RendererFX in RendererList)
                {
                    RendererFX.material.DOColor(Color.white,1);
                }  
           
            }else if(TokenState == e_TokenState.PROTECTED)
            {
                // PROTECTED is the only state that shows the inline and the lock, both pink.
                RefreshOutline(e_OutlineType.Pink);
                OutLineFX.SetActive(true);
                RefreshInline(e_OutlineType.Pink);
                InLineFX.SetActive(true);
                LockedFX.SetActive(true);
                BorderRenderer.material.SetColor("_TintColor",BorderRendererColor);
                VisibleText.color = Color.white;
                foreach (var RendererFX in RendererList)
                {
                    RendererFX.material.DOColor(Color.white,1);
                }               
            }

            return;
        }


        if(TokenState == e_TokenState.NONE)
        {
            OutLineFX.SetActive(false);
            InLineFX.SetActive(false);
            LockedFX.SetActive(false);
            BorderRenderer.material.SetColor("_TintColor",BorderRendererColor);
            VisibleText.color = Color.white;
            foreach (var RendererFX in RendererList)
            {
                RendererFX.material.DOColor(Color.white,1);
            }  
           
        }else if(TokenState == e_TokenState.SELECTED)
        {
            
            // SELECTED draws a green outline only.
            RefreshOutline(e_OutlineType.Green);
            OutLineFX.SetActive(true);
            InLineFX.SetActive(false);
            LockedFX.SetActive(false);
            BorderRenderer.material.SetColor("_TintColor",BorderRendererColor);
            VisibleText.color = Color.white;
            foreach (var RendererFX in RendererList)
            {
                RendererFX.material.DOColor(Color.white,1);
            }
            
        }else if(TokenState == e_TokenState.PROTECTED)
        {
            RefreshOutline(e_OutlineType.Pink);
            OutLineFX.SetActive(true);
            RefreshInline(e_OutlineType.Pink);
            InLineFX.SetActive(true);
            LockedFX.SetActive(true);
            BorderRenderer.material.SetColor("_TintColor",BorderRendererColor);
            VisibleText.color = Color.white;
            foreach (var RendererFX in RendererList)
            {
                RendererFX.material.DOColor(Color.white,1);
            }
            
        }else if(TokenState == e_TokenState.ACTION_GOOD)
        {
            // ACTION_GOOD draws a blue outline only.
            RefreshOutline(e_OutlineType.Blue);
            OutLineFX.SetActive(true);
            InLineFX.SetActive(false);
            LockedFX.SetActive(false);
            BorderRenderer.material.SetColor("_TintColor",BorderRendererColor);
            VisibleText.color = Color.white;
            foreach (var RendererFX in RendererList)
            {
                RendererFX.material.DOColor(Color.white,1);
            }
            
        }else if (TokenState == e_TokenState.ACTION_BAD)
        {
            // RefreshOutline leaves the outline on, so the next line hides it again and keeps only
            // the red material assigned.
            RefreshOutline(e_OutlineType.Red);
            OutLineFX.SetActive(false);
            BorderRenderer.material.SetColor("_TintColor",Color.black);
            VisibleText.color = Color.grey;
            Particules [0].SetActive (false);
            Particules [1].SetActive (false);
            Particules [2].SetActive (false);
            foreach (var RendererFX in RendererList)
            {
                // Color.white times 0.4 scales all four channels, so the renderers fade to 0.4
                // grey with alpha 0.4.
                RendererFX.material.DOColor(Color.white*0.4f,1);
            }
            InLineFX.SetActive(false);
            LockedFX.SetActive(false);
        }
        // Any state other than ACTION_BAD lights the particles again to match the tier, because
        // ACTION_BAD had switched them all off.
        if(TokenState != e_TokenState.ACTION_BAD)
        {
            switch (EvolutionStack) {
                case e_EvolutionStack.NONE:

                    Particules [0].SetActive (false);
                    Particules [1].SetActive (false);
                    Particules [2].SetActive (false);

                    break;
                case e_EvolutionStack.LOW:

                    Particules [0].SetActive (false);
                    Particules [1].SetActive (false);
                    Particules [2].SetActive (false);

                    break;
                case e_EvolutionStack.MIDDLE:

                    Particules [0].SetActive (true);
                    Particules [1].SetActive (false);
                    Particules [2].SetActive (false);


                    break;
                case e_EvolutionStack.HIGH:

                    Particules [0].SetActive (false);
                    Particules [1].SetActive (true);
                    Particules [2].SetActive (false);

                    break;
            }

        }


    }



    public void HideEffect()
    {
       // A pooled card copy is placed at the token, nudged back 0.1 along its forward, set to half
       // scale and a yaw of 80. SetParent keeps its world pose.
       GameObject tempCardObject = PoolSystem.Get.Instantiate(PoolSystem.Get.TempCardHidden,transform.position,transform.rotation);
       tempCardObject.transform.localPosition-= tempCardObject.transform.forward*0.1f;
       tempCardObject.transform.localScale = Vector3.one*0.5f;
       tempCardObject.transform.localEulerAngles = new Vector3(0,80,0);
       tempCardObject.transform.SetParent(transform);

       // hide still holds the previous face-down count here. Values above 3 aim at pip 3, the
       // only pip shown from four on. For example, an old count of 2 aims at pip 2, and an old
       // count of 4 aims at pip 3.
       int anchorIndex =hide;
       if(anchorIndex > 3){
           anchorIndex = 3;
       }
       // Turns toward the pip's local rotation over 0.75 seconds while the scale step below runs.
       tempCardObject.transform.DOLocalRotate(HiddenPoints[anchorIndex].transform.localEulerAngles,0.75f,RotateMode.Fast);

       // After 0.25 seconds the copy grows to full size over 0.5 seconds. Then, after a further
       // 0.5 seconds, it flies to the pip in 0.25 seconds while shrinking to zero over 0.5
       // seconds, and goes back to the pool. That is about 1.75 seconds in all.
       tempCardObject.transform.DOScale(1,0.5f).SetDelay(0.25f).OnComplete(()=> {
           tempCardObject.transform.DOMove(HiddenPoints[anchorIndex].transform.position,0.25f,false).SetDelay(0.5f);
           tempCardObject.transform.DOScale(0,0.5f).SetDelay(0.5f).OnComplete(()=> {
               PoolSystem.Get.Destroy(tempCardObject);
           });
       });

        
    }


    /// <summary>
    /// Turns the outline off, swaps the material by enum index, and always leaves the outline on.
    /// </summary>
    private void RefreshOutline(e_OutlineType _OutlineType)
    {
        OutLineFX.SetActive(false);
        OutLineRenderer.material = OutlineMaterial[(int)_OutlineType];
        OutLineFX.SetActive(true);
    }   
    /// <summary>
    /// Same pattern for the inline object, using its own Renderer and the shared outline materials.
    /// </summary>
    private void RefreshInline(e_OutlineType _OutlineType)
    {
        InLineFX.SetActive(false);
        InLineFX.GetComponent<Renderer>().material = OutlineMaterial[(int)_OutlineType];
        InLineFX.SetActive(true);
    }
    private void RefreshBorder(e_CardType _CardType)
    {
        BorderRenderer.material = BorderMaterial[(int)_CardType];
    }

    void Update()
    {
        // Every ended touch anywhere on screen runs this token's exit handler, through the
        // tutorial gate, because touches do not send exit events.
        foreach (UITouch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended)
            {
                OnMouseExit();
            }
        }
        if(isSelected == false)
        {
            if(Sequence != null)
            {
                // Kill(false) stops the sequence without jumping it to its end state.
                Sequence.Kill(false);
                Sequence = null;
            }
        }

    }
    /// <summary>
    /// Puts the token back at its parent's origin with its Awake scale, so it starts clean when it
    /// is enabled again.
    /// </summary>
    public void OnDisable()
    {
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = baseScale;
    }

    private void FillUpRendererList()
    {
       // The true argument includes inactive children; only renderers whose material uses the
       // Unlit/Texture Colored shader are kept for tinting.
       Renderer[] tempRendererList = GetComponentsInChildren<Renderer>(true);
       RendererList = new List<Renderer>();
       for(int i = 0; i < tempRendererList.Length; i++)
       {
           if(tempRendererList[i].material.shader.name.Equals("Unlit/Texture Colored"))
           {
               RendererList.Add(tempRendererList[i]);
           }
       }
    }
}
