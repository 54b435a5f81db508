/// <summary>
/// Check returns a string from engine and command list; Execute changes a game state.
/// </summary>
public interface ICommand {
    string Check(GameEngine gameEngine, CommandList commandList);
    void Execute(GameState gameState);
}
