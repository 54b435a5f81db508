/// <summary>
/// Skips the card effect: Check accepts it only in round state ActivateCardEffect, and Execute just
/// advances the round state.
/// </summary>
public class PassEffect : AHashableCommand
{
    public PassEffect()
    {
    }

    override public string Check(GameEngine gameEngine, CommandList commandList)
    {
        // Player 0 is passed because the CurrentRoundState query ignores the player index.
        e_RoundState roundState = gameEngine.ComputeEvents<e_RoundState>(commandList, 0, e_Evaluation.CurrentRoundState);

        if (roundState != e_RoundState.ActivateCardEffect)
        {
            return "Bad RoundState : " + roundState;
        }

        return string.Empty;
    }

    override public void Execute(GameState gameState)
    {
        gameState.GoToNextRoundState();
    }

    override public string ToString()
    {
        return this.GetType().Name + "();";
    }
}
