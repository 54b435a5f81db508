/*
 * Turns command lists into game states and answers one query about them at a time. ComputeEvents
 * keys an LRU cache by the chained hash of the list's head. On a hit it reads the cached state
 * directly. Otherwise it replays every command on a new GameState, or, with forking enabled, forks
 * the state cached for the list without its newest command and applies only that command. A
 * computed state is stored under the head's key, and the chosen e_Evaluation query is converted to
 * T. Get hands out a shared engine created on first use, and the hit and miss counters feed
 * GetCacheHitRatio.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Pairs a computed GameState with a hash string; ComputeEvents creates these with null as the
/// hash.
/// </summary>
public class CacheEntry
{
    public GameState gameState;
    public string gameStateHash;

    public CacheEntry(GameState _gameState, string _gameStateHash)
    {
        gameState = _gameState;
        gameStateHash = _gameStateHash;
    }
}

public class GameEngine
{
    private const bool enableCache = true;
    private const bool checkGameState = false;
    /// <summary>
    /// Serves both as the LRU capacity of Get's engine and as the argument to GetChainedHashString
    /// for every cache key, so changing it changes the keys as well as the capacity.
    /// </summary>
    private const int defaultCacheSize = 8;
    // fork
    private bool allowFork;
    // cache
    private readonly ICacheProvider<string, CacheEntry> cache;
    // stats
    private long totalQueries = 0;
    /// <summary>
    /// Counts queries that had to build a state, full replays and forks alike; direct hits add only
    /// to totalQueries.
    /// </summary>
    private long missQueries = 0;
    // singletons
    static private GameEngine mainInstance;

    /// <summary>
    /// Forking is off by default, so a cache miss replays the whole list.
    /// </summary>
    public GameEngine(int cacheSize = defaultCacheSize, bool allowFork = false)
    {
        this.cache = new LRUCache<string, CacheEntry>(cacheSize);
        this.allowFork = allowFork;
    }

    /// <summary>
    /// Created on first call with the default cache size and forking off; effects reach the live
    /// game through this instance.
    /// </summary>
    static public GameEngine Get
    {
        get
        {
            if (mainInstance == null)
            {
                mainInstance = new GameEngine(defaultCacheSize);
            }
            return mainInstance;
        }
    }

    /// <summary>
    /// Only the counters are zeroed; cached entries stay in place.
    /// </summary>
    public void ResetCacheStats()
    {
        totalQueries = 0;
        missQueries = 0;
    }
    /// <summary>
    /// Share of queries answered straight from the cache, e.g. 10 queries with 3 misses gives 0.7;
    /// with no queries since a reset the float division is 0/0 and yields NaN.
    /// </summary>
    public float GetCacheHitRatio()
    {
        return (float)(totalQueries - missQueries) / totalQueries;
    }

    /// <summary>
    /// playerID is read only by the per-player cases and ProtectedCards; the other cases ignore it,
    /// which is why callers pass 0 for them.
    /// </summary>
    public T ComputeEvents<T>(CommandList commandList, int playerID, e_Evaluation evaluation)
    {
        // A null or empty list yields default(T), such as 0 for int or null for a class, and
        // leaves the cache and the counters untouched.
        if (commandList == null || commandList.Count() == 0)
        {
            UnityEngine.Debug.LogWarning("List is empty");
            return default(T);
        }

        // Check cache
        bool replay = true;
        // Set whenever the fork lookup is attempted, even if that lookup also misses; in that case
        // gameState stays null and the full replay below runs.
        bool hasFork = false;
        GameState gameState = null;
        // Lists whose heads give the same chained hash string share one cached state.
        CacheEntry entry = cache.Get(commandList.GetHead().GetChainedHashString(defaultCacheSize));
        // The fork path needs at least two commands, so that a previous head exists to look up.
        if (allowFork && entry == null && commandList.Count() > 1)
        {
            hasFork = true;
            entry = cache.Get(commandList.GetPrevHead().GetChainedHashString(defaultCacheSize));
        }

        if (entry != null)
        {
            gameState = entry.gameState;
            // A direct hit turns replay off, so it skips both the cache update and the miss count;
            // a fork hit keeps replay on.
            replay = hasFork;
        }
        // Counted after the lookups and before any work, so each call counts once whichever path
        // it takes.
        totalQueries++;

        if (gameState == null)
        {
            // A full replay runs every command of the list in order on a fresh state.
            gameState = new GameState();
            foreach (ICommand command in commandList.GetCommands())
            {
                command.Execute(gameState);
            }
        }
        else if (hasFork)
        {
            // fork current gameState
            gameState = gameState.Fork();

            // play last command to the forked gameState
            commandList.GetHead().GetCommand().Execute(gameState);
        }

        // Reached on a full replay or a fork; storing the new state under the head's key makes the
        // next query on the same list a direct hit.
        if (replay)
        {
            // Update cache
            string hashState = commandList.GetHead().GetChainedHashString(defaultCacheSize);
            string nextHashState = null;

            cache.Add(hashState, new CacheEntry(gameState,  nextHashState));
            missQueries++;
        }

        T result;

        // Each case passes its value through Convert.ChangeType, so T must be that value's own
        // type or one Convert can reach, such as int for a numeric count; a mismatch throws
        // InvalidCastException.
        switch (evaluation)
        {
            case e_Evaluation.GetSeed:
                result = (T)Convert.ChangeType(gameState.seed, typeof(T));
                break;

            case e_Evaluation.GetCardsInCouncil:
                result = (T)Convert.ChangeType(gameState.Council, typeof(T));
                break;

            case e_Evaluation.CurrentRound:
                result = (T)Convert.ChangeType(gameState.GetCurrentRound(), typeof(T));
                break;

            case e_Evaluation.CurrentRoundState:
                result = (T)Convert.ChangeType(gameState.GetCurrentRoundState(), typeof(T));
                break;

            case e_Evaluation.MaxRound:
                result = (T)Convert.ChangeType(gameState.GetMaxRound(), typeof(T));
                break;

            case e_Evaluation.IsLastRound:
                result = (T)Convert.ChangeType(gameState.IsLastRound(), typeof(T));
                break;

            case e_Evaluation.IsEnd:
                result = (T)Convert.ChangeType(gameState.IsEnd(), typeof(T));
                break;

            case e_Evaluation.LastCardPlayedVillage:
                result = (T)Convert.ChangeType(gameState.lastCardPlayedVillage, typeof(T));
                break;

            case e_Evaluation.LastCardPlayedCouncil:
                result = (T)Convert.ChangeType(gameState.lastCardPlayedCouncil, typeof(T));
                break;

            case e_Evaluation.CardPlayed:
                result = (T)Convert.ChangeType(gameState.Players[playerID].CardPlayed, typeof(T));
                break;

            case e_Evaluation.GetLastDrawnCards:
                result = (T)Convert.ChangeType(gameState.DrawnCards, typeof(T));
                break;

            case e_Evaluation.IsEntensionEnabled:
                result = (T)Convert.ChangeType(gameState.extensionEnabled, typeof(T));
                break;

            case e_Evaluation.ProtectedCards:
                // ProtectedCards takes the player index narrowed to short.
                result = (T)Convert.ChangeType(gameState.GetProtectedCards((short)playerID), typeof(T));
                break;

            case e_Evaluation.GetCurrentScore:
                result = (T)Convert.ChangeType(gameState.Players[playerID].ComputeScore(gameState), typeof(T));
                break;

            case e_Evaluation.GetCurrentMultiplyScoreWithoutBlaireau:
                result = (T)Convert.ChangeType(gameState.Players[playerID].ComputeGameMultiplyScoreWithoutBlaireau(gameState), typeof(T));
                break;

            case e_Evaluation.GetBonusScore:
                result = (T)Convert.ChangeType(gameState.Players[playerID].GetBonusScore(gameState), typeof(T));
                break;

            case e_Evaluation.GetFormattedScore:
                result = (T)Convert.ChangeType(gameState.ComputeFormattedScore(), typeof(T));
                break;

            case e_Evaluation.GetSortedFormattedScore:
                result = (T)Convert.ChangeType(gameState.ComputeSortedFormattedScore(), typeof(T));
                break;

            case e_Evaluation.IsPlayerScoreLocked:
                result = (T)Convert.ChangeType(gameState.Players[playerID].IsScoreLocked, typeof(T));
                break;

            case e_Evaluation.CurrentPlayerID:
                result = (T)Convert.ChangeType(gameState.GetCurrentPlayerID(), typeof(T));
                break;

            case e_Evaluation.GetListBlaireauTransform:
                result = (T)Convert.ChangeType(gameState.Players[playerID].ListBlaireauTransform, typeof(T));
                break;

            case e_Evaluation.GetCardsInVillage:
                result = (T)Convert.ChangeType(gameState.Players[playerID].VillageCards, typeof(T));
                break;

            case e_Evaluation.GetCardsInHand:
                result = (T)Convert.ChangeType(gameState.Players[playerID].HandCards, typeof(T));
                break;

            case e_Evaluation.AmountCardsInDeck:
                result = (T)Convert.ChangeType(gameState.Deck.GetAmountCards(), typeof(T));
                break;

            case e_Evaluation.NextCardOfDeck:
                result = (T)Convert.ChangeType(gameState.Deck.GetNextCard(), typeof(T));
                break;

            case e_Evaluation.AmountCardsReserve:
                result = (T)Convert.ChangeType(gameState.Reserve.GetTotalAmountCards(), typeof(T));
                break;

            case e_Evaluation.GetCardsInReserve:
                result = (T)Convert.ChangeType(gameState.Reserve, typeof(T));
                break;

            case e_Evaluation.AmountCardsInHand:
                result = (T)Convert.ChangeType(gameState.Players[playerID].HandCards.GetTotalAmountCards(), typeof(T));
                break;

            case e_Evaluation.AmountCardsInVillage:
                result = (T)Convert.ChangeType(gameState.Players[playerID].VillageCards.GetTotalAmountCards(), typeof(T));
                break;

            case e_Evaluation.PlayerCount:
                result = (T)Convert.ChangeType(gameState.Players.Count, typeof(T));
                break;

            case e_Evaluation.GameType:
                result = (T)Convert.ChangeType(gameState.gameType, typeof(T));
                break;

            // An unlisted evaluation logs an error and returns default(T) instead of throwing.
            default:
                result = default(T);
                UnityEngine.Debug.LogError("e_Evaluation is not listed. Use default !!");
                break;
        }

        return result;
    }
}
