/// <summary>
/// Plays a hand card of the current player into their village, face up or face down, and then
/// advances the round state. Check tests in order the turn, a village-play round state and that
/// cardID is in playerID's hand, and returns the first failure message or an empty string when all
/// pass.
/// </summary>
public class PlayCardToVillage : AHashableCommand
{
    public int playerID;
    public int cardID;
    public bool isVisible;

    /// <summary>
    /// With no visibility given, the card is played face up.
    /// </summary>
    public PlayCardToVillage(int _playerID, int _cardID)
    {
        playerID = _playerID;
        cardID = _cardID;
        isVisible = true;
    }

    public PlayCardToVillage(int _playerID, int _cardID, bool _isVisible)
    {
        playerID = _playerID;
        cardID = _cardID;
        isVisible = _isVisible;
    }

    override public void Execute(GameState gameState)
    {
        // playerID and cardID are narrowed to short and byte for GameState, so card IDs must fit 0
        // to 255.
        gameState.PlayCardToVillage((short)playerID, (byte)cardID, isVisible);
        gameState.GoToNextRoundState();
    }

    override public string Check(GameEngine gameEngine, CommandList commandList)
    {
        int currentPlayerID = gameEngine.ComputeEvents<int>(commandList, 0, e_Evaluation.CurrentPlayerID);
        if (currentPlayerID != playerID)
        {
            return "BadCurrentPlayerTurnException : " + currentPlayerID;
        }

        e_RoundState roundState = gameEngine.ComputeEvents<e_RoundState>(commandList, 0, e_Evaluation.CurrentRoundState);
        // Any of the three village-play states is accepted, including the first and the last
        // village play of a round.
        if (roundState != e_RoundState.PlayCardToVillage
                && roundState != e_RoundState.PlayFirstCardToVillage
                && roundState != e_RoundState.PlayLastCardToVillage)
        {
            return "BadRoundStateException : " + roundState.ToString(); ;
        }

        CardGroup cardsInHand = gameEngine.ComputeEvents<CardGroup>(commandList, playerID, e_Evaluation.GetCardsInHand);
        // The search covers every per-type list of the hand; the first match makes the command
        // valid.
        foreach (CardList cards in cardsInHand.GetCardList())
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
        // Visibility is printed as a bool, e.g. "PlayCardToVillage(1,7,False);" for a face-down
        // play.
        return this.GetType().Name + "(" + playerID + "," + cardID + "," + isVisible + ");";
    }
}
