/// <summary>
/// Closes a turn: it refills the reserve, then advances the round state, and Check always accepts.
/// </summary>
public class EndTurn : AHashableCommand
{
    public EndTurn( )
    {
    }

    override public void Execute(GameState gameState)
    {
        int amountCardsReserve = gameState.Reserve.GetTotalAmountCards();
        // The bound uses the count read before refilling, so a reserve holding 1 gets 3
        // AddCardToReserve calls, and one holding 4 or more gets none.
        for (int i = 0; i < 4 - amountCardsReserve; ++i)
        {
            gameState.AddCardToReserve();
        }

        gameState.GoToNextRoundState();
    }

    override public string Check(GameEngine gameEngine, CommandList commandList)
    {
        return string.Empty;
    }

    override public string ToString()
    {
        return this.GetType().Name + "();";
    }
}
