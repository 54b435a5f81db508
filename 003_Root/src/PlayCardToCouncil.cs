/// <summary>
/// Moves a hand card of the current player to the council and then advances the round state. Check
/// requires, in order, that it is playerID's turn, that the round state is PlayCardToCouncil and
/// that cardID is in that player's hand, and it returns the first failure message.
/// </summary>
public class PlayCardToCouncil : AHashableCommand
{
    public int playerID;
    public int cardID;

    public PlayCardToCouncil(int _playerID, int _cardID)
    {
        playerID = _playerID;
        cardID = _cardID;
    }

    override public void Execute(GameState gameState)
    {
        // GameState takes narrowed types, so card IDs must fit in a byte (0 to 255).
        gameState.PlayCardToCouncil( (short) playerID, (byte) cardID);
        gameState.GoToNextRoundState();
    }

    override public string Check(GameEngine gameEngine, CommandList commandList)
    {
        // Each query reads the cached state for commandList or replays it; the turn message
        // reports the current player, not playerID.
        int currentPlayerID = gameEngine.ComputeEvents<int>(commandList, 0, e_Evaluation.CurrentPlayerID);
        if (currentPlayerID != playerID)
        {
            return "BadCurrentPlayerTurnException : " + currentPlayerID;
        }
        
        e_RoundState roundState = gameEngine.ComputeEvents<e_RoundState>(commandList, 0, e_Evaluation.CurrentRoundState);
        if (roundState != e_RoundState.PlayCardToCouncil)
        {
            return "BadRoundStateException : " + roundState.ToString(); ;
        }

        CardGroup cardsInHand = gameEngine.ComputeEvents<CardGroup>(commandList, playerID, e_Evaluation.GetCardsInHand);
        // The hand is grouped into per-type lists, so every list is searched for the ID; an empty
        // string means valid.
        foreach(CardList cards in cardsInHand.GetCardList())
        {
            if (cards.GetCards().Count > 0)
            {
                foreach (Card card in cards.GetCards())
                {
                    if (card.CardID == cardID)
                    {
                        return string.Empty;
                    }
                }
            }
        }
        return "MissingCardException : " + cardID; 
    }

    override public string ToString()
    {
        return this.GetType().Name + "(" + playerID + "," + cardID + ");";
    }
}
