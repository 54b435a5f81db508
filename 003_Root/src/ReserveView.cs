/*
 * Shows the reserve, up to four face-up cards in fixed slots, plus the deck and its hover effect.
 * RefreshCardGroup compares the engine's reserve group with the last one applied and flies removed
 * cards to another player's hand. It then deals new cards into the first free slots and sets which
 * reserve cards the local player may pick. Last, it plays a draw animation for each card another
 * player took straight from the deck.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ReserveView : MonoBehaviour 
{
	public Transform[] ReserveAnchorPoint;
	/// <summary>
	/// Slot array with one entry per reserve anchor. A null entry is a free slot, filled by the
	/// next AddCardToReserve.
	/// </summary>
	public GameObject[] ReserveCardsObject;
	/// <summary>
	/// The currentCards field below is null until the first refresh, which then adds every reserve
	/// card without comparing.
	/// </summary>
	[Space(20)]
	private CardGroup currentCards;
    /// <summary>
    /// Deck size seen at the last refresh; its drop tells how many cards left the deck since.
    /// </summary>
    public int amountCardsInDeck;

    [Space(20)]
	public Transform DrawCardFromAnchor;
	public Transform ReplaceAnchor;
	public Transform DrawUpAnchor;

	[Space(20)]
	public GameObject CardDeckHover;
	public Renderer GlowCardDeckHoverRenderer;
	public Transform HoverEnterAnchor;
	public Transform HoverExitAnchor;

	[Space(20)]
	public Transform TokenIn1;
	public Transform TokenIn2;
	public Transform TokenIn3;

    public void Awake()
    {
        this.ReserveCardsObject = new GameObject[4];
    }

    public void RefreshCardGroup()
    {
        CardGroup newCards = GameEngine.Get.ComputeEvents<CardGroup>(GameManager.Get.commandList, 0, e_Evaluation.GetCardsInReserve);
        var currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        int currentPlayerID = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

        int addCard = 0;

        //Get PlayerView index
        int indexPlayerDraw = 0;
        // Index of the current player's view. If no view matches, it ends equal to the view count.
        foreach (PlayerView pView in GameView.Get.PlayerView)
        {
            if (pView.VillageView.PlayerID == currentPlayerID)
                break;
            indexPlayerDraw++;
        }

        //Delete not up to date card
        if (currentCards != null)
        {
            foreach (var card in this.currentCards.GetAllCards())
            {
                //If owner doesn't have the card anymore and the card object exists in the view, delete it
                if (!newCards.Contains(card))
                {
                    GameObject cardToMove = RemoveCardFromReserve(card.CardID);
                    // A removed card is flown to the hand and returned to the pool only when
                    // another player took it. For the local player it is only taken out of the
                    // slot array here.
                    if (currentPlayerID != GameView.Get.MainPlayerID)
                    {
                        cardToMove.transform.DOMove(GameView.Get.PlayerView[indexPlayerDraw].DrawUpHand.position, 1, false).OnComplete(() => 
                        {
                            PoolSystem.Get.Destroy(cardToMove);
                        });
                    }
                }
            }

            //Add new card
            foreach (var card in newCards.GetAllCards())
            {
                if (!currentCards.Contains(card))
                {
                    AddCardToReserve(card);
                    addCard++;
                }
            }
        }
        else
        {
            foreach (var card in newCards.GetAllCards())
            {
                AddCardToReserve(card);
            }
        }
        
        // Reserve cards are offered only to the local player on their turn while input is allowed,
        // and only during FillUpHand. Every other case unlocks, fades and un-outlines them and
        // hides the deck glow.
        if (GameView.Get.isInterractable &&
            GameView.Get.MainPlayerID == currentPlayerID)
        {
            if (currentRoundState == e_RoundState.FillUpHand)
            {
                foreach (var reserveCard in ReserveCardsObject)
                {
                    if (reserveCard == null)
                        continue;
                    var handCards = GameEngine.Get.ComputeEvents<CardGroup>(GameManager.Get.commandList, GameView.Get.MainPlayerID, e_Evaluation.GetCardsInHand);
                    // A reserve Blaireau card is locked and faded while the local hand already
                    // holds three or more Blaireau. Every other card gets a blue outline and is
                    // unlocked.
                    if (handCards.GetCardList()[(int)e_CardType.Blaireau].GetCards().Count >= 3 && reserveCard.GetComponent<CardView>().Card.CardType == e_CardType.Blaireau)
                    {
                        reserveCard.GetComponent<CardView>().Fade(false);
                        reserveCard.GetComponent<CardView>().SwitchOutline(false);
                        reserveCard.GetComponent<CardView>().IsLocked = true;

                    }
                    else
                    {
                        reserveCard.GetComponent<CardView>().RefreshOutline(e_OutlineType.Blue);
                        reserveCard.GetComponent<CardView>().SwitchOutline(true);
                        reserveCard.GetComponent<CardView>().IsLocked = false;
                    }
                }
                GlowCardDeckHoverRenderer.gameObject.SetActive(true);

            }
            else
            {
                foreach (var item in this.ReserveCardsObject)
                {
                    if(item != null)
                    {
                        item.GetComponent<CardView>().IsLocked = false;
                        item.GetComponent<CardView>().Fade(true);
                        item.GetComponent<CardView>().SwitchOutline(false);
                    }
                }
                GlowCardDeckHoverRenderer.gameObject.SetActive(false);
            }
        }
        else
        {
            
            foreach (var item in this.ReserveCardsObject)
            {
                if (item != null)
                {
                    item.GetComponent<CardView>().IsLocked = false;
                    item.GetComponent<CardView>().Fade(true);
                    item.GetComponent<CardView>().SwitchOutline(false);
                }
            }
            GlowCardDeckHoverRenderer.gameObject.SetActive(false);
        }

        var deckNum = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0, e_Evaluation.AmountCardsInDeck);
        if (currentPlayerID != GameView.Get.MainPlayerID 
            && deckNum != this.amountCardsInDeck)
        {
            // Deck cards that went into the reserve are not draws by the player. If the deck fell
            // from 30 to 27 and two cards were added to the reserve, one draw is animated.
            for (int i = 0; i < (this.amountCardsInDeck - deckNum) - addCard; i++)
            {
                DrawCardFromDeckView(currentPlayerID);
            }
        }
        
        // Stored last so the next refresh compares against this state.
        currentCards = newCards;
        amountCardsInDeck = deckNum;
    }
	
	public void DrawCardFromDeckView(int PlayerID)
	{
		StartCoroutine(FakeDraw(PlayerID, 1));
	}
	
	/// <summary>
	/// Moves a card built from prefab index 0 from the deck anchor up to DrawUpAnchor, then to the
	/// player's hand anchor, 0.5 s each, and returns it to the pool. Each call runs as its own
	/// coroutine, so several draws play at once.
	/// </summary>
	IEnumerator FakeDraw(int _currentPlayerID, int _count)
	{
		//Get PlayerView index
		int indexPlayerDraw = 0;
		foreach (PlayerView pView in GameView.Get.PlayerView)
		{
			if (pView.VillageView.PlayerID == _currentPlayerID)
				break;
			indexPlayerDraw++;
		}

		for (int i = 0; i < _count; i++)
		{
			GameObject cardObject = PoolSystem.Get.Instantiate(PoolSystem.Get.CardPrefabs[0], this.DrawCardFromAnchor.position, this.DrawCardFromAnchor.rotation);
			cardObject.transform.DOMove(this.DrawUpAnchor.position, 0.5f);
			yield return new WaitForSeconds(0.5f);
			cardObject.transform.DOMove(GameView.Get.PlayerView[indexPlayerDraw].DrawUpHand.position, 0.5f);
			yield return new WaitForSeconds(0.5f);
			PoolSystem.Get.Destroy(cardObject);
		}
	}
	
	private void AddCardToReserve(Card _card)
	{
		var cardObject = PoolSystem.Get.Instantiate(PoolSystem.Get.CardPrefabs[(int)_card.CardType], this.DrawCardFromAnchor.position, this.DrawCardFromAnchor.rotation);

		//Set index
		int index = 0;
		// Takes the first free slot. The slot index also serves as the anchor index and as
		// CardIndexUI.
		for (int i = 0; i < ReserveCardsObject.Length; i++)
		{
			if (ReserveCardsObject[i] == null)
				break;
			index++;
		}
		ReserveCardsObject[index] = cardObject;

		//Get CardElementUI
		CardView cardElementUI = cardObject.GetComponent<CardView>();
		cardElementUI.Card = _card;
		cardElementUI.HandView = GameView.Get.HandView;
        cardElementUI.Card.BoardPlace = e_BoardPlace.Reserve;
        cardElementUI.CardIndexUI = index;
		cardElementUI.SwitchOutline(false);

        cardObject.transform.SetParent(gameObject.transform);

		// The card rises to DrawUpAnchor, then turns and moves to its slot anchor. Its blob shadow
		// fades in only after it arrives.
		cardObject.transform.DOMove(DrawUpAnchor.position, 0.5f).OnComplete(() =>
		{
			cardObject.transform.DOLocalRotate(ReserveAnchorPoint[index].transform.localEulerAngles, 0.5f);
            cardObject.transform.DOMove(ReserveAnchorPoint[index].transform.position, 0.5f).OnComplete(() =>
            {
                cardElementUI.BlobShadowRenderer.material.DOFade(1f, 0.5f);
            });
		});
	}

	/// <summary>
	/// Frees the slot holding the card ID and returns its object, or returns null if no slot holds
	/// it. The object itself is left alive.
	/// </summary>
	public GameObject RemoveCardFromReserve(int _cardID)
	{
		int u = 0;
		foreach (var card in ReserveCardsObject)
		{
			if(card != null && card.GetComponent<CardView>().Card.CardID == _cardID)
			{
				var returnValue = card;
				ReserveCardsObject[u] = null;
				return returnValue;
			}
			u++;
		}
		return null;
	}
	
	public void MouseEnterCardDeck()
	{
		// During a tutorial with restricted actions, the hover reacts only when the required
		// action is drawing from the deck.
		if(Singleton<GameParams>.Get.UseTutorial && !Singleton<TutoPhaseManager>.Get.ActionsAreFree() && (Singleton<TutoPhaseManager>.Get.WhichActionNeeded() != e_ActionToDo.DrawFromDeck) )
		{
			return;
		}

		var currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
		int currentPlayerID = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        if (currentPlayerID != GameView.Get.MainPlayerID)
        {
            return;
        }

        // Only the local player, during FillUpHand, sees the deck slide toward HoverEnterAnchor.
        if (currentRoundState == e_RoundState.FillUpHand)
		{
			this.CardDeckHover.transform.DOMove(this.HoverEnterAnchor.position, 0.25f);
		}
	}
	
	/// <summary>
	/// Mirrors MouseEnterCardDeck with the same checks, sliding the deck back to HoverExitAnchor.
	/// </summary>
	public void MouseExitCardDeck()
	{
		if(Singleton<GameParams>.Get.UseTutorial && !Singleton<TutoPhaseManager>.Get.ActionsAreFree() && (Singleton<TutoPhaseManager>.Get.WhichActionNeeded() != e_ActionToDo.DrawFromDeck) )
		{
			return;
		}

		var currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
		int currentPlayerID = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        if (currentPlayerID != GameView.Get.MainPlayerID)
        {
            return;
        }

        if (currentRoundState == e_RoundState.FillUpHand)
		{
			this.CardDeckHover.transform.DOMove(this.HoverExitAnchor.position, 0.25f);
		}
	}
}
