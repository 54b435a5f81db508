using System;

/// <summary>
/// Interface for network backends.
/// 
/// Serves as an interface for the GameEngine to access multiple backend implementations.
/// </summary>
public interface INetworkBackend {
    /// <summary>
    /// Carries the command list together with the PlayerTurnInfos for the turn that needs an
    /// action.
    /// </summary>
    event Action<CommandList, PlayerTurnInfos> OnActionRequired;
    event Action<CommandList> OnResetState;
    /// <summary>
    /// Gives the player id and whether a robot or a human took that seat.
    /// </summary>
    event Action<Int32, e_ReplacedBy> OnPlayerReplaced;
	event Action<bool> OnGameOver;

    /// <summary>
    /// Player ids are Int32 throughout, matching the Commit and CommitTurn overloads that take a
    /// playerId.
    /// </summary>
    Int32 GetNbPlayers();
    Int32 GetLocalPlayerId();

    /// <summary>Retrieves the CommandList of finalized commands</summary>
    CommandList GetCurrentCommandList();

    /// <summary>Commits one command that has been validated locally to the network</summary>
    void Commit(CommandList commandList, Int32 playerId);

    /// <summary>Commits one command that has been validated locally to the network</summary>
    void Commit(CommandList commandList);

    /// <summary>Commits a command list corresponding to a full turn of a player to the network</summary>
    void CommitTurn(CommandList commandList, Int32 playerId);

    /// <summary>Commits a command list corresponding to a full turn of a player to the network</summary>
    void CommitTurn(CommandList commandList);
}
