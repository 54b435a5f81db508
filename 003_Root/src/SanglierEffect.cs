/*
 * Sanglier card effect: the acting player picks one or two cards, each from a different area, and
 * Execute calls Flip on each card in its list. GetNeeded toggles picks against the live game.
 * Areas are told apart by PlayerID, with -1 taken as the council in Execute, and hand cards are
 * refused. CheckRules needs at least one pick, and two picks must have distinct owners.
 */
using System.Collections.Generic;
using System.Linq;

public class SanglierEffect : AEffect
{
    private const int MaxCardNeeded = 2;
    /// <summary>
    /// One pick is enough for CheckRules, so the effect can flip a single card, while IsFull waits
    /// for two.
    /// </summary>
    private const int MinCardNeeded = 1;

    public SanglierEffect(int PlayerID) : base(PlayerID)
    {
        selectedCardIDs = new List<int>();
    }
    public SanglierEffect(int PlayerID, List<int> selectedCardIDs) : base(PlayerID)
    {
        this.selectedCardIDs = selectedCardIDs;
    }

    override public bool GetNeeded(Card card)
    {
        if (!base.GetNeeded(card))
        {
            return false;
        }

        if (card.BoardPlace == e_BoardPlace.Hand)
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
                // Deselection runs before the last-played test here, so a selected card can always
                // be cleared.
                selectedCardIDs.Remove(card.CardID);
                return false;
            }
        }

        Card lastCardPlayed = GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage);
        if (card.CardID == lastCardPlayed.CardID) // exclude last card played
        {
            return false;
        }

        // Each pick must come from an owner not yet picked, e.g. a council card (owner -1) can
        // pair with a card of player 2, while two council cards cannot.
        foreach (Card selectedCard in listSelectedCard)
        {
            if (selectedCard.PlayerID == card.PlayerID)
            {
                return false;
            }
        }

        if (listSelectedCard.Count >= MaxCardNeeded)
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

        if (listSelectedCard.Count < MinCardNeeded)
        {
            return false;
        }

        // Two picks from one owner fail even if they were added through the constructor.
        if (listSelectedCard.Count == MaxCardNeeded && listSelectedCard[0].PlayerID == listSelectedCard[1].PlayerID)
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

        foreach(Card card in listSelectedCard)
        {
            // Council cards are flipped in the council lists, all other cards in their owner's
            // village list by type.
            if (card.PlayerID == -1)
            {
                gameState.Council.GetCardList()[(int)card.CardType].Flip(card.CardID);
            }
            else
            {
                gameState.Players[card.PlayerID].VillageCards.GetCardList()[(int)card.CardType].Flip(card.CardID);
            }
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
        string info = "Retournez jusqu’à deux cartes dans deux zones de jeu totalement différentes.";

        return info;
    }

    override public string ToString()
    {
        string card1 = selectedCardIDs.Count > 0 ? selectedCardIDs[0].ToString() : string.Empty;
        string card2 = selectedCardIDs.Count > 1 ? selectedCardIDs[1].ToString() : string.Empty;
        return this.GetType().Name + "(" + card1 + ", " + card2 + ");";
    }

    public override e_Effect GetEffectType()
    {
        return e_Effect.Sanglier;
    }

    public override bool IsFull()
    {
        return selectedCardIDs.Count == MaxCardNeeded;
    }
}
