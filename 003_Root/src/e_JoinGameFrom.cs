/// <summary>
/// Ways a player can enter a game, from the tutorial through rejoining.
/// </summary>
public enum e_JoinGameFrom
{
    Tutoriel,
    Solo,
    InviteSent,
    InviteReceived,
    QuickGame,
    CreateGame,
    JoinGame,
    RejoinGame
}
