/*
 * Simulates a network backend inside one process, so every turn comes back to the local side and
 * the local player id is 1. Init builds the player turn records and an empty command list, then
 * queues an action-required event for player 1. Commit merges incoming commands into the held
 * list, commits them and queues the event again for the current player. CommitTurn first moves the
 * current player on, then commits.
 */
using UnityEngine;
using System;
using RentaBex.Common.Plugin.Manager.Event;

public class LoopBackNetworkBackend : INetworkBackend
{
    #region Implementation INetworkBackend
    public event Action<CommandList, PlayerTurnInfos> OnActionRequired;
    public event Action<bool> OnGameOver;
    public event Action<int, e_ReplacedBy> OnPlayerReplaced;
    public event Action<CommandList> OnResetState;
    private PlayerTurnInfos[] players;
    private int nbPlayers = 0;
    private CommandList myCommandList;
    private int nextPlayer = 0;

    public LoopBackNetworkBackend()
    {
    }

    public void Init(int _nbPlayers)
    {
        players = new PlayerTurnInfos[4];
        
        for( int _playerIndex = 0; _playerIndex < players.Length; ++ _playerIndex )
        {
            // Player ids are 1-based, so slot i holds player i + 1 and the current player is read
            // at nextPlayer - 1.
            players[_playerIndex].playerId = _playerIndex + 1;
            players[_playerIndex].remainingTime = 0;
            players[_playerIndex].totalTime = 0;
            players[_playerIndex].turnDamping = false;
        }

        nbPlayers = _nbPlayers;
        nextPlayer = 1;
        myCommandList = new CommandList();
        // The event is queued through EventManager rather than raised here, and only if it has
        // subscribers.
        if (OnActionRequired != null)
            EventManager.Instance.QueueEvent(OnActionRequired, myCommandList, players[nextPlayer - 1]);
    }

    public CommandList GetCurrentCommandList()
    {
        return myCommandList;
    }

    public int GetLocalPlayerId()
    {
        return 1;
    }

    public int GetNbPlayers()
    {
        return nbPlayers;
    }

    public void Commit(CommandList commandList)
    {
        Commit(commandList, 1);
    }

    public void Commit(CommandList commandList, int playerId)
    {
        myCommandList.FastForward(commandList, int.MaxValue);
        // Prepare and finalize run in this order, and only when the held list has commands.
        if(myCommandList.Count() > 0)
        {
            myCommandList.PrepareCommit();
            myCommandList.FinalizeCommit();
        }

        if (OnActionRequired != null)
            EventManager.Instance.QueueEvent(OnActionRequired, myCommandList, players[nextPlayer - 1]);
    }

    public void CommitTurn(CommandList commandList)
    {
        CommitTurn(commandList, 1);
    }

    public void CommitTurn(CommandList commandList, int playerId)
    {
        nextPlayer++;
        // Wraps around, e.g. with 3 players: 3 becomes 4, then resets to 1.
        if (nextPlayer > nbPlayers)
            nextPlayer = 1;
        Commit(commandList);
    }

    #endregion
}
