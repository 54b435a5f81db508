/*
 * Renard card effect: the acting player swaps one card in their hand with one in their own
 * village. GetNeeded toggles picks against the live game, refusing council cards, other players'
 * cards, the last card played to a village and a second pick from the same place as the first.
 * CheckRules requires two cards of one owner in different places. Execute looks the cards up in
 * the given GameState, orders them with the village card first and moves each card to the other's
 * place.
 */
using System.Collections.Generic;
using System.Linq;

public class RenardEffect : AEffect
{
    private const int MaxCardNeeded = 2;
    private const int MinCardNeeded = 2;

    public RenardEffect(int PlayerID) : base(PlayerID)
    {
        selectedCardIDs = new List<int>();
    }
    public RenardEffect(int PlayerID, List<int> selectedCardIDs) : base(PlayerID)
    {
        this.selectedCardIDs = selectedCardIDs;
    }

    override public bool GetNeeded(Card card)
    {
        if (!base.GetNeeded(card))
        {
            return false;
        }

        Card lastCardPlayed = GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage);

        // Only council cards are refused by place here; the rule on differing places below is what
        // pairs a hand card with a village card.
        if (card.BoardPlace == e_BoardPlace.Council )
        {
            return false;
        }

        if (card.PlayerID != PlayerID )
        {
            return false;
        }

        if (card.CardID == lastCardPlayed.CardID) // exclude last card played
        {
            return false;
        }

        List<Card> listSelectedCard = selectedCardIDs.ConvertAll<Card>((cardID) =>
        {
            return GetCardById(cardID);
        });

        foreach(Card selectedCard in listSelectedCard)
        {
            if (selectedCard.CardID == card.CardID)
            {
                // Clicking a selected card again removes it from the selection.
                selectedCardIDs.Remove(card.CardID);
                return false;
            }
        }

        // The second pick must differ in place from the first, e.g. after a village card only a
        // card from another place can be added.
        if (listSelectedCard.Count >= 1 && listSelectedCard[0].BoardPlace == card.BoardPlace )
        {
            return false;
        }

        // Only new cards get this far, so a third card is refused once two are selected.
        if (listSelectedCard.Count == MaxCardNeeded )
        {
            return false;

        }

        selectedCardIDs.Add(card.CardID);
        return true;
    }

    public override bool CheckRules()
    {
        List<Card> listSelectedCard = selectedCardIDs.ConvertAll<Card>((cardID) =>
        {
            return GetCardById(cardID);
        });

        // Needs two picks with the same owner in different places; GetNeeded already applies the
        // place rule, but a list passed to the constructor is checked only here.
        if (listSelectedCard.Count < MaxCardNeeded)
        {
            return false;
        }

        if (listSelectedCard[0].PlayerID != listSelectedCard[1].PlayerID)
        {
            return false;
        }

        if (listSelectedCard[0].BoardPlace == listSelectedCard[1].BoardPlace)
        {
            return false;
        }

        return true;
    }

    override public void Execute(GameState gameState)
    {
        base.Execute(gameState);

        List<Card> listSelectedCard = selectedCardIDs.ConvertAll<Card>((cardID) =>
        {
            return GetCardById(cardID, gameState);
        });

        // Selection order sets these roles; after the swap below, fromCard is the village card and
        // toCard is the hand card whenever the picks were one Hand and one Village.
        Card fromCard = listSelectedCard[0];
        Card toCard = listSelectedCard[1];

        // Invert from and to if we take card from Hand to put one in Village
        if (fromCard.BoardPlace == e_BoardPlace.Hand && toCard.BoardPlace == e_BoardPlace.Village)
        {
            Card c = fromCard;
            fromCard = toCard;
            toCard = c;
        }

        // remove card from village
        gameState.Players[fromCard.PlayerID].VillageCards.GetCardList()[(int)fromCard.CardType].RemoveCardByID(fromCard.CardID);

        // When CheckRules held, both cards share one owner, so fromCard.PlayerID and
        // toCard.PlayerID name the same player in the calls around here.
        toCard.BoardPlace = e_BoardPlace.Village;

        // add card from hand to village
        gameState.Players[fromCard.PlayerID].VillageCards.AddCard(toCard.PlayerID, toCard, toCard.IsVisible);

        // remove card from hand
        gameState.Players[toCard.PlayerID].HandCards.GetCardList()[(int)toCard.CardType].RemoveCardByID(toCard.CardID);

        fromCard.BoardPlace = e_BoardPlace.Hand;

        // add card from village to hand
        gameState.Players[toCard.PlayerID].HandCards.AddCard(fromCard.PlayerID, fromCard, fromCard.IsVisible);

        ResetBlaireauEffect(listSelectedCard, gameState);

        gameState.GoToNextRoundState();
    }

    override public string Check(GameEngine gameEngine, CommandList commandList)
    {
        int currentPlayerID = gameEngine.ComputeEvents<int>(commandList, PlayerID, e_Evaluation.CurrentPlayerID);

        if (currentPlayerID != PlayerID)
        {
            return "BadPlayerIDException : " + PlayerID;
        }

        return string.Empty;
    }

    override public string GetInfo()
    {
        string info = "Echangez une carte de votre main avec une carte de votre village. Il n’est pas possible de reposer la carte qui vient juste d’être reprise en main.";

        return info;
    }

    override public string ToString()
    {
        // Unfilled slots print as nothing, e.g. "RenardEffect(4, );" after one pick.
        string card1 = selectedCardIDs.Count > 0 ? selectedCardIDs[0].ToString() : string.Empty;
        string card2 = selectedCardIDs.Count > 1 ? selectedCardIDs[1].ToString() : string.Empty;
        return this.GetType().Name + "(" + card1 + ", " + card2 + ");";
    }

    public override e_Effect GetEffectType()
    {
        return e_Effect.Renard;
    }

    public override bool IsFull()
    {
        return selectedCardIDs.Count == MaxCardNeeded;
    }
}
