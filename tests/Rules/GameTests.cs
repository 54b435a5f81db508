/*
 * Plays whole games with the robot through the Table helpers and checks the engine's bookkeeping:
 * deal sizes, turn order, round counts and final scores. It also checks the last-round Blaireau
 * transform, the deck shuffle, and edge cases of rounds and draws. The last test replays a
 * finished game one command at a time through three engines: a fresh one, a reused caching one and
 * a forked one. It compares a snapshot from each, so any state carried between calls shows up as a
 * difference. Snapshot and Hash turn an engine's answers for a command list into one string that
 * can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests.Rules
{
    public class GameTests
    {
        /// <summary>
        /// Each row gives players, extension, tutorial, and the round count that setup must report.
        /// A game with four players is played as Union.
        /// </summary>
        [Theory]
        [InlineData(2, false, false, 11)]
        [InlineData(3, true, false, 9)]
        [InlineData(4, true, false, 7)]
        [InlineData(2, false, true, 6)]
        public void RobotsPlayAWholeGameToTheEnd(int players, bool extension, bool tuto, int rounds)
        {
            var type = players == 4 ? e_GameType.Union : e_GameType.Classic;
            CommandList list = Table.Start(players, 1234, extension, tuto, type);
            Assert.Equal(rounds, Table.Ask<int>(list, e_Evaluation.MaxRound));
            Assert.Equal(e_RoundState.StartTurn, Table.Ask<e_RoundState>(list, e_Evaluation.CurrentRoundState));
            Assert.Equal(4, Table.Ask<int>(list, e_Evaluation.AmountCardsReserve));
            for (int p = 0; p < players; p++)
            {
                Assert.Equal(5, Table.Ask<int>(list, e_Evaluation.AmountCardsInHand, p));
            }
            if (tuto)
            {
                // The tutorial's fixed deck: the scripted cards come first, whatever the seed.
                Assert.Equal(new[] { 15, 16, 17, 18, 19 }, Table.Ask<CardGroup>(list, e_Evaluation.GetCardsInHand, 0).GetAllCards().Select(c => (int)c.CardID).OrderBy(i => i));
                Assert.Equal(new[] { 6, 7, 8, 9 }, Table.Ask<CardGroup>(list, e_Evaluation.GetCardsInReserve).GetAllCards().Select(c => (int)c.CardID).OrderBy(i => i));
            }

            // Each DumbTurn plays one turn and returns the new list. Turn n must belong to seat n
            // % players.
            int turns = 0;
            while (!Table.Ask<bool>(list, e_Evaluation.IsEnd))
            {
                int player = Table.Ask<int>(list, e_Evaluation.CurrentPlayerID);
                Assert.Equal(turns % players, player);
                list = Table.DumbTurn(list);
                turns++;
            }

            // Each seat plays once per round; for example, 3 players over 9 rounds make 27 turns.
            Assert.Equal(rounds * players, turns);
            Assert.Equal(rounds, Table.Ask<int>(list, e_Evaluation.CurrentRound));
            PlayerScore[] scores = Table.Ask<PlayerScore[]>(list, e_Evaluation.GetFormattedScore);
            int[] own = Enumerable.Range(0, players).Select(p => Table.Ask<int>(list, e_Evaluation.GetCurrentScore, p)).ToArray();
            for (int p = 0; p < players; p++)
            {
                Assert.True(Table.Ask<bool>(list, e_Evaluation.IsPlayerScoreLocked, p));
                Assert.Equal(0, Table.Ask<int>(list, e_Evaluation.AmountCardsInHand, p));
                // At the end each village holds one card per round, and each hand is empty.
                Assert.Equal(rounds, Table.Ask<int>(list, e_Evaluation.AmountCardsInVillage, p));
            }
            // The council holds (rounds - 2) × players cards; for example, 2 players over 11
            // rounds leave 18.
            Assert.Equal((rounds - 2) * players, Table.Ask<CardGroup>(list, e_Evaluation.GetCardsInCouncil).GetTotalAmountCards());
            // Union: seats 0 and 2, 1 and 3 share their team total.
            int[] expected = type == e_GameType.Union ? new[] { own[0] + own[2], own[1] + own[3], own[0] + own[2], own[1] + own[3] } : own;
            Assert.Equal(expected, scores.Select(s => s.TotalScore));
            PlayerScoreDetails[] sorted = Table.Ask<PlayerScoreDetails[]>(list, e_Evaluation.GetSortedFormattedScore);
            // The sorted scores run from highest to lowest, and each keeps the total its seat was
            // given above.
            Assert.Equal(expected.OrderByDescending(s => s), sorted.Select(s => s.PlayerScore.TotalScore));
            Assert.All(sorted, s => Assert.Equal(expected[s.PlayerID], s.PlayerScore.TotalScore));
            // At least one total is above zero.
            Assert.True(expected.Max() > 0);
        }

        [Fact]
        public void LastRoundEndsWithTransformBlaireauAndLocksTheScore()
        {
            // Seed 2 with the extension: DumbRobot brings player 0 to the last round with Blaireaux 48 and 49 in the village.
            CommandList list = Table.Start(2, 2, extension: true);
            // Robot turns are played until the engine flags the last round. Player 0 is then to
            // move, and the turn passes to player 1 at the end.
            while (!Table.Ask<bool>(list, e_Evaluation.IsLastRound))
            {
                list = Table.DumbTurn(list);
            }
            Table.Play(list, new StartTurn());
            // In the last round the remaining card must go to the village; playing it to the
            // council is refused.
            Assert.Equal(e_RoundState.PlayLastCardToVillage, Table.Ask<e_RoundState>(list, e_Evaluation.CurrentRoundState));
            int card = Table.Ask<CardGroup>(list, e_Evaluation.GetCardsInHand, 0).GetAllCards().First().CardID;
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new PlayCardToCouncil(0, card)));
            // Passing the played card's effect leads to the Blaireau choice.
            Table.Play(list, new PlayCardToVillage(0, card), new PassEffect());
            Assert.Equal(e_RoundState.ChooseBlaireau, Table.Ask<e_RoundState>(list, e_Evaluation.CurrentRoundState));
            Assert.Equal("village0", Table.Where(list, 48));
            Assert.Equal("village0", Table.Where(list, 49));
            // Player 0's multiplied scores per card type before the transform, indexed by
            // e_CardType.
            int[] before = Table.Ask<PlayerScore[]>(list, e_Evaluation.GetFormattedScore)[0].CardMultiplyScore;
            int councilOurs = Table.Ask<CardGroup>(list, e_Evaluation.GetCardsInCouncil).GetCardList()[(int)e_CardType.Ours].GetNbVisibleCards();
            Assert.True(councilOurs > 0);

            var transforms = new List<Tuple<int, e_CardType>> { Tuple.Create(48, e_CardType.Ours), Tuple.Create(49, e_CardType.Ours) };
            Table.Play(list, new TransformBlaireau(0, transforms));
            Assert.Equal(transforms, Table.Ask<List<Tuple<int, e_CardType>>>(list, e_Evaluation.GetListBlaireauTransform, 0));
            PlayerScore after = Table.Ask<PlayerScore[]>(list, e_Evaluation.GetFormattedScore)[0];
            // Each Blaireau counts as one more visible Ours against the council's.
            Assert.Equal(before[(int)e_CardType.Ours] + 2 * councilOurs, after.CardMultiplyScore[(int)e_CardType.Ours]);
            // The score without Blaireaux still equals the sum from before the transform.
            Assert.Equal(before.Sum(), Table.Ask<int>(list, e_Evaluation.GetCurrentMultiplyScoreWithoutBlaireau, 0));

            // Ending the turn locks player 0's score at the transformed total and passes play to
            // player 1.
            Table.Play(list, new EndTurn());
            Assert.True(Table.Ask<bool>(list, e_Evaluation.IsPlayerScoreLocked, 0));
            Assert.Equal(0, Table.Ask<int>(list, e_Evaluation.AmountCardsInHand, 0));
            Assert.Equal(after.TotalScore, Table.Ask<int>(list, e_Evaluation.GetCurrentScore, 0));
            Assert.Equal(1, Table.Ask<int>(list, e_Evaluation.CurrentPlayerID));
        }

        [Fact]
        public void TheDeckShufflesUniformlyAndTheTutorialDeckHoldsEachCardOnce()
        {
            // Cards are made in id order: a uniform shuffle leaves some card in its slot, Sattolo's never does.
            Assert.Contains(Enumerable.Range(0, 10), seed => new Deck(false, 2, new Random(seed)).cardList.Where((card, slot) => card.CardID == slot).Any());
            // The tutorial deck has 66 cards and 66 distinct ids, so no id appears twice.
            List<Card> tuto = new Deck(true).cardList;
            Assert.Equal(66, tuto.Select(card => card.CardID).Distinct().Count());
            Assert.Equal(66, tuto.Count);
        }

        [Fact]
        public void EndRoundLeadsToTheNextRoundAndDrawsEndOnADeckOfBlaireauxOrAnEmptyDeck()
        {
            // A bare state after StartGame. Forcing EndRound and then advancing must start round 1
            // at StartTurn.
            var state = new GameState();
            new StartGame(2, true, 3).Execute(state);
            state.SetCurrentRoundState(e_RoundState.EndRound);
            state.GoToNextRoundState();
            Assert.Equal(e_RoundState.StartTurn, state.GetCurrentRoundState());
            Assert.Equal(1, state.GetCurrentRound());

            // Player 0 holds three Blaireaux and the deck only two more: the draw still takes one.
            state.Deck.cardList = Enumerable.Range(60, 5).Select(id => new Card(-1, (byte)id, e_CardType.Blaireau, e_BoardPlace.Deck)).ToList();
            for (int i = 0; i < 3; i++)
            {
                state.Players[0].HandCards.AddCard(0, state.Deck.DrawCard());
            }
            new DrawRandomCardFromDeck(0).Execute(state);
            // The hand of 9 is the dealt 5, plus the 3 Blaireaux added by hand, plus the 1 drawn.
            // The deck keeps 1 of its 5.
            Assert.Equal(9, state.Players[0].HandCards.GetTotalAmountCards());
            Assert.Equal(1, state.Deck.GetAmountCards());

            state.Deck.cardList.Clear();
            // With the deck empty, the draw adds nothing and the call still completes.
            new DrawRandomCardFromDeck(0).Execute(state);
            Assert.Equal(9, state.Players[0].HandCards.GetTotalAmountCards());
        }

        [Fact]
        public void CacheAndForkAnswerAsAFullReplay()
        {
            CommandList game = Table.Start(2, 2, extension: true);
            while (!Table.Ask<bool>(game, e_Evaluation.IsEnd))
            {
                game = Table.DumbTurn(game);
            }
            // The cached engine is reused for every prefix, so later prefixes can be answered from
            // its earlier work. The forked engine is built with the arguments 8 and true.
            var cached = new GameEngine();
            var forked = new GameEngine(8, true);
            var prefix = new CommandList();
            CommandList previous = null;
            foreach (AHashableCommand command in game.GetCommands())
            {
                // Each prefix is a new CommandList made from the last one plus the next command.
                // The earlier prefix stays available as previous.
                prefix = new CommandList(prefix).Add(command);
                string replayed = Snapshot(new GameEngine(), prefix);
                Assert.Equal(replayed, Snapshot(cached, prefix));
                // The second query on the same prefix checks that an answer served again matches
                // the first one.
                Assert.Equal(replayed, Snapshot(cached, prefix));
                Assert.Equal(replayed, Snapshot(forked, prefix));
                if (previous != null)
                {
                    // The fork left the state it was taken from as it was.
                    Assert.Equal(Snapshot(new GameEngine(), previous), Snapshot(forked, previous));
                }
                previous = prefix;
            }
            // More than half of the cached engine's lookups must have been hits.
            Assert.True(cached.GetCacheHitRatio() > 0.5f);
        }

        /// <summary>
        /// Answers one string that joins, with "|", the round, phase, current player, deck size,
        /// council and reserve hashes, and each seat's hand, village, score and lock. Two engines
        /// agree on a list only when every part matches.
        /// </summary>
        static string Snapshot(GameEngine engine, CommandList list)
        {
            var parts = new List<object>
            {
                engine.ComputeEvents<int>(list, 0, e_Evaluation.CurrentRound),
                engine.ComputeEvents<e_RoundState>(list, 0, e_Evaluation.CurrentRoundState),
                engine.ComputeEvents<int>(list, 0, e_Evaluation.CurrentPlayerID),
                engine.ComputeEvents<int>(list, 0, e_Evaluation.AmountCardsInDeck),
                Hash(engine.ComputeEvents<CardGroup>(list, 0, e_Evaluation.GetCardsInCouncil)),
                Hash(engine.ComputeEvents<CardGroup>(list, 0, e_Evaluation.GetCardsInReserve)),
            };
            // Only seats 0 and 1 are read, since the replayed game has two players.
            for (int p = 0; p < 2; p++)
            {
                parts.Add(Hash(engine.ComputeEvents<CardGroup>(list, p, e_Evaluation.GetCardsInHand)));
                parts.Add(Hash(engine.ComputeEvents<CardGroup>(list, p, e_Evaluation.GetCardsInVillage)));
                parts.Add(engine.ComputeEvents<int>(list, p, e_Evaluation.GetCurrentScore));
                parts.Add(engine.ComputeEvents<bool>(list, p, e_Evaluation.IsPlayerScoreLocked));
            }
            return string.Join("|", parts);
        }

        /// <summary>
        /// The group's content hash in Base64, so card groups can take part in the snapshot string.
        /// </summary>
        static string Hash(CardGroup group)
        {
            return Convert.ToBase64String(group.GetContentHash());
        }
    }
}
