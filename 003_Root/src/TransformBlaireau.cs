/*
 * Records a player's chosen Blaireau transformations on the game state and advances the round
 * state; Check accepts any input.
 */
using System.Collections.Generic;
using System;

public class TransformBlaireau : AHashableCommand
{
    public int playerID;
    public List<Tuple<int, e_CardType>> listBlaireauTransform;

    public TransformBlaireau(int _playerId, List<Tuple<int, e_CardType>> ListBlaireauTransform)
    {
        playerID = _playerId;
        listBlaireauTransform = ListBlaireauTransform;
    }

    override public void Execute(GameState gameState)
    {
        // The list object itself is assigned, so the player and this command share it.
        gameState.Players[playerID].ListBlaireauTransform = listBlaireauTransform;
        gameState.GoToNextRoundState();
    }

    override public string Check(GameEngine gameEngine, CommandList commandList)
    {
        return string.Empty;
    }

    override public string ToString()
    {
        // The output has no comma after the ID and no trailing semicolon, e.g.
        // "TransformBlaireau(1 [7 - Blaireau])".
        string str = this.GetType().Name + "(" + playerID + string.Empty;
        foreach (Tuple<int, e_CardType> tuple in listBlaireauTransform)
        {
            str += " [" + tuple.Item1.ToString() + " - " + tuple.Item2.ToString() + "]";
        }
        str += ")";
        return str;
    }
}
