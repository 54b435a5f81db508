/*
 * End-to-end online games between two PlayRealNetworkBackend instances on the test server. The
 * tests cover a password-protected table played to the end by robots, a game left and resumed, a
 * forfeit, a commit naming a seat outside the game, and the avatar loading that the end-of-game
 * panel does. Online.PlayWithRobot answers a backend's turn requests. EngineLoop.RunUntil drives
 * the loop until a condition holds or its limit runs out. The tests then compare seats, game-over
 * flags and command lists on both sides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using com.zenmerix.@async;
using Project.Scripts.IA;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Online
{
    public class OnlineGameTests
    {
        [Fact]
        public void TwoPlayersCreateJoinWithPasswordAndPlayToGameOver()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            GameDetails created = null;
            List<GameDetails> bobLobby = null;
            List<LobbyJoinDeniedRequest.JoinError> denied = new List<LobbyJoinDeniedRequest.JoinError>();
            int annSeat = 0, bobSeat = 0;
            bool? annOver = null, bobOver = null;
            ann.OnCreateGame += game => created = game;
            bob.OnLobbyGameList += games => bobLobby = games;
            bob.OnJoinGameKo += cause => denied.Add(cause);
            ann.OnStartGame += seat => annSeat = seat;
            bob.OnStartGame += seat => bobSeat = seat;
            ann.OnGameOver += won => annOver = won;
            bob.OnGameOver += won => bobOver = won;
            // The robots are attached before the game exists, so each seat's turns are answered
            // from the very first request.
            List<int> annTurns = Online.PlayWithRobot(ann);
            List<int> bobTurns = Online.PlayWithRobot(bob);

            // The game is private and has a password, yet it still shows up in bob's lobby list
            // with its game_id.
            ann.CreateSyncGameAsync("table", 2, 600, 0, "secret", true, 777, e_GameType.Classic, Online.Version());
            EngineLoop.Tick();
            Assert.Equal("table", created.configuration.name);
            Assert.True(created.configuration.@private);
            Assert.Contains(bobLobby, game => game.game_id == created.game_id);

            // A wrong password gives exactly one WrongPassword error and leaves bob without a
            // current game, so the next join starts clean.
            bob.JoinGameByNameAsync("table", "wrong");
            EngineLoop.Tick();
            Assert.Equal(new[] { LobbyJoinDeniedRequest.JoinError.WrongPassword }, denied);
            Assert.False(bob.HasCurrentGame());

            bob.JoinGameByNameAsync("table", "secret");
            // The right password starts the game; RunUntil then lets the two robots play until
            // both backends have received OnGameOver.
            Assert.True(EngineLoop.RunUntil(() => annOver != null && bobOver != null, 1000));
            // The creator sits in seat 1 and the joiner in seat 2.
            Assert.Equal((1, 2), (annSeat, bobSeat));
            Assert.True(annOver.Value && bobOver.Value);
            Assert.True(Online.IsEnd(ann.GetCurrentCommandList()) && Online.IsEnd(bob.GetCurrentCommandList()));
            // Both command lists end in the end state and have the same length, so the two sides
            // stayed in step.
            Assert.Equal(ann.GetCurrentCommandList().Count(), bob.GetCurrentCommandList().Count());
            // Each seat was asked only for itself, and the turns alternated.
            Assert.True(annTurns.All(seat => seat == 1) && bobTurns.All(seat => seat == 2));
            // Alternating turns keep the two counts within one of each other, and the game took at
            // least six turns in all.
            Assert.InRange(annTurns.Count - bobTurns.Count, -1, 1);
            Assert.True(annTurns.Count + bobTurns.Count >= 6);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AGameLeftAtOnesTurnIsResumedFromWhatsNewPussycatAndPlayedToTheEnd(bool sync)
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            Online.PlayWithRobot(ann);
            List<int> bobAsked = new List<int>();
            // bob's handler only records the request and doesn't play, so the game stops at bob's
            // first turn.
            bob.OnActionRequired += (list, turn) => bobAsked.Add(turn.playerId);
            long gameId = Online.StartDuel(ann, bob, sync);
            Assert.True(EngineLoop.RunUntil(() => bobAsked.Count == 1, 10));
            // Saved so it can be compared with the command list that resuming hands back.
            int commandsBeforeLeaving = bob.GetCurrentCommandList().Count();

            // Leaving clears bob's current game here, but the game stays in progress on the
            // server: the status report below still lists its id.
            bob.LeaveGame();
            Assert.False(bob.HasCurrentGame());
            List<StatusReport> inProgress = null;
            int resumedSeat = 0, resumedCommands = 0;
            bool? annOver = null, bobOver = null;
            bob.OnInProgressStatusReport += games => inProgress = games;
            bob.OnResumeGame += (list, seat) => { resumedCommands = list.Count(); resumedSeat = seat; };
            ann.OnGameOver += won => annOver = won;
            bob.OnGameOver += won => bobOver = won;
            bob.WhatsNewPussycatAsync();
            EngineLoop.Tick();
            Assert.Equal(new[] { gameId }, inProgress.Select(game => game.game_id));

            // bob's robot is attached only now, so it plays from the resumed turn on. bobAsked[1]
            // being 2 shows that resuming asks seat 2 again.
            List<int> bobPlayed = Online.PlayWithRobot(bob);
            bob.ResumeGameByIdAsync(gameId.ToString());
            Assert.True(EngineLoop.RunUntil(() => annOver != null && bobOver != null, 1000));
            // Resuming gives seat 2 and a command list exactly as long as the one bob had when he
            // left.
            Assert.Equal((2, commandsBeforeLeaving), (resumedSeat, resumedCommands));
            Assert.Equal(2, bobAsked[1]);
            Assert.True(bobPlayed.Count >= 3 && bobPlayed.All(seat => seat == 2));
            Assert.True(Online.IsEnd(bob.GetCurrentCommandList()));
        }

        [Fact]
        public void AForfeitEndsTheGameForTheOtherPlayer()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            Online.StartDuel(ann, bob, sync: false);
            List<bool> annOver = new List<bool>();
            List<bool> bobOver = new List<bool>();
            ann.OnGameOver += won => annOver.Add(won);
            bob.OnGameOver += won => bobOver.Add(won);
            List<StatusReport> bobGames = null;
            bob.OnInProgressStatusReport += games => bobGames = games;

            // ann commits her first turn and forfeits before the server's confirmation arrives.
            Online.PlayWithRobot(bob);
            CommandList annTurn = null;
            // This handler only keeps the list. ann then plays one turn by hand for seat 1 (robot
            // index 0) and forfeits straight after committing it.
            ann.OnActionRequired += (list, turn) => annTurn = list;
            Assert.True(EngineLoop.RunUntil(() => annTurn != null, 10));
            ann.CommitTurn(DumbRobot.PlayFor(0, annTurn, true), 1);
            ann.ForfeitGame();
            bob.WhatsNewPussycatAsync();
            EngineLoop.Tick();

            // The forfeiting side gets no OnGameOver and has no game left. The other side gets one
            // OnGameOver(false), and its in-progress report comes back empty, not null.
            Assert.False(ann.HasCurrentGame());
            Assert.Empty(annOver);
            Assert.Equal(new[] { false }, bobOver);
            Assert.Empty(bobGames);
        }

        [Fact]
        public void ACommitForASeatOutsideTheTurnOrderStillPassesTheTurnOn()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            Online.StartDuel(ann, bob);
            var asked = new List<(PlayRealNetworkBackend backend, CommandList list, int seat)>();
            ann.OnActionRequired += (list, turn) => asked.Add((ann, list, turn.playerId));
            bob.OnActionRequired += (list, turn) => asked.Add((bob, list, turn.playerId));
            Assert.True(EngineLoop.RunUntil(() => asked.Count == 1, 10));

            // Whichever backend was asked first is taken, together with its list and seat.
            var (first, played, seat) = asked[0];
            // DumbRobot takes a zero-based seat index, hence seat - 1.
            played = DumbRobot.PlayFor(seat - 1, played, true);
            // The commit names seat 3, which this two-seat game doesn't have. It runs on another
            // thread with a 10 s limit, so a hang fails the test instead of blocking it.
            Assert.True(Task.Run(() => first.CommitTurn(played, 3)).Wait(TimeSpan.FromSeconds(10)), "CommitTurn did not return");
            Assert.True(EngineLoop.RunUntil(() => asked.Count == 2, 10));
            // The next request goes to the other seat: 3 - seat gives 2 when seat 1 started, and 1
            // when seat 2 did.
            Assert.Equal(3 - seat, asked[1].seat);
        }

        [Fact]
        public void TheEndOfGamePanelAsksForTheSignedInPlayersAndTheOpponentsAvatars()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            Online.StartDuel(ann, bob);
            // A GameManager and an Image are created as components so LoadAvatar can be called
            // here the way the panel calls it.
            GameManager manager = UnityHost.Create<GameManager>();
            Image image = UnityHost.Create<Image>();
            // LoadAvatar logs the URL it asks for; an earlier test's DataManager may have turned logging off for the session.
            Debug.logger.logEnabled = true;
            // Console output is redirected into a StringWriter to catch the logged URLs. It is
            // restored in finally, so later tests write to the real console even if LoadAvatar
            // throws.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                // As PanelWinGUI.UpdateAvatar does for each medal.
                manager.LoadAvatar(ann.GetPlayer().w_w_w_id, image, ann);
                manager.LoadAvatar(bob.GetPlayer().w_w_w_id, image, ann);
            }
            finally
            {
                Console.SetOut(console);
            }
            // Neither chose an avatar: the URL is built from the default avatar's id.
            Assert.Equal(2, log.ToString().Split('\n').Count(line => line.Trim() == "https://uploads.avatar-store.example/avatars/1"));
        }
    }
}
