/*
 * Tests of the online backends' wire format, each starting from a fresh WirePair of host and guest
 * on the in-memory server. The first two tests commit a robots' full game, plus one command per
 * effect, through the backend whose turn it is. They then check that it reads back equal in three
 * places: the other player's turn, the decoded game state's events, and a new backend restored
 * from the lobby's game and the saved data. The last test sends a state, emote and target
 * broadcast from the host and checks that the guest received each one once.
 */
using System.Collections.Generic;
using System.Linq;
using HaraldDTO.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using Xunit;

namespace Tests.Wire
{
    public class WireTests
    {
        /// <summary>
        /// The robots' whole game, then one command of each effect with its selected cards: DumbRobot
        /// always passes, and the wire does not check the rules.
        /// </summary>
        private static CommandList WholeGame()
        {
            CommandList game = WirePair.PlayToEnd(WirePair.NewGame());
            game.Add(new BoucEffect(0, new List<int> { 3, 17 })).Add(new LynxEffect(1, new List<int> { 5, 40 }))
                .Add(new OursEffect(0, new List<int> { 9 })).Add(new RenardEffect(1, new List<int> { 11, 0 }))
                .Add(new SanglierEffect(0, new List<int> { 21, 33 })).Add(new BlaireauEffect(1, new List<int> { 60 }));
            return game;
        }

        [Fact]
        public void WholeGameCommittedReadsBackEqual()
        {
            WirePair pair = WirePair.Start();
            var turn = pair.LastTurn;
            CommandList game = WholeGame();
            // Guards that the robots' game includes a badger transform with a non-empty list, so
            // that its encoding is covered by the round trip.
            Assert.Contains(game.GetCommands(), c => c is TransformBlaireau && ((TransformBlaireau)c).listBlaireauTransform.Count > 0);

            turn.Item1.CommitTurn(game, turn.Item3.playerId);
            Tests.Support.UnityHost.Frames(2);
            // After the commit, the newest recorded turn must belong to the other backend, which
            // shows the turn crossed the wire.
            Assert.Same(pair.Other(turn.Item1), pair.LastTurn.Item1);
            Assert.Equal(WirePair.Texts(game), WirePair.Texts(pair.LastTurn.Item2));

            GameStateBase state = pair.Host.DecodeGameState(turn.Item1.GetCurrentSerializedData());
            InitPartyEvent init = (InitPartyEvent)state.Events[0];
            Assert.Equal(new object[] { WirePair.Seed, 1, e_GameType.Allegiance, true }, new object[] { init.Seed, (int)init.FirstPlayer, (e_GameType)init.Variante, init.IsExtensionEnable });
            // Village plays made face down must map one to one onto invisible events.
            Assert.Equal(game.GetCommands().OfType<PlayCardToVillage>().Count(c => !c.isVisible), state.Events.OfType<PlayCardToVillageEvent>().Count(e => !e.Visible));
            Assert.Equal(new byte[] { 21, 33 }, state.Events.OfType<AcivateEffectEvent>().Single(e => e.EffectType == (byte)e_Effect.Sanglier).CardIDs);
            // Next players lists the opponent, then the committer; with ids 1 and 2, a committer
            // of 1 gives {2, 1}.
            Assert.Equal(new List<int> { turn.Item3.playerId == 1 ? 2 : 1, turn.Item3.playerId }, state.NextPlayers);

            // The lobby's copy of the created game carries the init event as the host wrote it.
            InitPartyEvent created = (InitPartyEvent)pair.Host.DecodeGameState(pair.Created.data).Events.Single();
            // The event's first player is the configuration's first_player less one, so a
            // configured 2 reads back as 1; DTOVer echoes the 7 set on Version in Start.
            Assert.Equal(new object[] { pair.Host.GetPlayer().id, WirePair.Seed, (short)7, pair.Created.configuration.first_player - 1 }, new object[] { created.PlayerLocalID, created.Seed, created.DTOVer, (int)created.FirstPlayer });

            // Null and empty data both decode to null instead of throwing.
            Assert.Null(pair.Host.DecodeGameState(null));
            Assert.Null(pair.Host.DecodeGameState(new byte[0]));
        }

        [Fact]
        public void SavedDataRestoresCommandList()
        {
            WirePair pair = WirePair.Start();
            var turn = pair.LastTurn;
            CommandList game = WholeGame();
            turn.Item1.CommitTurn(game, turn.Item3.playerId);
            byte[] saved = turn.Item1.GetCurrentSerializedData();

            // A restarted app: the game from the lobby, then the save's data as GameManager hands it on.
            PlayRealNetworkBackend restarted = new PlayRealNetworkBackend(new RentaBex.Common.Plugin.Domain.Data.NetworkParameters());
            restarted.Init();
            // The lobby game is set before the saved data, in the order a restarted app would
            // receive them.
            restarted.SetCurrentGame(pair.Created);
            restarted.SetCurrentSerializedData(saved);
            Assert.Equal(WirePair.Texts(game), WirePair.Texts(restarted.GetCurrentCommandList()));
            // Equal chained hashes at the head show that the restored chain matches link for link,
            // not only in its text.
            Assert.Equal(game.GetHead().GetChainedHash(), restarted.GetCurrentCommandList().GetHead().GetChainedHash());
        }

        [Fact]
        public void BroadcastsReachTheOtherPlayer()
        {
            WirePair pair = WirePair.Start();
            // Seat 1 plays first in NewGame, so the robot plays that seat's opening turn.
            CommandList firstTurn = Project.Scripts.IA.DumbRobot.PlayFor(1, WirePair.NewGame());
            pair.Host.StateBoradcast(1, firstTurn);
            pair.Host.EmoteBoradcast(1, e_EmoteType.Hello);
            pair.Host.TargetBoradcast(1, 0f, -12.5f);
            Tests.Support.UnityHost.Frames(2);

            // Single fails on none or several, so each broadcast must arrive exactly once.
            Assert.Equal(WirePair.Texts(firstTurn), WirePair.Texts(pair.Resets.Single()));
            Assert.Equal(System.Tuple.Create(1, e_EmoteType.Hello), pair.Emotes.Single());
            Assert.Equal(new UnityEngine.Vector2(0f, -12.5f), pair.Targets.Single());
        }
    }
}
