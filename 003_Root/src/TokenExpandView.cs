/*
 * Opens a full-screen view of a token's cards together with its card info texts. Show fills the
 * info panel and fades it in, then ComputePosition spawns one pooled card per entry, splits the
 * cards into face-up and face-down rows and lays them out. isReady stops Show from running again
 * until the opening tweens or Hide's fade have finished, and isExpanded reports that the view is
 * open. SetCardStatus colours cards from the current effect's selection and from the last card
 * played; HideCards animates the chosen card out and then calls Hide, which clears the texts and
 * returns every spawned card to the pool.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using TMPro;

public class TokenExpandView : MonoBehaviour
{
    public bool isExpanded;

    [Space(20)]
    public SpriteRenderer BlackPanel_TokenExpand;
    public GameObject BackButton;

    // Ref
    [Space(20)]
    List<Transform> VisibleCards;
    List<Transform> HiddenCards;

    [Space(20)]
    public Transform VisibleAnchor;
    public Transform HiddenAnchor;
    public Transform CenterAnchor;

    [Space(20)]
    public GameObject InfoTextPanel;
    public TextMeshPro TextUp;
    public SpriteRenderer PanelUp;
    public TextMeshPro TextDown;
    public SpriteRenderer PanelDown;
    public TextMeshPro TextBonus;
    public SpriteRenderer PanelBonus;
    public TextMeshPro TextCardName;
    public SpriteRenderer LogoAction;
    public SpriteRenderer LogoBonus;

    [Space(20)]
    public Sprite[] LogoActionSprite;
    public Sprite[] LogoBonusSprite;

    [Space(20)]
    public Transform TokenTransform;

    public bool isReady = true;     // Avoid btn click spamming

    [Space(20)]
    public float OffsetPosition = 0.2f;
    public float OffsetRotation = 5f;
    
    void Awake()
    {
        // The black panel starts fully transparent and inactive; Show activates it and fades it to
        // 0.75.
        BlackPanel_TokenExpand.DOFade(0, 0);
        BlackPanel_TokenExpand.gameObject.SetActive(false);

        BackButton.SetActive(false);

        // Info
        TextUp.DOFade(0, 0);

    }

    void Start()
    {
        // In the tutorial the black panel's collider is turned off, so clicks on the panel don't
        // reach it; Show also keeps BackButton hidden in that mode.
        if (GameParams.Get.UseTutorial)
            BlackPanel_TokenExpand.GetComponent<BoxCollider>().enabled = false;
    }

    public void Show(CardList _cardList, Transform _TokenTransform)
    {
        // isReady goes back to true only when a card's scale tween in ShowCards completes or when
        // Hide's fade ends.
        if (!isReady) return;
        isReady = false;

        // Sound
        SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);

        TokenTransform = _TokenTransform;

        // Info
        CardData cardData = GameView.Get.GetCardData(_cardList.GetCardType());

        InfoTextPanel.SetActive(true);
        TextUp.GetComponent<Localize>().SetTerm(cardData.CardEffectInfosLong);
        TextDown.GetComponent<Localize>().SetTerm(cardData.CardBonusInfos); ;
        TextCardName.GetComponent<Localize>().SetTerm(cardData.CardName);
        // Appending string.Empty turns the bonus amount into its text form.
        TextBonus.text = cardData.CardBonusAmount + string.Empty;

        // The card type's int indexes both sprite arrays, so they need one sprite per card type in
        // enum order.
        LogoAction.sprite = LogoActionSprite[(int)cardData.CardType];
        LogoBonus.sprite = LogoBonusSprite[(int)cardData.CardType];


        TextUp.DOFade(1, 0.5f);
        PanelUp.DOFade(1, 0.5f);

        TextDown.DOFade(1, 0.5f);
        PanelDown.DOFade(1, 0.5f);

        TextBonus.DOFade(1, 0.5f);
        PanelBonus.DOFade(1, 0.5f);

        TextCardName.DOFade(1, 0.5f);
        LogoAction.DOFade(1, 0.5f);
        LogoBonus.DOFade(1, 0.5f);

        // Cards expand
        BlackPanel_TokenExpand.gameObject.SetActive(true);

        if (!GameParams.Get.UseTutorial)
            BackButton.SetActive(true);

        BlackPanel_TokenExpand.DOFade(0.75f, 0.5f);
        ComputePosition(_cardList);
    }

    void ComputePosition(CardList _cardList)
    {
        VisibleCards = new List<Transform>();
        HiddenCards = new List<Transform>();

        foreach (var card in _cardList.GetCards())
        {
            // Expand Card Instantiation
            GameObject tmpGO = PoolSystem.Get.Instantiate(PoolSystem.Get.ExpandViewCardsPrefabs[(int)card.CardType]);
            tmpGO.SetActive(true);
            tmpGO.GetComponent<CardView_SelectionEffect>().Card = card;
            tmpGO.GetComponent<CardView_SelectionEffect>().UpdateProtectionLabel();

            // Visible Cards First
            if (card.IsVisible)
            {
                tmpGO.transform.localEulerAngles = new Vector3(0, 0, 0);
                VisibleCards.Add(tmpGO.transform);
            }
            else
            {
                // Hidden cards are turned 180° about Y so they show their other side.
                tmpGO.transform.localEulerAngles = new Vector3(0, 180, 0);
                HiddenCards.Add(tmpGO.transform);
            }

            tmpGO = null;
        }

        // With only one kind present, that row goes to CenterAnchor; with both, face-up cards use
        // VisibleAnchor and face-down ones HiddenAnchor. An empty list leaves CenterAnchor shown
        // with no cards.
        if (VisibleCards.Count == 0 || HiddenCards.Count == 0)
        {
            if (VisibleCards.Count == 0)
                ShowCards(HiddenCards, CenterAnchor);
            if (HiddenCards.Count == 0)
                ShowCards(VisibleCards, CenterAnchor);
        }

        else
        {
            ShowCards(VisibleCards, VisibleAnchor);
            ShowCards(HiddenCards, HiddenAnchor);
        }

        RefreshCardStatus();
    }

    void ShowCards(List<Transform> ListTransform, Transform Anchor)
    {

        // The anchor is activated here because Hide deactivates all three anchors.
        Anchor.gameObject.SetActive(true);
        for (int i = 0; i < ListTransform.Count; ++i)
        {
            // Parent Cards
            ListTransform[i].SetParent(Anchor);
            ListTransform[i].localPosition = Vector3.zero;
            ListTransform[i].localPosition += Vector3.right * OffsetPosition * i;
            // Centring example with OffsetPosition 0.2 and four cards: x becomes -0.3, -0.1, 0.1
            // and 0.3.
            ListTransform[i].localPosition -= Vector3.right * OffsetPosition * (ListTransform.Count - 1) / 2;
            // Cards start at 0.3 scale and grow to 1.4 in the tween below.
            ListTransform[i].localScale = Vector3.one * 0.3f;
            ListTransform[i].localPosition += ListTransform[i].transform.forward * i * 0.01f;
            ListTransform[i].gameObject.SetActive(true);


            // Animation
            ListTransform[i].DOLocalRotate(new Vector3(ListTransform[i].localEulerAngles.x, ListTransform[i].localEulerAngles.y, UnityEngine.Random.Range(-OffsetRotation, OffsetRotation)), 0.3f);
            // Every card's tween sets both flags on completion, so the first card to finish
            // already allows Show again.
            ListTransform[i].DOScale(1.4f, 0.3f).OnComplete(() =>
            {
                isReady = true;
                isExpanded = true;
            });
            
        }
    }

    public void RefreshCardStatus()
    {
        SetCardStatus(VisibleCards);
        SetCardStatus(HiddenCards);
    }

    void SetCardStatus(List<Transform> _list)
    {
        foreach (var _tr in _list)
        {
            CardView_SelectionEffect cv_SelectionEffect = _tr.GetComponent<CardView_SelectionEffect>();
            // Checks run in order: a card in the current effect's selection is selected with a
            // green outline; otherwise the village's last played card is locked in red; any other
            // card is left open in blue. The last-played lookup runs again for each card.
            if (GameView.Get.CurrentEffect != null && GameView.Get.CurrentEffect.selectedCardIDs.Contains((int)cv_SelectionEffect.Card.CardID))
            {
                // Selectionnable
                cv_SelectionEffect.isSelected = true;
                cv_SelectionEffect.isLocked = false;
                cv_SelectionEffect.RefreshCard_Outline_Lock(true, e_OutlineType.Green, false);
            }
            else if (GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage).CardID == cv_SelectionEffect.Card.CardID)
            {
                // Last Card Played
                cv_SelectionEffect.isSelected = false;
                cv_SelectionEffect.isLocked = true;
                cv_SelectionEffect.RefreshCard_Outline_Lock(false, e_OutlineType.Red, true);
            }
            else
            {
                // Not Selectionnable
                cv_SelectionEffect.isSelected = false;
                cv_SelectionEffect.isLocked = false;
                cv_SelectionEffect.RefreshCard_Outline_Lock(false, e_OutlineType.Blue, false);
            }
        }
    }

    public void Hide()
    {
        // All fades here have zero length, so the texts vanish at once and the OnComplete below
        // runs straight away, restoring isReady and clearing isExpanded.
        isReady = false;

        // Info
        TextUp.DOFade(0, 0);
        PanelUp.DOFade(0, 0);

        TextDown.DOFade(0, 0);
        PanelDown.DOFade(0, 0);

        TextBonus.DOFade(0, 0);
        PanelBonus.DOFade(0, 0);

        TextCardName.DOFade(0, 0);
        LogoAction.DOFade(0, 0);
        LogoBonus.DOFade(0, 0);

        // Cards expand
        VisibleAnchor.gameObject.SetActive(false);
        HiddenAnchor.gameObject.SetActive(false);
        CenterAnchor.gameObject.SetActive(false);

        BlackPanel_TokenExpand.DOFade(0, 0).OnComplete(() => 
        {
            InfoTextPanel.SetActive(false);

            BlackPanel_TokenExpand.gameObject.SetActive(false);
            isReady = true;
            isExpanded = false;
        });

        BackButton.SetActive(false);



        // The lists are null until the first Show, and Unity reports destroyed objects as null, so
        // those are skipped before returning cards to the pool.
        if (VisibleCards != null)
            foreach (var tr in VisibleCards)
                if (tr != null)
                    PoolSystem.Get.Destroy(tr.gameObject);

        if (HiddenCards != null)
            foreach (var tr in HiddenCards)
                if (tr != null)
                    PoolSystem.Get.Destroy(tr.gameObject);

    }

    /// <summary>
    /// Needs a current effect; without one it logs a warning and does nothing. Cards other than
    /// _skipID shrink to nothing in 0.25 s, while the matching card slides to its anchor's centre
    /// and to -0.15 on local Z. Hide is called only when that 0.5 s move ends, so if no card has
    /// _skipID, Hide is not called from here.
    /// </summary>
    public void HideCards(int _skipID)
    {
        if (GameView.Get.CurrentEffect == null)
        {
            Debug.LogWarning("Current Effect == null ! Can't HideCards");
            return;
        }

        foreach (var tr in VisibleCards)
        {
            if (tr.GetComponent<CardView_SelectionEffect>().Card.CardID != _skipID)
            {
                tr.DOScale(0, 0.25f);
            }
            else
            {
                tr.DOLocalMoveX(0, 0.25f);
                tr.DOLocalMoveY(0, 0.25f);
                tr.DOLocalMoveZ(-0.15f, 0.5f).OnComplete(() => { GameView.Get.TokenExpandView.Hide();});
            }
        }

        foreach (var tr in HiddenCards)
        {
            if (tr.GetComponent<CardView_SelectionEffect>().Card.CardID != _skipID)
            {
                tr.DOScale(0, 0.25f);
            }
            else
            {
                tr.DOLocalMoveX(0, 0.25f);
                tr.DOLocalMoveY(0, 0.25f);
                tr.DOLocalMoveZ(-0.15f, 0.5f).OnComplete(() => { GameView.Get.TokenExpandView.Hide(); });
            }
        }

    }
    
}
