/*
 * Blaireau effect: the player picks one non-Blaireau card from their own village. Executing the
 * effect stores that card's type in ProtectedType and advances the round state.
 */
using System.Collections.Generic;
using System;

public class BlaireauEffect : AEffect
{
    private const int MaxCardNeeded = 1;
    private const int MinCardNeeded = 1;
    /// <summary>
    /// Set at Execute. AEffect.ResetBlaireauEffect reads it and treats NoType as no protection.
    /// </summary>
    public e_CardType ProtectedType;

    public BlaireauEffect(int PlayerID) : base(PlayerID) {
	    selectedCardIDs = new List<int>();
    }
    
    public BlaireauEffect(int PlayerID, List<int> selectedCardIDs) : base(PlayerID)
    {
        this.selectedCardIDs = selectedCardIDs;
    }

    /// <summary>
    /// A card is accepted only if it passes the base filter, its type is not already in the
    /// player's protected list, it lies in a village, it is not the last card played to a village,
    /// and it belongs to this player. Offering a card that is already selected removes it instead.
    /// Once one card is held, no other card is taken.
    /// </summary>
    public override bool GetNeeded(Card card)
    {
        if (!base.GetNeeded(card))
        {
            return false;
        }
        List<e_CardType> ProtectedtedCards = GameEngine.Get.ComputeEvents<List<e_CardType>>(GameManager.Get.commandList, this.PlayerID, e_Evaluation.ProtectedCards);
        if (ProtectedtedCards.Contains(card.CardType))
        {
            return false;
        }
        if (card.BoardPlace != e_BoardPlace.Village)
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
        Card lastCardPlayedVillage = GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage);
        if (card.CardID == lastCardPlayedVillage.CardID)
        {
            return false;
        }
        if (card.PlayerID != this.PlayerID)
        {
            return false;
        }
        if (SelectedCards.Count >= MaxCardNeeded)
        {
            return false;
        }
        if (SelectedCards.Count == MinCardNeeded)
        {
            return false;
        }
        this.selectedCardIDs.Add((int)card.CardID);
        return true;
    }

    /// <summary>
    /// Needs one selected card, and that card must not itself be a Blaireau.
    /// </summary>
    public override bool CheckRules()
    {
        List<Card> SelectedCards = this.selectedCardIDs.ConvertAll(cardID => GetCardById(cardID));
        if (SelectedCards.Count < MinCardNeeded)
        {
            return false;
        }
        if(SelectedCards[0].CardType == e_CardType.Blaireau)
        {
            return false;
        }
        
        return true;
    }

    public override void Execute(GameState gameState)
    {
        base.Execute(gameState);
        // Only the card's type is kept. Later checks compare village card lists by this type.
        this.ProtectedType = GetCardById(this.selectedCardIDs[0], gameState).CardType;
        gameState.GoToNextRoundState();
    }

    public override string Check(GameEngine gameEngine, CommandList commandList)
    {
        return string.Empty;
    }

    public override string GetInfo()
    {
        string info = "Selectionnez une guilde à protéger";
        return info;
    }

    public override string ToString()
    {
        string selectedCard = this.selectedCardIDs.Count > 0 ? this.selectedCardIDs[0].ToString() : string.Empty;
        return GetType().Name + "(" + selectedCard +" -> " + this.ProtectedType + ");";
    }

    public override e_Effect GetEffectType()
    {
        return e_Effect.Blaireau;
    }

    public override bool IsFull()
    {
        return this.selectedCardIDs.Count == MaxCardNeeded;
    }
}
