/// <summary>
/// Opens a turn by clearing the drawn cards and advancing the round state; Check always accepts.
/// </summary>
public class StartTurn : AHashableCommand
{
    public StartTurn( )
    {
    }

    override public void Execute(GameState gameState)
    {
        // A fresh two-slot array replaces the previous turn's drawn cards.
        gameState.DrawnCards = new DrawnCardStruct[2];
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
