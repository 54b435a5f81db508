// The host's part of a solo game: frame ticks, and every seat answered by a robot the way
// GameManager answers OnActionRequired for a robot seat.
using System;
using System.Linq;
using System.Security.Cryptography;
using Project.Scripts.IA;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// State shared between Main and the OnActionRequired callback; committed counts the commands
    /// already printed.
    /// </summary>
    private static LoopBackNetworkBackend backend;
    private static int players;
    private static bool extension, union, smart, finished;
    private static int committed;

    public static int Main(string[] args)
    {
        // Exit code 2 if the player count is missing, not a number, or outside 2 to 4; for example
        // "example 5" fails the range check.
        if (args.Length == 0 || !int.TryParse(args[0], out players) || players < 2 || players > 4)
        {
            Console.Error.WriteLine("usage: example PLAYERS(2-4) [--extension] [--union] [--smart]");
            return 2;
        }
        extension = args.Contains("--extension");
        union = args.Contains("--union");
        smart = args.Contains("--smart");
        Debug.logger.logEnabled = false;
        AHashableCommand.SHA = new SHA1CryptoServiceProvider();

        backend = new LoopBackNetworkBackend();
        // The handler is attached before Init, so it is in place for any request that comes after
        // it.
        backend.OnActionRequired += OnActionRequired;
        backend.Init(players);
        // A false result means finished was not set within the bound given to RunUntil, and the
        // program reports an early stop with exit code 1.
        bool ended = EngineLoop.RunUntil(() => finished, 100000);
        // As GameManager.OnDestroy: the smart robot's search thread does not outlive the table.
        SmartRobot.Abort(true);
        if (!ended)
        {
            Console.Error.WriteLine("the game stopped before its end");
            return 1;
        }

        foreach (PlayerScoreDetails score in GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(backend.GetCurrentCommandList(), 0, e_Evaluation.GetSortedFormattedScore))
        {
            // PlayerID is printed one-based.
            Console.WriteLine("player " + (score.PlayerID + 1) + ": " + score.PlayerScore.TotalScore);
        }
        return 0;
    }

    private static void OnActionRequired(CommandList commandList, PlayerTurnInfos turn)
    {
        Print(commandList);
        // An empty list means no game has started yet, so the handler commits a StartGame with the
        // options and a random seed instead of a turn.
        if (commandList.Count() == 0)
        {
            CommandList start = new CommandList();
            start.Add(new StartGame(players, extension, UnityEngine.Random.Range(int.MinValue, int.MaxValue), false, union ? e_GameType.Union : e_GameType.Classic));
            backend.Commit(start);
        }
        else if (GameEngine.Get.ComputeEvents<bool>(commandList, 0, e_Evaluation.IsEnd))
        {
            // At the end, only the flag is set and nothing more is committed.
            finished = true;
        }
        else
        {
            // The robots receive the seat offset by one, while CommitTurn receives turn.playerId
            // unchanged.
            backend.CommitTurn(smart ? PlaySmart(turn.playerId - 1, commandList) : DumbRobot.PlayFor(turn.playerId - 1, commandList, true), turn.playerId);
        }
    }

    // As GameManager.RunSmartRobot: the best line found, cut at its first EndTurn, completed by the dumb robot.
    private static CommandList PlaySmart(int playerId, CommandList commandList)
    {
        CommandList best = SmartRobot.PlayFor(playerId, commandList, 1).LastOrDefault();
        CommandList turn = new CommandList(commandList);
        if (best != null)
        {
            // Copies best onto the current list one command at a time until the heads match or an
            // EndTurn lands, so at most one turn of the line is kept.
            while (!turn.GetHead().IsEqualTo(best.GetHead()))
            {
                turn.FastForward(best, 1);
                if (turn.GetHead().GetCommand() is EndTurn)
                {
                    break;
                }
            }
        }
        // If the dumb robot returns null, the partial turn is committed as it is.
        return DumbRobot.PlayFor(playerId, turn, false) ?? turn;
    }

    private static void Print(CommandList commandList)
    {
        ICommand[] commands = commandList.GetCommands().ToArray();
        // Prints only new commands: with 5 printed and 8 now present, commands 5 to 7 are joined
        // with " | ".
        if (commands.Length > committed)
        {
            Console.WriteLine(string.Join(" | ", commands.Skip(committed).Select(command => command.ToString())));
        }
        committed = commands.Length;
    }
}
