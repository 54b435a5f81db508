/*
 * Lets the main player decide, one card at a time, what each of their visible Blaireau cards in
 * the village becomes. When the object is enabled, Display lays out six guild cards in UpPanel and
 * the player's Blaireau cards in DownPanel, then unlocks only the Blaireau at indexBlaireau. Each
 * guild card click goes through SelectCard, which records the pair in BlaireauTransformationList,
 * locks that Blaireau, flies it onto the chosen guild card and moves on to the next one. After the
 * last card, ValidateTransformation sends the whole list to GameManager, refreshes GameView and
 * deactivates the object, so the next activation starts again from OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using DG.Tweening;
using UnityEngine;

public class ExtensionSelectionView : Singleton<ExtensionSelectionView>
{
    // Prefabs on scene
    public GameObject UpPanel;
    public GameObject DownPanel;

    // Variables
    public List<e_CardType> CardTypeList;
    /// <summary>
    /// Horizontal gap between neighbouring cards in ShowCards, in the panel's local units.
    /// </summary>
    public float OffsetPosition = 0.145f;
    public List<Tuple<int, e_CardType>> BlaireauTransformationList = new List<Tuple<int, e_CardType>>(); //  <CardBlaireauID/ TargetCardType>

    // Ref
    List<CardView_SelectionEffect> GuildeCards = new List<CardView_SelectionEffect>();
    List<Transform> UpCards;
    List<Transform> DownCards;
    /// <summary>
    /// Index into DownCards of the Blaireau card awaiting a choice; each opening starts it at 0.
    /// </summary>
    int indexBlaireau;

    void OnEnable()
    {
        // The cursor is reset before Display lays the cards out again, so the first Blaireau is
        // always the one offered first.
        indexBlaireau = 0;
        Display();
    }

    #region Display Cards

    public void Display()
    {
        ComputeGuildes();

        ComputeBlaireau();

        // Set cards clickables
        foreach (Transform t in DownCards)
        {
            GameObject go = t.gameObject;
            go.GetComponent<CardView_SelectionEffect>().RefreshCard_Outline_Lock(false, e_OutlineType.Blue, true);
        }
        // Every Blaireau first gets true as the last flag, the value SelectCard pairs with
        // isLocked = true, and then only the current one is opened, so the player assigns them in
        // DownCards order.
        DownCards[indexBlaireau].GetComponent<CardView_SelectionEffect>().RefreshCard_Outline_Lock(false, e_OutlineType.Blue, false);
    }

    void ComputeGuildes()
    {
        // The list is rebuilt on each Display. Its order sets the left-to-right order of the guild
        // cards, and each value's int also indexes ExpandViewCardsPrefabs.
        CardTypeList = new List<e_CardType>();
        CardTypeList.Add(e_CardType.Sanglier);
        CardTypeList.Add(e_CardType.Ours);
        CardTypeList.Add(e_CardType.Renard);
        CardTypeList.Add(e_CardType.Lynx);
        CardTypeList.Add(e_CardType.Bouc);
        CardTypeList.Add(e_CardType.Loup);

        UpCards = new List<Transform>();
        foreach (var t in CardTypeList)
        {
            GameObject capa = Singleton<PoolSystem>.Get.Instantiate(Singleton<PoolSystem>.Get.ExpandViewCardsPrefabs[(int)t]);
            // Each guild card gets a fresh Card for the main player in the village, so SelectCard
            // can read its CardType as the transformation target.
            capa.GetComponent<CardView_SelectionEffect>().Card = new Card((short)Singleton<GameView>.Get.MainPlayerID, 0, t, e_BoardPlace.Village);
            capa.GetComponent<CardView_SelectionEffect>().RefreshCard_Outline_Lock(true, e_OutlineType.Blue, false);
            capa.GetComponent<CardView_SelectionEffect>().IsExtensionSelection = true;
            UpCards.Add(capa.transform);
        }

        ShowCards(UpCards, UpPanel.transform);
    }

    void ComputeBlaireau()
    {
        CardGroup CaG = GameEngine.Get.ComputeEvents<CardGroup>(Singleton<GameManager>.Get.commandList, Singleton<GameView>.Get.MainPlayerID, e_Evaluation.GetCardsInVillage);

        // Stops here when the player has no visible Blaireau card in the village; only visible
        // ones are listed below.
        if (CaG.GetCardList()[(int)e_CardType.Blaireau].GetNbVisibleCards() <= 0) return;

        DownCards = new List<Transform>();
        foreach (var c in CaG.GetCardList()[(int)e_CardType.Blaireau].GetVisibleCards())
        {
            GameObject capa = Singleton<PoolSystem>.Get.Instantiate(Singleton<PoolSystem>.Get.ExpandViewCardsPrefabs[(int)e_CardType.Blaireau]);
            capa.GetComponent<CardView_SelectionEffect>().Card = c;
            capa.GetComponent<CardView_SelectionEffect>().IsExtensionSelection = true;
            DownCards.Add(capa.transform);
        }

        ShowCards(DownCards, DownPanel.transform);
    }

    void ShowCards(List<Transform> ListTransform, Transform Anchor)
    {
        for (int i = 0; i < ListTransform.Count; ++i)
        {
            // Parent Cards
            ListTransform[i].SetParent(Anchor);
            ListTransform[i].localPosition = Vector3.zero;
            ListTransform[i].localPosition += Vector3.right * OffsetPosition * i;
            // Subtracting half the row's span centres it on Anchor: with OffsetPosition 0.145 and
            // three cards, x becomes -0.145, 0 and 0.145.
            ListTransform[i].localPosition -= Vector3.right * OffsetPosition * (ListTransform.Count - 1) / 2;
            // Each later card sits 0.01 further along its forward axis, so overlapping cards don't
            // share one depth.
            ListTransform[i].localPosition += ListTransform[i].transform.forward * i * 0.01f;
            ListTransform[i].localEulerAngles = Vector3.zero;
            ListTransform[i].localScale = Vector3.one;
        }
    }

    #endregion

    #region Interaction

    /// <summary>
    /// Collects the clicked guild card. As soon as one is held, the current Blaireau is assigned
    /// its type and the list is emptied again, so each guild click resolves one Blaireau.
    /// </summary>
    public void SelectCard(CardView_SelectionEffect CV_SelectionEffect)
    {
        // Guilde
        if (GuildeCards.Contains(CV_SelectionEffect))
            GuildeCards.Remove(CV_SelectionEffect);
        else
            GuildeCards.Add(CV_SelectionEffect);

        // Blaireau

        if (GuildeCards.Count == 1)
        {
            AssignBlaireauAs(DownCards[indexBlaireau].GetComponent<CardView_SelectionEffect>().Card.CardID, GuildeCards[0].Card.CardType);

            DownCards[indexBlaireau].GetComponent<CardView_SelectionEffect>().RefreshCard_Outline_Lock(false, e_OutlineType.Blue, true);
            DownCards[indexBlaireau].GetComponent<CardView_SelectionEffect>().isLocked = true;

            // Tween
            DownCards[indexBlaireau].transform.DOMove(GuildeCards[0].transform.position + Vector3.forward * (0.08f + indexBlaireau * 0.02f), 0.5f).SetEase(Ease.InOutSine);
            GuildeCards.Clear();

            indexBlaireau++;
            // Once every Blaireau has a target the list is sent; otherwise the next card is opened
            // for the following click.
            if (indexBlaireau == DownCards.Count)
            {
                StartCoroutine(ValidateTransformation());
            }
            else
                DownCards[indexBlaireau].GetComponent<CardView_SelectionEffect>().RefreshCard_Outline_Lock(false, e_OutlineType.Blue, false);
        }
    }

    public void AssignBlaireauAs(int _cardBlaireauID, e_CardType _eCardType)
    {
        BlaireauTransformationList.Add(new Tuple<int, e_CardType>(_cardBlaireauID, _eCardType));
    }

    public void RemoveBlaireau(int _cardBlaireauID)
    {
        // Removes only the first pair with that ID; returning right after Remove stops the foreach
        // from moving on over the changed list, which would throw.
        foreach (var blaiTransform in BlaireauTransformationList)
        {
            if (blaiTransform.Item1 == _cardBlaireauID)
            {
                BlaireauTransformationList.Remove(blaiTransform);
                return;
            }
        }
    }

    public IEnumerator ValidateTransformation()
    {
        // The one-second wait outlasts the 0.5 s move of the last Blaireau before the result is
        // sent and the view closes.
        yield return new WaitForSeconds(1);

        Singleton<GameManager>.Get.TransformBlaireauInto(Singleton<GameView>.Get.MainPlayerID, BlaireauTransformationList);
        // A new list, not Clear: the sent command keeps the old one by reference.
        BlaireauTransformationList = new List<Tuple<int, e_CardType>>();
        Singleton<GameView>.Get.Refresh();

        gameObject.SetActive(false);
    }
    #endregion
}
