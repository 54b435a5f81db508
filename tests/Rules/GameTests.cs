using System.Linq;
using Xunit;

namespace Tests.Rules
{
    public class GameTests
    {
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

            int turns = 0;
            while (!Table.Ask<bool>(list, e_Evaluation.IsEnd))
            {
                int player = Table.Ask<int>(list, e_Evaluation.CurrentPlayerID);
                Assert.Equal(turns % players, player);
                list = Table.DumbTurn(list);
                turns++;
            }

            Assert.Equal(rounds * players, turns);
            Assert.Equal(rounds, Table.Ask<int>(list, e_Evaluation.CurrentRound));
            PlayerScore[] scores = Table.Ask<PlayerScore[]>(list, e_Evaluation.GetFormattedScore);
            int[] own = Enumerable.Range(0, players).Select(p => Table.Ask<int>(list, e_Evaluation.GetCurrentScore, p)).ToArray();
            for (int p = 0; p < players; p++)
            {
                Assert.True(Table.Ask<bool>(list, e_Evaluation.IsPlayerScoreLocked, p));
                Assert.Equal(0, Table.Ask<int>(list, e_Evaluation.AmountCardsInHand, p));
                Assert.Equal(rounds, Table.Ask<int>(list, e_Evaluation.AmountCardsInVillage, p));
            }
            Assert.Equal((rounds - 2) * players, Table.Ask<CardGroup>(list, e_Evaluation.GetCardsInCouncil).GetTotalAmountCards());
            // Union: seats 0 and 2, 1 and 3 share their team total.
            int[] expected = type == e_GameType.Union ? new[] { own[0] + own[2], own[1] + own[3], own[0] + own[2], own[1] + own[3] } : own;
            Assert.Equal(expected, scores.Select(s => s.TotalScore));
            PlayerScoreDetails[] sorted = Table.Ask<PlayerScoreDetails[]>(list, e_Evaluation.GetSortedFormattedScore);
            Assert.Equal(expected.OrderByDescending(s => s), sorted.Select(s => s.PlayerScore.TotalScore));
            Assert.All(sorted, s => Assert.Equal(expected[s.PlayerID], s.PlayerScore.TotalScore));
            Assert.True(expected.Max() > 0);
        }
    }
}
