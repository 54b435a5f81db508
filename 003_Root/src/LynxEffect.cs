/*
 * Lynx card effect: the acting player picks two village cards with different owners, one of them
 * their own, and Execute swaps them between the two villages. GetNeeded toggles a clicked card in
 * selectedCardIDs against the live game seen through GameEngine.Get and GameManager.Get.
 * CheckRules validates the finished selection, and Execute replays it on a given GameState by
 * looking the IDs up there. Check only confirms that it is the acting player's turn.
 */
using System.Collections.Generic;
using System.Linq;

public class LynxEffect : AEffect
{
    /// <summary>
    /// CheckRules and IsFull both use this value, so a valid selection has exactly two cards.
    /// </summary>
    private const int MaxCardNeeded = 2;
    private const int MinCardNeeded = 2;

    public LynxEffect(int PlayerID) : base(PlayerID)
    {
        selectedCardIDs = new List<int>();
    }
    public LynxEffect(int PlayerID, List<int> selectedCardIDs) : base(PlayerID)
    {
        this.selectedCardIDs = selectedCardIDs;
    }

    /// <summary>
    /// Returns true only when the card was added; false covers both a refusal and a deselection.
    /// </summary>
    override public bool GetNeeded(Card card)
    {
        if (!base.GetNeeded(card))
        {
            return false;
        }

        // Reads the last village play from the global command list rather than a list passed in,
        // so it reflects the live game.
        Card lastCardPlayed = GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage);

        if (card.BoardPlace == e_BoardPlace.Hand )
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

        foreach (Card selectedCard in listSelectedCard)
        {
            if (selectedCard.CardID == card.CardID)
            {
                // Clicking a card that is already selected removes it from the selection.
                selectedCardIDs.Remove(card.CardID);
                return false;
            }
        }
        
        if (card.BoardPlace != e_BoardPlace.Village)
        {
            return false;
        }

        // The second pick must come from another owner, and one of the two must belong to
        // PlayerID. Example with PlayerID 0: after a first pick owned by player 2, a card of
        // player 1 is refused and a card of player 0 is accepted.
        if (listSelectedCard.Count > 0)
        {
            if (listSelectedCard[0].PlayerID == card.PlayerID )
            {
                return false;
            }
            else if (listSelectedCard[0].PlayerID != PlayerID && card.PlayerID != PlayerID)
            {
                return false;
            }
        }

        // Only new cards get this far, so once two are selected nothing more is added.
        if (listSelectedCard.Count == MaxCardNeeded)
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

        // Fewer than two picks fail; both picks must also still be in a village.
        if (listSelectedCard.Count < MaxCardNeeded)
        {
            return false;
        }

        foreach (Card card in listSelectedCard)
        {
            if (card.BoardPlace != e_BoardPlace.Village)
            {
                return false;
            }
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

        // Roles follow selection order: the first pick is toCard and the second is fromCard.
        Card toCard = listSelectedCard[0];
        Card fromCard = listSelectedCard[1];

        // remove card from previous owner village
        gameState.Players[toCard.PlayerID].VillageCards.GetCardList()[(int)toCard.CardType].RemoveCardByID(toCard.CardID);

        fromCard.BoardPlace = e_BoardPlace.Village;

        // add card from previous owner village to new owner village
        gameState.Players[toCard.PlayerID].VillageCards.AddCard(toCard.PlayerID, fromCard, fromCard.IsVisible);

        // remove card from previous owner village
        gameState.Players[fromCard.PlayerID].VillageCards.GetCardList()[(int)fromCard.CardType].RemoveCardByID(fromCard.CardID);

        toCard.BoardPlace = e_BoardPlace.Village;

        // add card from previous owner village to new owner village
        gameState.Players[fromCard.PlayerID].VillageCards.AddCard(fromCard.PlayerID, toCard, toCard.IsVisible);

        // Runs after both moves, on the card objects taken from gameState.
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
        string info = "Echangez une carte de votre village avec une carte d’un village adverse.";

        return info;
    }

    override public string ToString()
    {
        // Empty slots print as nothing, e.g. a single pick of 12 gives "LynxEffect(12, );".
        string card1 = selectedCardIDs.Count > 0 ? selectedCardIDs[0].ToString() : string.Empty;
        string card2 = selectedCardIDs.Count > 1 ? selectedCardIDs[1].ToString() : string.Empty;
        return this.GetType().Name + "(" + card1 + ", " + card2 + ");";
    }

    public override e_Effect GetEffectType()
    {
        return e_Effect.Lynx;
    }

    /// <summary>
    /// True at exactly two picks, the same count CheckRules requires.
    /// </summary>
    public override bool IsFull()
    {
        return selectedCardIDs.Count == MaxCardNeeded;
    }
}
