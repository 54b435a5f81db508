using System;
using System.Collections.Generic;
using System.Linq;
using Project.Scripts.IA;
using RentaBex.Common.Plugin.Domain.Data;
using RentaBex.Common.Plugin.Network;
using Tests.Support;
using UnityEngine;

namespace Tests.Online
{
    /// <summary>Shared set-up for the online tests: a fresh scene and server, signed-in backends, robots answering turns.</summary>
    public static class Online
    {
        public static void NewScene()
        {
            UnityHost.NewScene();
            ServerConnection.ResetServer();
            UnityHost.FreshRules();
        }

        /// <summary>The device's backend, reached as the program does: PlayRealNetworkManager on a GameObject, then Init.</summary>
        public static PlayRealNetworkBackend DeviceBackend()
        {
            UnityHost.Create<PlayRealNetworkManager>();
            PlayRealNetworkBackend backend = (PlayRealNetworkBackend)Singleton<PlayRealNetworkManager>.Get.GetNetworkBackend();
            backend.Init();
            return backend;
        }

        /// <summary>Another device's backend, made as PlayRealNetworkManager makes one.</summary>
        public static PlayRealNetworkBackend OtherBackend()
        {
            PlayRealNetworkBackend backend = new PlayRealNetworkBackend(new NetworkParameters());
            backend.Init();
            return backend;
        }

        /// <summary>Connects, authenticates as login and enters the lobby.</summary>
        public static PlayRealNetworkBackend InLobby(PlayRealNetworkBackend backend, string login)
        {
            bool entered = false;
            backend.OnConnect += () => backend.AuthenticateAsync(login, "pw");
            backend.OnAuthenticate += backend.EnterLobbyAsync;
            backend.OnEnterLobby += () => entered = true;
            backend.ConnectAsync();
            Assert(EngineLoop.RunUntil(() => entered, 10), login + " did not reach the lobby");
            return backend;
        }

        /// <summary>ann creates a two-seat game without password (sync or async), bob joins it; answers when both seats got OnStartGame.</summary>
        public static long StartDuel(PlayRealNetworkBackend ann, PlayRealNetworkBackend bob, bool sync = true)
        {
            int started = 0;
            ann.OnStartGame += seat => started++;
            bob.OnStartGame += seat => started++;
            if (sync)
            {
                ann.CreateSyncGameAsync("duel", 2, 600, 0, string.Empty, false, 99, e_GameType.Classic, Version());
            }
            else
            {
                ann.CreateAsyncGameAsync("duel", 2, 86400, 0, string.Empty, false, 99, e_GameType.Classic, Version());
            }
            EngineLoop.Tick();
            bob.JoinGameByNameAsync("duel");
            Assert(EngineLoop.RunUntil(() => started == 2, 10), "the duel did not start");
            return long.Parse(bob.GetCurrentGameId());
        }

        public static Version Version()
        {
            Version version = ScriptableObject.CreateInstance<Version>();
            version.haraldDTO = 1;
            return version;
        }

        public static bool IsEnd(CommandList list)
        {
            return list.Count() > 0 && GameEngine.Get.ComputeEvents<bool>(list, 0, e_Evaluation.IsEnd);
        }

        /// <summary>
        /// Answers each OnActionRequired as GameManager does for a robot seat online: DumbRobot plays the
        /// asked seat, CommitTurn, the state broadcast, and GameOver with the sorted scores at the end.
        /// Records the seat asked each time.
        /// </summary>
        public static List<int> PlayWithRobot(PlayRealNetworkBackend backend)
        {
            List<int> asked = new List<int>();
            backend.OnActionRequired += (list, turn) =>
            {
                if (IsEnd(list))
                {
                    return;
                }
                asked.Add(turn.playerId);
                CommandList played = DumbRobot.PlayFor(turn.playerId - 1, backend.GetCurrentCommandList(), true);
                backend.CommitTurn(played, turn.playerId);
                backend.StateBoradcast(0, played);
                if (IsEnd(played))
                {
                    PlayerScoreDetails[] scores = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(played, 0, e_Evaluation.GetSortedFormattedScore);
                    backend.GameOver(scores.Select(s => new Tuple<int, int>(s.PlayerID + 1, s.PlayerScore.TotalScore)).ToList());
                }
            };
            return asked;
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                throw new Xunit.Sdk.XunitException(message);
            }
        }
    }
}
