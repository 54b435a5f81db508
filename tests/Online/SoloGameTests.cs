/*
 * Drives a three-seat solo game on the loopback backend to its end, with a handler that acts as
 * the game's controller. The handler answers the first request, whose list is empty, with a
 * StartGame. It answers each later request with a DumbRobot turn for the seat asked. Each answered
 * request records two seats: the one the backend asked for and the one the engine calls current.
 * Once the loop finishes, the test compares the two records.
 */
using System.Collections.Generic;
using System.Linq;
using Project.Scripts.IA;
using UnityEngine;
using Xunit;

namespace Tests.Online
{
    public class SoloGameTests
    {
        [Fact]
        public void RobotsPlayASoloGameToTheEndWithSeatsInTurn()
        {
            Online.NewScene();
            LoopBackNetworkBackend backend = new LoopBackNetworkBackend();
            List<int> asked = new List<int>();
            List<int> current = new List<int>();
            backend.OnActionRequired += (list, turn) =>
            {
                // As GameManager: the first request comes with an empty list and is answered with StartGame.
                if (list.Count() == 0)
                {
                    CommandList start = new CommandList();
                    start.Add(new StartGame(backend.GetNbPlayers(), true, 20240611, false, e_GameType.Classic, 0));
                    backend.Commit(start);
                    return;
                }
                if (Online.IsEnd(list))
                {
                    return;
                }
                asked.Add(turn.playerId);
                // The engine's CurrentPlayerID is zero-based and turn.playerId is one-based, as
                // the asserts below show. That is why 1 is added here and 1 is taken off for
                // DumbRobot.
                current.Add(GameEngine.Get.ComputeEvents<int>(list, 0, e_Evaluation.CurrentPlayerID) + 1);
                backend.CommitTurn(DumbRobot.PlayFor(turn.playerId - 1, backend.GetCurrentCommandList(), true), turn.playerId);
            };

            backend.Init(3);
            Assert.Equal(0, backend.GetCurrentCommandList().Count());
            // One tick lets the backend raise its first request. After it, the handler's StartGame
            // is the only command and no turn has been asked yet.
            EngineLoop.Tick();
            Assert.Equal(1, backend.GetCurrentCommandList().Count());
            Assert.Empty(asked);

            // The game must reach its end within RunUntil's bound of 500. Six or more requests
            // means at least two full rounds of three seats.
            Assert.True(EngineLoop.RunUntil(() => Online.IsEnd(backend.GetCurrentCommandList()), 500));
            Assert.True(asked.Count >= 6);
            Assert.Equal(asked, current);
            for (int i = 0; i < asked.Count; i++)
            {
                // Seats come round as 1, 2, 3, 1, and so on. For example, the fourth request (i =
                // 3) must be for seat 3 % 3 + 1 = 1.
                Assert.Equal(i % 3 + 1, asked[i]);
            }
            // Each request was answered by exactly one committed turn: no turn was lost or played twice.
            Assert.Equal(asked.Count, backend.GetCurrentCommandList().GetCommands().Count(c => c is EndTurn));
        }
    }
}
