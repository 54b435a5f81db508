/// <summary>
/// Opening command of a game: Execute stores the seed and the game type, initialises the state,
/// sets round state StartTurn, deals five deck cards to each player and fills the reserve with
/// four. Check accepts it unconditionally.
/// </summary>
public class StartGame : AHashableCommand
{
    public readonly int players;
    public readonly bool isExtensionEnable;
    public readonly int seed;
    public readonly e_GameType eGameType;
    public readonly short firstPlayer;
    private readonly bool useTuto;

    public StartGame(int _players, bool _isExtensionEnable, int _seed, bool _useTuto = false, e_GameType _eGameType = e_GameType.Classic, short _firstPlayer = 0)
    {
        players = _players;
        isExtensionEnable = _isExtensionEnable;
        seed = _seed;
        useTuto = _useTuto;
        eGameType = _eGameType;
        firstPlayer = _firstPlayer;
    }

    override public void Execute(GameState gameState)
    {
        gameState.seed = seed;
        gameState.gameType = eGameType;
        gameState.Init(isExtensionEnable, players, useTuto, firstPlayer);
        gameState.SetCurrentRoundState(e_RoundState.StartTurn);

        // at the start of the game, each player draw 5 cards from deck
        foreach (Player player in gameState.Players)
        {
            for (int i = 0; i < 5; ++i)
            {
                // Dealing goes player by player, five cards each, in the order of Players.
                gameState.DrawRandomCardFromDeck(player.Id);
            }
        }

        // Init reserve : add 4 cards from deck
        for (int i=0; i< 4; ++i)
        {
            gameState.AddCardToReserve();
        }
    }

    override public string Check(GameEngine gameEngine, CommandList commandList)
    {
        return string.Empty;
    }

    override public string ToString()
    {
        // useTuto is left out, so a tutorial start prints like a normal one; e.g. StartGame(2,
        // true, 42) prints "StartGame(2, True, 42, Classic, 0);".
        return this.GetType().Name + "(" + players + ", " + isExtensionEnable + ", " + seed + ", " + eGameType + ", " + firstPlayer + ");";
    }
}
