/*
 * Runs the card-draw overlay for the main player during the FillUpHand round. ShowFromDeck checks
 * turn, interactivity and tutorial state, peeks at the next deck card and passes it to Show. Show
 * dims the screen and spawns a large card from the pool: a reserve card appears face up with its
 * texts and a validate button, and a deck card appears face down and goes straight to
 * ValidateDraw. ValidateDraw draws a reserve card at once, but a deck card is only flipped and
 * described; the deck draw itself runs in Hide's completion callback, keyed by DrawFromDeck_AtEnd
 * and CardWasDrawn.
 */
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DrawCardInfoView : MonoBehaviour
{
    public SpriteRenderer DrawCardInfo_BlackPanel;
    [Space(20)]
    public GameObject LeftPanel;
    public Transform AnchorBigCard;

    [Space(20)]
    public GameObject ButtonValidate;
    public GameObject ButtonCancel;

    [Space(20)]
    public TextMeshPro TextUp;
    public TextMeshPro TextDown;
    public TextMeshPro TextBonus;
    public TextMeshPro TextCardName;
    public TextMeshPro TextContinue;

    [Space(20)]
    public SpriteRenderer PanelUp;
    public SpriteRenderer PanelDown;
    public SpriteRenderer PanelLogoBonus;
    public SpriteRenderer LogoAction;
    public SpriteRenderer LogoBonus;

    [Space(20)]
    public Sprite[] LogoActionSprite;
    public Sprite[] LogoBonusSprite;

    [Space(20)]
    private GameObject BigCard;

    private Card card;
    /// <summary>
    /// True while closing the overlay should end in a deck draw. Show and the deck branch of
    /// ValidateDraw set it, and both reserve paths clear it.
    /// </summary>
    public bool DrawFromDeck_AtEnd = false;
    /// <summary>
    /// Set by ValidateDraw. Together with DrawFromDeck_AtEnd it decides in Hide whether the deck
    /// draw happens, and it is reset after that draw.
    /// </summary>
    public bool CardWasDrawn = false;
    private bool isOpen = false,
                 isReady = false;
    /// <summary>
    /// False from ShowFromDeck until the flip tween in ValidateDraw completes; Hide ignores every
    /// call in between, so the overlay cannot close mid-flip.
    /// </summary>
    private bool forceExitDeckReady = false;

    public void Start()
    {
        // The group holding the texts and logos starts hidden, and the flags start ready, so Hide
        // works before any deck preview has been shown.
        PanelUp.transform.parent.gameObject.SetActive(false);
        isReady = true;
        forceExitDeckReady = true;
        DrawFromDeck_AtEnd = true;
    }

    public void ShowFromDeck(bool _enable)
    {
        // In tutorial mode the deck only opens when actions are free or the current step is
        // DrawFromDeck.
        if (Singleton<GameParams>.Get.UseTutorial == true &&
            Singleton<TutoPhaseManager>.Get.ActionsAreFree() == false &&
            Singleton<TutoPhaseManager>.Get.WhichActionNeeded() != e_ActionToDo.DrawFromDeck)
            return;

        if (isOpen == true)
            return;

        // Only the main player's FillUpHand turn, with the view interactable, gets past the checks
        // below.
        e_RoundState tmp_roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        int tmp_playerID = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        if (tmp_playerID != Singleton<GameView>.Get.MainPlayerID)
            return;

        if (Singleton<GameView>.Get.isInterractable == false)
            return;

        if (tmp_roundState != e_RoundState.FillUpHand)
            return;

        SoundManager.Get.PlaySound(e_Sound.FlipCard);
        forceExitDeckReady = false;
        // Peeks at the next deck card without drawing it; the actual draw happens later in Hide's
        // callback.
        Card nextCard = GameEngine.Get.ComputeEvents<Card>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.NextCardOfDeck);

        // Every text and sprite drops to zero alpha at once, so the delayed fades later start from
        // invisible.
        TextUp.alpha = 0;
        TextDown.alpha = 0;
        TextBonus.alpha = 0;
        TextContinue.alpha = 0;
        TextCardName.alpha = 0;

        PanelUp.DOFade(0, 0);
        PanelDown.DOFade(0, 0);
        PanelLogoBonus.DOFade(0, 0);
        LogoAction.DOFade(0, 0);
        LogoBonus.DOFade(0, 0);

        PanelUp.transform.parent.gameObject.SetActive(false);

        card = nextCard;

        Show(_enable, card);
    }

    public void Show(bool _enable, Card _card)
    {
        if (isOpen == true)
            return;

        // Both flags are set before the round-state check. isOpen blocks a second Show until
        // Hide's callback clears it.
        DrawFromDeck_AtEnd = true;
        isOpen = true;

        e_RoundState tmp_roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        if (tmp_roundState != e_RoundState.FillUpHand)
            return;

        CardWasDrawn = false;

        card = _card;

        if (_enable == true)
        {
            DrawCardInfo_BlackPanel.gameObject.SetActive(true);
            DrawCardInfo_BlackPanel.DOFade(0.75f, 0.2f);
            LeftPanel.SetActive(true);

            // The prefab is chosen by (int)CardType, so ExpandViewCardsPrefabs needs one entry per
            // card type. The spawned card receives this Card so its selection script can read it.
            BigCard = Singleton<PoolSystem>.Get.Instantiate(Singleton<PoolSystem>.Get.ExpandViewCardsPrefabs[(int)_card.CardType]);
            BigCard.transform.SetParent(AnchorBigCard.transform);
            BigCard.GetComponent<CardView_SelectionEffect>().Card = card;
            // Reserve card: shown face up, its texts fade in over 0.5 s after a 0.15 s delay, and
            // it waits for the validate button.
            if (_card.BoardPlace == e_BoardPlace.Reserve)
            {
                if (Singleton<GameParams>.Get.UseTutorial == true)
                {
                    Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.DrawFromReserve, card.CardType);
                }

                ButtonValidate.SetActive(true);

                CardData tmp_carddata = Singleton<GameView>.Get.GetCardData(card.CardType);
                TextUp.GetComponent<Localize>().SetTerm(tmp_carddata.CardEffectInfosLong);
                TextDown.GetComponent<Localize>().SetTerm(tmp_carddata.CardBonusInfos);
                TextCardName.GetComponent<Localize>().SetTerm(tmp_carddata.CardName);
                TextBonus.text = tmp_carddata.CardBonusAmount + string.Empty;

                LogoAction.sprite = LogoActionSprite[(int)tmp_carddata.CardType];
                LogoBonus.sprite = LogoBonusSprite[(int)tmp_carddata.CardType];

                PanelUp.transform.parent.gameObject.SetActive(true);
                TextUp.DOFade(1, 0.5f).SetDelay(0.15f);
                TextDown.DOFade(1, 0.5f).SetDelay(0.15f);
                TextBonus.DOFade(1, 0.5f).SetDelay(0.15f);
                TextContinue.DOFade(0, 0f);
                TextCardName.DOFade(1, 0.5f).SetDelay(0.15f);
                PanelUp.DOFade(1, 0.5f).SetDelay(0.15f);
                PanelDown.DOFade(1, 0.5f).SetDelay(0.15f);
                PanelLogoBonus.DOFade(1, 0.5f).SetDelay(0.15f);
                LogoAction.DOFade(1, 0.5f).SetDelay(0.15f);
                LogoBonus.DOFade(1, 0.5f).SetDelay(0.15f);

                BigCard.transform.localEulerAngles = Vector3.zero;
            }
            else if (_card.BoardPlace == e_BoardPlace.Deck)
            {
                if (Singleton<GameParams>.Get.UseTutorial == true)
                {
                    Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.DrawFromDeck, e_CardType.NoType);
                }

                // Deck card: turned 180° on Y to show its back; ValidateDraw runs straight away to
                // start the reveal.
                BigCard.transform.localEulerAngles = new Vector3(0, 180, 0);
                PanelUp.transform.parent.gameObject.SetActive(false);
                ValidateDraw();
            }

            BigCard.transform.localPosition = Vector3.zero;
            BigCard.transform.localScale = Vector3.one;
        }
        else {
            Debug.Log("HIDE HERE !");
            // Show has already marked the view open, so Hide's isOpen check passes here.
            Hide();
        }
    }

    public void ValidateDraw()
    {
        // card is cleared at the end of every validation, so a repeat call does nothing until Show
        // sets a card again.
        if (card == null)
            return;

        if (CardWasDrawn == true)
        {
            Hide();
            return;
        }

        CardWasDrawn = true;

        if (card.BoardPlace == e_BoardPlace.Reserve)
        {
            SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);
            // Clearing the flag stops Hide's callback from also drawing a deck card after this
            // reserve draw.
            DrawFromDeck_AtEnd = false;

            if (Singleton<GameParams>.Get.UseTutorial == true)
            {
                Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.ValidateDraw, e_CardType.NoType);
            }

            Singleton<GameManager>.Get.DrawCardFromReserve(Singleton<GameView>.Get.MainPlayerID, card.CardID);
            Singleton<GameView>.Get.Refresh();
            Hide();
        }
        else if (card.BoardPlace == e_BoardPlace.Deck)
        {
            // The deck card is not drawn here. The texts fade in after 0.75 s while the card turns
            // face up in 0.65 s, and only the rotation's completion re-enables Hide. Example:
            // after ShowFromDeck and this branch, CardWasDrawn is true; the next Hide call passes
            // its checks, and its callback draws one random deck card and resets CardWasDrawn.
            DrawFromDeck_AtEnd = true;

            CardData tmp_carddata = Singleton<GameView>.Get.GetCardData(card.CardType);
            TextUp.GetComponent<Localize>().SetTerm(tmp_carddata.CardEffectInfosLong);
            TextDown.GetComponent<Localize>().SetTerm(tmp_carddata.CardBonusInfos);
            TextCardName.GetComponent<Localize>().SetTerm(tmp_carddata.CardName);
            TextBonus.text = tmp_carddata.CardBonusAmount + string.Empty;

            LogoAction.sprite = LogoActionSprite[(int)tmp_carddata.CardType];
            LogoBonus.sprite = LogoBonusSprite[(int)tmp_carddata.CardType];

            ButtonValidate.SetActive(false);
            PanelUp.transform.parent.gameObject.SetActive(true);

            TextUp.DOFade(1, 0.5f).SetDelay(0.75f);
            TextDown.DOFade(1, 0.5f).SetDelay(0.75f);
            TextBonus.DOFade(1, 0.5f).SetDelay(0.75f);
            TextContinue.DOFade(1, 0.5f).SetDelay(0.75f);
            TextCardName.DOFade(1, 0.5f).SetDelay(0.75f);
            PanelUp.DOFade(1, 0.5f).SetDelay(0.75f);
            PanelDown.DOFade(1, 0.5f).SetDelay(0.75f);
            PanelLogoBonus.DOFade(1, 0.5f).SetDelay(0.75f);
            LogoAction.DOFade(1, 0.5f).SetDelay(0.75f);
            LogoBonus.DOFade(1, 0.5f).SetDelay(0.75f);
            BigCard.transform.DOLocalRotate(Vector3.zero, 0.65f, RotateMode.Fast).SetEase(Ease.InOutCirc)
                .OnComplete(delegate ()
                {
                    forceExitDeckReady = true;
                });
        }
        card = null;
    }

    public void HideAfterDrawn()
    {
        Hide();
        return;
    }

    /// <summary>
    /// Draws a reserve card without opening the overlay. Both tutorial steps of a reserve draw
    /// advance in order, and the cleared flags keep Hide from drawing from the deck as well.
    /// </summary>
    public void AutoDrawFromReserve(Card card)
    {
        if (Singleton<GameParams>.Get.UseTutorial == true)
        {
            Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.DrawFromReserve, card.CardType);
            Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.ValidateDraw, e_CardType.NoType);
        }

        SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);
        DrawFromDeck_AtEnd = false;
        Singleton<GameManager>.Get.DrawCardFromReserve(Singleton<GameView>.Get.MainPlayerID, card.CardID);
        CardWasDrawn = false;
        Singleton<GameView>.Get.Refresh();
    }

    public void Hide()
    {
        if (forceExitDeckReady == false)
            return;
        if (isOpen == false)
            return;
        // In tutorial mode the overlay stays open while a draw is expected but not yet validated,
        // such as a reserve card before its validate button is pressed.
        if (DrawFromDeck_AtEnd == true && CardWasDrawn == false
            && Singleton<GameParams>.Get.UseTutorial == true)
            return;

        isReady = false;
        LeftPanel.SetActive(false);
        ButtonValidate.SetActive(false);
        TextUp.DOFade(0, 0);
        TextDown.DOFade(0, 0);
        TextBonus.DOFade(0, 0);
        TextContinue.DOFade(0, 0);
        TextCardName.DOFade(0, 0);
        PanelUp.DOFade(0, 0);
        PanelDown.DOFade(0, 0);
        PanelLogoBonus.DOFade(0, 0);
        LogoAction.DOFade(0, 0);
        LogoBonus.DOFade(0, 0);
        // Every visible part is cleared instantly, and the large card goes back to the pool.
        Singleton<PoolSystem>.Get.Destroy(BigCard);
        // The zero-length fade's completion finishes closing: it resets isOpen and, if a deck draw
        // is pending, advances the tutorial, draws for the main player, refreshes the view and
        // clears CardWasDrawn.
        DrawCardInfo_BlackPanel.DOFade(0, 0).OnComplete(delegate ()
        {
            DrawCardInfo_BlackPanel.gameObject.SetActive(false);
            isOpen = false;
            PanelUp.transform.parent.gameObject.SetActive(false);
            if (DrawFromDeck_AtEnd == true && CardWasDrawn == true)
            {
                if (Singleton<GameParams>.Get.UseTutorial == true)
                {
                    Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.ValidateDraw, e_CardType.NoType);
                }

                Singleton<GameManager>.Get.DrawRandomCardFromDeck(Singleton<GameView>.Get.MainPlayerID);

                SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);
                Singleton<GameView>.Get.Refresh();
                CardWasDrawn = false;
                isReady = true;
            }
        });
    }
}
