using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmerix.@async;
using Project.Scripts.IA;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests.Wire
{
    /// <summary>
    /// Two online backends on the in-memory server, seated in one 2-player game with the extension,
    /// recording what each hands to the game (turns, broadcasts) as GameManager would receive it.
    /// </summary>
    internal sealed class WirePair
    {
        public const int Seed = 4242;
        public readonly PlayRealNetworkBackend Host = Online.Online.OtherBackend(), Guest = Online.Online.OtherBackend();
        public readonly Version Version = ScriptableObject.CreateInstance<Version>();
        public GameDetails Created;
        public readonly List<Tuple<PlayRealNetworkBackend, CommandList, PlayerTurnInfos>> Turns = new List<Tuple<PlayRealNetworkBackend, CommandList, PlayerTurnInfos>>();
        public readonly List<CommandList> Resets = new List<CommandList>();
        public readonly List<Tuple<int, e_EmoteType>> Emotes = new List<Tuple<int, e_EmoteType>>();
        public readonly List<Vector2> Targets = new List<Vector2>();

        public static WirePair Start()
        {
            Online.Online.NewScene();
            WirePair pair = new WirePair();
            pair.Version.haraldDTO = 7;
            pair.Host.OnCreateGame += details => pair.Created = details;
            foreach (PlayRealNetworkBackend backend in new[] { pair.Host, pair.Guest })
            {
                PlayRealNetworkBackend b = backend;
                b.OnActionRequired += (list, infos) => pair.Turns.Add(Tuple.Create(b, list, infos));
            }
            pair.Guest.OnResetState += list => pair.Resets.Add(list);
            pair.Guest.OnEmote += (id, emote) => pair.Emotes.Add(Tuple.Create(id, emote));
            pair.Guest.OnTarget += (x, y) => pair.Targets.Add(new Vector2(x, y));
            pair.Host.ConnectAsync();
            pair.Host.AuthenticateAsync("wire-host", "pw");
            pair.Guest.ConnectAsync();
            pair.Guest.AuthenticateAsync("wire-guest", "pw");
            EngineLoop.Tick();
            pair.Host.CreateSyncGameAsync("wire", 2, 60, 0, string.Empty, true, Seed, e_GameType.Classic, pair.Version);
            EngineLoop.Tick();
            pair.Guest.JoinGameByIdAsync(pair.Host.GetCurrentGameId());
            UnityHost.Frames(3);
            return pair;
        }

        public Tuple<PlayRealNetworkBackend, CommandList, PlayerTurnInfos> LastTurn
        {
            get { return Turns.Last(); }
        }

        public PlayRealNetworkBackend Other(PlayRealNetworkBackend backend)
        {
            return backend == Host ? Guest : Host;
        }

        /// <summary>A 2-player game with the extension, in which the second seat plays first.</summary>
        public static CommandList NewGame()
        {
            return new CommandList().Add(new StartGame(2, true, Seed, false, e_GameType.Allegiance, 1));
        }

        /// <summary>The robots play every turn of the game that list starts, as GameManager runs them.</summary>
        public static CommandList PlayToEnd(CommandList list)
        {
            CommandList result = new CommandList(list);
            for (int turn = 0; !GameEngine.Get.ComputeEvents<bool>(result, 0, e_Evaluation.IsEnd); turn++)
            {
                Assert.True(turn < 200, "the robots' game does not end");
                int player = GameEngine.Get.ComputeEvents<int>(result, 0, e_Evaluation.CurrentPlayerID);
                result = DumbRobot.PlayFor(player, result);
            }
            return result;
        }

        /// <summary>
        /// Each command's text with every member the wire carries: an effect's text lacks its
        /// player, and a deck draw's shows the drawn card only once executed.
        /// </summary>
        public static List<string> Texts(CommandList list)
        {
            return list.GetCommands().Select(c => c is AEffect ? ((AEffect)c).PlayerID + ":" + c
                : c is DrawRandomCardFromDeck ? "Draw(" + ((DrawRandomCardFromDeck)c).playerID + ")" : c.ToString()).ToList();
        }
    }
}
