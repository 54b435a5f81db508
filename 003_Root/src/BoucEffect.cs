/*
 * Bouc effect: exchanges two cards that sit in different board places, hand cards excluded.
 * GetNeeded builds the two-card selection and CheckRules confirms it. Execute then swaps the
 * cards' positions in the GameState, clears stale Blaireau effects and advances the round state.
 */
using System.Collections.Generic;
using System;

public class BoucEffect : AEffect
{
    private const int MaxCardNeeded = 2;
	private const int MinCardNeeded = 2;

    public BoucEffect(int PlayerID) : base(PlayerID)
	{
        this.selectedCardIDs = new List<int>();
    }

    public BoucEffect(int PlayerID, List<int> selectedCardIDs) : base(PlayerID)
    {
        this.selectedCardIDs = selectedCardIDs;
    }

    /// <summary>
    /// After the base filter, refuses hand cards and the last card played to a village. Offering a
    /// card that is already selected removes it instead. The second card must come from a different
    /// board place than the first: for example, a village card picked first means only a council
    /// card can follow. A third card is refused.
    /// </summary>
    public override bool GetNeeded(Card card)
    {
        if (!base.GetNeeded(card))
        {
            return false;
        }
        Card lastCardPlayedVillage = GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage);
        if (card.BoardPlace == e_BoardPlace.Hand)
        {
            return false;
        }
        if (card.CardID == lastCardPlayedVillage.CardID)
        {
            return false;
        }
        List<Card> SelectedCards = this.selectedCardIDs.ConvertAll(cardID => GetCardById(cardID));
        foreach (Card c in SelectedCards)
        {
            if (c.CardID == card.CardID)
            {
                this.selectedCardIDs.Remove((int)card.CardID);
                return false;
            }
        }
        if (SelectedCards.Count >= 1 && SelectedCards[0].BoardPlace == card.BoardPlace)
        {
            return false;
        }
        
        if (SelectedCards.Count == MaxCardNeeded)
        {
            return false;
        }
        this.selectedCardIDs.Add((int)card.CardID);
        return true;
    }

    /// <summary>
    /// Both selected cards must be present and lie in different board places. With fewer than two,
    /// the method returns before index 1 is read.
    /// </summary>
    public override bool CheckRules() {
        List<Card> SelectedCards = this.selectedCardIDs.ConvertAll(cardID => GetCardById(cardID));
        if (SelectedCards.Count < MinCardNeeded)
        {
            return false;
        }
        if(SelectedCards[0].BoardPlace == SelectedCards[1].BoardPlace)
        {
            return false;
        }
        return true;
    }

    public override void Execute(GameState gameState)
    {
        base.Execute(gameState);
        List<Card> SelectedCards = this.selectedCardIDs.ConvertAll(cardID => GetCardById(cardID, gameState));
        Card card1 = SelectedCards[0];
        Card card2 = SelectedCards[1];
        // A PlayerID of -1 marks a council card. card1's old slot is emptied and card2 is placed
        // there, either in the council or in the village of card1's owner.
        if (card1.PlayerID == -1)
        {
            gameState.Council.GetCardList()[(int)card1.CardType].RemoveCardByID(card1.CardID);
            card2.BoardPlace = e_BoardPlace.Council;
            gameState.Council.AddCard(-1, card2, card2.IsVisible);
        }
        else
        {
            gameState.Players[(int)card1.PlayerID].VillageCards.GetCardList()[(int)card1.CardType].RemoveCardByID(card1.CardID);
            card2.BoardPlace = e_BoardPlace.Village;
            gameState.Players[(int)card1.PlayerID].VillageCards.AddCard(card1.PlayerID, card2, card2.IsVisible);
        }
        // Same steps the other way round, keyed on card2.PlayerID, so card1 ends up where card2
        // was.
        if (card2.PlayerID == -1)
        {
            gameState.Council.GetCardList()[(int)card2.CardType].RemoveCardByID(card2.CardID);
            card1.BoardPlace = e_BoardPlace.Council;
            gameState.Council.AddCard(-1, card1, card1.IsVisible);
        }
        else
        {
            gameState.Players[(int)card2.PlayerID].VillageCards.GetCardList()[(int)card2.CardType].RemoveCardByID(card2.CardID);
            card1.BoardPlace = e_BoardPlace.Village;
            gameState.Players[(int)card2.PlayerID].VillageCards.AddCard(card2.PlayerID, card1, card1.IsVisible);
        }
        // Runs after the swap, so a Blaireau moved by it loses its effect and protections whose
        // type left a village are cleared.
        this.ResetBlaireauEffect(SelectedCards, gameState);
        gameState.GoToNextRoundState();
    }
    
    public override string Check(GameEngine gameEngine, CommandList commandList)
    {
        // Only the current player may play this effect; no other condition is checked here.
        int currentPlayerId = gameEngine.ComputeEvents<int>(commandList, PlayerID, e_Evaluation.CurrentPlayerID);

        if (currentPlayerId != PlayerID)
        {
			return "BadPlayerIDException : " + PlayerID;
		}
        return string.Empty;
    }

    public override string GetInfo()
    {
        string info = "Echangez une carte de n’importe quel village avec une carte du conseil.";
        return info;
    }

    public override string ToString()
    {
        string card1 = this.selectedCardIDs.Count > 0 ? this.selectedCardIDs[0].ToString() : string.Empty;
        string card2 = this.selectedCardIDs.Count > 1 ? this.selectedCardIDs[1].ToString() : string.Empty;
        return GetType().Name + "(" + card1 + ", " + card2 +");";
    }

    public override e_Effect GetEffectType()
    {
        return e_Effect.Bouc;
    }

    public override bool IsFull()
    {
        return this.selectedCardIDs.Count == MaxCardNeeded;
    }
}
