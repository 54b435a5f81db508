/*
 * Checks the two robots against the rules as Table applies them. Each test builds a game with
 * Table.Start, whose seed fixes the deal, and advances it with Table.DumbTurn, which asserts that
 * every added command passes its Check. The tests cover what a DumbRobot turn adds, its Blaireau
 * transform in the last round, and a SmartRobot search cut at its first EndTurn. In that last case
 * DumbRobot completes the turn, as GameManager does.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Project.Scripts.IA;
using Xunit;

namespace Tests.Rules
{
    public class RobotTests
    {
        /// <summary>Round 1, player 0 to play, after DumbRobot's round 0.</summary>
        static CommandList AtRoundOne()
        {
            // Two players, seed 7. Each DumbTurn plays one player's turn, so two of them finish
            // round 0.
            CommandList list = Table.Start(2, 7);
            return Table.DumbTurn(Table.DumbTurn(list));
        }

        [Fact]
        public void DumbRobotPlaysAFullTurnOnlyForThePlayerToPlay()
        {
            CommandList list = AtRoundOne();
            // Player 1 is not the current player, so PlayFor gives null instead of a turn.
            Assert.Null(DumbRobot.PlayFor(1, list));

            CommandList turn = Table.DumbTurn(list);
            // Skipping the old count leaves only the commands this turn appended.
            var added = turn.GetCommands().Skip(list.Count()).ToList();
            Assert.Single(added.OfType<PlayCardToCouncil>());
            Assert.Single(added.OfType<PlayCardToVillage>());
            Assert.Single(added.OfType<PassEffect>());
            // Two cards played and two drawn, from the deck or the reserve, bring player 0's hand
            // back to 4, as the next assertion expects.
            Assert.Equal(2, added.Count(c => c is DrawRandomCardFromDeck || c is DrawCardFromReserve));
            Assert.Equal(4, Table.Ask<int>(turn, e_Evaluation.AmountCardsInHand, 0));
            Assert.Equal(1, Table.Ask<int>(turn, e_Evaluation.CurrentPlayerID));
        }

        [Fact]
        public void DumbRobotTransformsTheBlaireauItPlaysInTheLastRound()
        {
            // Seed 1 with the extension: player 0's last card is Blaireau 53.
            CommandList list = Table.Start(2, 1, extension: true);
            // Each pass plays one player's turn, so the loop stops at the first state where the
            // engine reports the last round.
            while (!Table.Ask<bool>(list, e_Evaluation.IsLastRound))
            {
                list = Table.DumbTurn(list);
            }
            CommandList turn = Table.DumbTurn(list);
            // The card IDs of the Blaireau group in player 0's village, sorted so they can be
            // compared with the transform list.
            var blaireaux = Table.Ask<CardGroup>(turn, e_Evaluation.GetCardsInVillage, 0).GetCardList()[(int)e_CardType.Blaireau].GetCards().Select(c => (int)c.CardID).OrderBy(id => id);
            Assert.Contains(53, blaireaux);
            // Item1 of each tuple is a card ID. The one TransformBlaireau command must name
            // exactly the Blaireaux in the village, 53 included.
            Assert.Equal(blaireaux, turn.GetCommands().OfType<TransformBlaireau>().Single().listBlaireauTransform.Select(t => t.Item1).OrderBy(id => id));
        }

        [Fact]
        public void SmartRobotsTurnCompletedAsGameManagerDoesIsLegal()
        {
            CommandList list = AtRoundOne();
            CommandList best = null;
            var timer = Stopwatch.StartNew();
            try
            {
                // PlayFor yields successive command lists. Only the last one yielded is kept as
                // the search's answer.
                foreach (CommandList commands in SmartRobot.PlayFor(0, list, 1))
                {
                    best = commands;
                    // The 30-second bound is checked at each yield, so a search that keeps
                    // yielding past it fails the test.
                    Assert.True(timer.Elapsed.TotalSeconds < 30, "SmartRobot gave no answer");
                    Thread.Sleep(5);
                }
            }
            finally
            {
                // Aborting in finally stops the search even when an assertion inside the loop
                // throws.
                SmartRobot.Abort(true);
            }
            Assert.NotNull(best);
            Assert.True(best.Count() > list.Count());

            // GameManager.RunSmartRobot: take the search's moves up to the first EndTurn, DumbRobot finishes the turn.
            CommandList rounded = new CommandList(list);
            // Steps rounded along best's commands until the heads match, or stops as soon as an
            // EndTurn has been copied. A longer search result is thus cut to the current turn.
            while (!rounded.GetHead().IsEqualTo(best.GetHead()))
            {
                rounded.FastForward(best, 1);
                if (rounded.GetHead().GetCommand() is EndTurn)
                {
                    break;
                }
            }
            // When PlayFor gives null, the rounded list stands as the turn. AssertLegalTurn then
            // requires a StartTurn first and an EndTurn last.
            CommandList turn = DumbRobot.PlayFor(0, rounded, false) ?? rounded;
            Table.AssertLegalTurn(list, turn);
            Assert.Equal(1, Table.Ask<int>(turn, e_Evaluation.CurrentPlayerID));
        }
    }
}
