/*
 * Command that draws a card from the deck into a player's hand, keeps the drawn type for ToString,
 * and ends the fill-up phase once the hand holds four cards. Check requires the current player and
 * the FillUpHand state.
 */
using UnityEngine;

public class DrawRandomCardFromDeck : AHashableCommand {

    public int playerID;
    private e_CardType cardType;

    public DrawRandomCardFromDeck(int _playerID)
    {
        this.playerID = _playerID;
    }

    public override void Execute(GameState gameState)
    {
        // While the next deck card is a Blaireau and the player's hand list at index 6 holds 3 or
        // more cards, the top card is moved to the bottom of the deck, at most once per deck card.
        int tries = gameState.Deck.GetAmountCards();
        while (tries-- > 0 && gameState.Deck.GetNextCard().CardType == e_CardType.Blaireau && gameState.Players[playerID].HandCards.GetCardList()[(int)e_CardType.Blaireau].GetCards().Count >= 3)
        {
            gameState.Deck.AddCardBelow(gameState.Deck.DrawCard());
        }

        // The drawn type is kept only for ToString. Before Execute runs, it holds the enum's
        // default value.
        cardType = gameState.DrawRandomCardFromDeck((short)playerID);
        if (gameState.GetCurrentRoundState() == e_RoundState.FillUpHand
                && gameState.Players[playerID].HandCards.GetTotalAmountCards() >= 4) {
            gameState.GoToNextRoundState();
        }
    }

    public override string Check(GameEngine gameEngine, CommandList commandList)
    {
        int currentPlayerId = gameEngine.ComputeEvents<int>(commandList, playerID, e_Evaluation.CurrentPlayerID);

        if (currentPlayerId != playerID)
        {
			return "BadPlayerIDException : " + playerID;
		}
        int round = gameEngine.ComputeEvents<int>(commandList, playerID, e_Evaluation.CurrentRound);
        int handSize = gameEngine.ComputeEvents<int>(commandList, playerID, e_Evaluation.AmountCardsInHand);
        e_RoundState roundState = gameEngine.ComputeEvents<e_RoundState>(commandList, playerID, e_Evaluation.CurrentRoundState);
        if (roundState != e_RoundState.FillUpHand)
        {
            return "BadRoundStateException : " + roundState;   
        }
        // In round 0, a hand of five or more cards is refused. In later rounds no hand-size limit
        // is checked here, only the player and the round state.
        if(round == 0)
        {
            if (handSize >= 5)
            {
                return "DrawCardException : " + handSize;
            }
            else
            {
                return string.Empty;
            }
        }
        
        return string.Empty;
    }


    public override string ToString()
    {
        return "DrawRandomCardFromDeck(" + this.playerID + "," + this.cardType + ");";
    }
}
