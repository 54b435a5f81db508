/*
 * Shows one card type's info panel beside a large preview card. Show(true, type) fills the
 * localized texts and logos from the type's CardData, fades the black panel and texts in and
 * spawns the preview from the pool under AnchorBigCard; Show(false, ...) goes to Hide instead.
 * Hide reports to the tutorial with the type stored by the last Show, clears the panel at once and
 * returns the preview to the pool.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
using I2.Loc;

public class TokenInfoView : MonoBehaviour
{
    public SpriteRenderer TokenInfoBlackPanel;
    public GameObject LeftPanel;

    [Space(20)]
    public GameObject AnchorBigCard;

    [Space(20)]
    public TextMeshPro TextUp;
    public TextMeshPro TextDown;
    public TextMeshPro TextBonus;
    public TextMeshPro TextCardName;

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
    GameObject BigCard;

    [Space(20)]
    bool isReady;
    e_CardType cardType;    // Tuto

    public void Show(bool _enable, e_CardType _cardType)
    {
        // Tutorial
        cardType = _cardType;

        if (_enable)
        {
            // Sound
            SoundManager.Get.PlaySound(e_Sound.ClickCardInfo);

            // isReady turns true only when the last fade-in, the one on PanelLogoBonus, completes.
            isReady = false;

            CardData cardData = GameView.Get.GetCardData(_cardType);
            TextUp.GetComponent<Localize>().SetTerm(cardData.CardEffectInfosLong);
            TextDown.GetComponent<Localize>().SetTerm(cardData.CardBonusInfos); ;
            TextCardName.GetComponent<Localize>().SetTerm(cardData.CardName);
            TextBonus.text = cardData.CardBonusAmount + string.Empty;

            // Both sprite arrays are indexed by the card type's int value.
            LogoAction.sprite = LogoActionSprite[(int)cardData.CardType];
            LogoBonus.sprite = LogoBonusSprite[(int)cardData.CardType];

            TokenInfoBlackPanel.gameObject.SetActive(true);
            TokenInfoBlackPanel.DOFade(0.75f, 0.2f);

            // Cards expand
            LeftPanel.SetActive(true);
            TextUp.DOFade(1, 0.5f);
            TextDown.DOFade(1, 0.5f);
            TextBonus.DOFade(1, 0.5f);
            TextCardName.DOFade(1, 0.5f);
            PanelUp.DOFade(1, 0.5f);
            PanelDown.DOFade(1, 0.5f);
            LogoAction.DOFade(1, 0.5f);
            LogoBonus.DOFade(1, 0.5f);
            PanelLogoBonus.DOFade(1, 0.5f).OnComplete(() =>
            {
                isReady = true;
            });

            BigCard = PoolSystem.Get.Instantiate(PoolSystem.Get.ExpandViewCardsPrefabs[(int)_cardType]);
            BigCard.transform.SetParent(AnchorBigCard.transform);
            BigCard.GetComponent<BoxCollider>().enabled = false;        // Avoid click spam pool refresh issue
            // A zero local position and rotation with unit scale make the preview match the
            // anchor's transform, wherever it was spawned.
            BigCard.transform.localPosition = Vector3.zero;
            BigCard.transform.localEulerAngles = Vector3.zero;
            BigCard.transform.localScale = Vector3.one;

        }

        else
        {
            Hide();
        }
    }

    public void Hide()
    {
        // The tutorial is told about the hide using the card type from the most recent Show call,
        // even when Show(false) led here.
        if (GameParams.Get.UseTutorial)
            TutoPhaseManager.Get.GoToNextAction(e_ActionToDo.HideTokenInfo, cardType);

        isReady = false;

        TextUp.DOFade(0, 0);
        TextDown.DOFade(0, 0);
        TextBonus.DOFade(0, 0);
        TextCardName.DOFade(0, 0);
        PanelUp.DOFade(0, 0);
        PanelDown.DOFade(0, 0);
        PanelLogoBonus.DOFade(0, 0);
        LogoAction.DOFade(0, 0);
        LogoBonus.DOFade(0, 0);

        // Zero-length fades hide everything at once; the black panel and left panel are turned off
        // when this fade completes.
        TokenInfoBlackPanel.DOFade(0, 0).OnComplete(() =>
        {
            TokenInfoBlackPanel.gameObject.SetActive(false);
            LeftPanel.SetActive(false);
            isReady = true;
        });

        PoolSystem.Get.Destroy(BigCard);
    }

}
