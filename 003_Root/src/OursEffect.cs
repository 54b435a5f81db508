/*
 * Ours card effect: the acting player picks one village card, which goes under the deck as a fresh
 * card and is replaced by the deck's next card. GetNeeded toggles the single pick against the live
 * game, and CheckRules requires one village card. Execute works on the given GameState and removes
 * the card from the council when its owner is -1, or from its owner's village otherwise. Before
 * the draw, Blaireau cards are moved to the bottom while the acting player already holds three of
 * them in hand.
 */
using System.Collections.Generic;
using System.Linq;

public class OursEffect : AEffect
{
    private const int MaxCardNeeded = 1;
    private const int MinCardNeeded = 1;

    public OursEffect(int PlayerID) : base(PlayerID)
    {
        selectedCardIDs = new List<int>();
    }
    public OursEffect(int PlayerID, List<int> selectedCardIDs) : base(PlayerID)
    {
        this.selectedCardIDs = selectedCardIDs;
    }

    /// <summary>
    /// There is no owner rule here, so a card from any village qualifies, the acting player's own
    /// included.
    /// </summary>
    override public bool GetNeeded(Card card)
    {
        if (!base.GetNeeded(card))
        {
            return false;
        }

        Card lastCardPlayed = GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage);

        if (card.BoardPlace == e_BoardPlace.Hand)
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
                // Clicking the selected card again clears the pick.
                selectedCardIDs.Remove(card.CardID);
                return false;
            }
        }

        if (card.BoardPlace != e_BoardPlace.Village)
        {
            return false;
        }

        // With the single slot taken, any other card is refused until the current pick is cleared.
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

        // An empty pick fails; a single pick must still be in a village.
        if (listSelectedCard.Count == 0)
        {
            return false;
        }
        if (listSelectedCard.Count == MaxCardNeeded && listSelectedCard[0].BoardPlace != e_BoardPlace.Village)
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

        // An owner of -1 denotes the council in this state.
        if (listSelectedCard[0].PlayerID == -1)
        {
            gameState.Council.GetCardList()[(int)listSelectedCard[0].CardType].RemoveCardByID(listSelectedCard[0].CardID);
        }
        else
        {
            gameState.Players[listSelectedCard[0].PlayerID].VillageCards.GetCardList()[(int)listSelectedCard[0].CardType].RemoveCardByID(listSelectedCard[0].CardID);
        }
        // The card returns as a new Card object with owner -1 and place Deck, keeping its ID and
        // type.
        gameState.Deck.AddCardBelow(new Card(-1, listSelectedCard[0].CardID, listSelectedCard[0].CardType, e_BoardPlace.Deck));

        // Skip blaireau card placement from PlayerID that already hold 3 hand cards, at most once per deck card
        int tries = gameState.Deck.GetAmountCards();
        while (tries-- > 0 && gameState.Deck.GetNextCard().CardType == e_CardType.Blaireau && gameState.Players[PlayerID].HandCards.GetCardList()[(int)e_CardType.Blaireau].GetCards().Count >= 3)
        {
            gameState.Deck.AddCardBelow(gameState.Deck.DrawCard());
        }

        // The replacement is whatever card is on top after the cycling.
        Card c = gameState.Deck.DrawCard();
        // The replacement goes to the original card's owner, or back to the council, and is always
        // face up.
        if (listSelectedCard[0].PlayerID == -1)
        {
            c.BoardPlace = e_BoardPlace.Council;
            gameState.Council.AddCard(-1, c);
        }
        else
        {
            c.BoardPlace = e_BoardPlace.Village;
            gameState.Players[listSelectedCard[0].PlayerID].VillageCards.AddCard(listSelectedCard[0].PlayerID, c, true);
        }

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
        string info = "Remettez une carte d’un village (n’importe lequel) sous la pioche et remplacez-la par une nouvelle carte de la pioche.";

        return info;
    }

    override public string ToString()
    {
        // Prints the single pick, or nothing before one is made, e.g. "OursEffect(5);".
        string card = selectedCardIDs.Count > 0 ? selectedCardIDs[0].ToString() : string.Empty;
        return this.GetType().Name + "(" + card + ");";
    }

    public override e_Effect GetEffectType()
    {
        return e_Effect.Ours;
    }

    /// <summary>
    /// True as soon as the single card is picked.
    /// </summary>
    public override bool IsFull()
    {
        return selectedCardIDs.Count == MaxCardNeeded;
    }
}
