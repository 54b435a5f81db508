/// <summary>
/// Ends the game as a command that changes no state: Execute does nothing and Check always accepts.
/// </summary>
public class EndGame : AHashableCommand
{
    public EndGame()
    {
    }

    override public void Execute(GameState gameState)
    {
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
