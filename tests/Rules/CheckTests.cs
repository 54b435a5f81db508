/*
 * Checks that the rules engine refuses a command from the wrong player, in the wrong phase, or
 * naming a card the player does not hold. Each check looks at the start of Table.Refusal's
 * message. The test walks a two-player tutorial game from its start, through an effect phase and
 * the draw, to the end of the turn. It plays each accepted command, so the next refusal is checked
 * in the new state.
 */
using System.Linq;
using Xunit;

namespace Tests.Rules
{
    public class CheckTests
    {
        [Fact]
        public void CommandsRefuseAWrongPlayerOrPhase()
        {
            CommandList list = Table.Start(2, 0, tuto: true);
            // Before StartTurn, no card may be played.
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new PlayCardToVillage(0, 15)));
            Table.Play(list, new StartTurn());
            // Round 0: the first card goes to the village only.
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new PlayCardToCouncil(0, 15)));
            // Player 1 may not act on player 0's turn.
            Assert.StartsWith("BadCurrentPlayerTurn", Table.Refusal(list, new PlayCardToVillage(1, 13)));
            // Card 13 is not in hand 0, while card 15 is.
            Assert.StartsWith("MissingCard", Table.Refusal(list, new PlayCardToVillage(0, 13)));

            // AtEffect gives a fresh table that waits on the played card's effect. No play and no
            // draw is allowed until that effect is resolved or passed.
            list = Table.AtEffect();
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new PlayCardToCouncil(0, 16)));
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new PlayCardToVillage(0, 16)));
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new DrawRandomCardFromDeck(0)));
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new DrawCardFromReserve(0, 9)));
            Table.Play(list, new PassEffect());

            Assert.StartsWith("Bad RoundState", Table.Refusal(list, new PassEffect()));
            // After the pass the turn moves on to drawing. Player 1 still may not draw, and card
            // 16 sits in hand 0, not in the reserve.
            Assert.StartsWith("BadPlayerID", Table.Refusal(list, new DrawCardFromReserve(1, 9)));
            Assert.StartsWith("BadPlayerID", Table.Refusal(list, new DrawRandomCardFromDeck(1)));
            Assert.StartsWith("MissingCard", Table.Refusal(list, new DrawCardFromReserve(0, 16)));
            Table.Play(list, new DrawCardFromReserve(0, 9));
            Assert.Equal("hand0", Table.Where(list, 9));
            // The top of the deck is read before the random draw, so the drawn card can be found
            // in the hand afterwards.
            Card top = Table.Ask<Card>(list, e_Evaluation.NextCardOfDeck);
            Table.Play(list, new DrawRandomCardFromDeck(0));
            Assert.Equal("hand0", Table.Where(list, top.CardID));
            // The reserve is topped up at once, and the hand is full again.
            Assert.Equal(4, Table.Ask<int>(list, e_Evaluation.AmountCardsReserve));
            Assert.Equal(4, Table.Ask<int>(list, e_Evaluation.AmountCardsInHand));
            Assert.Equal(e_RoundState.EndTurn, Table.Ask<e_RoundState>(list, e_Evaluation.CurrentRoundState));
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new DrawRandomCardFromDeck(0)));
            // Once the turn is at EndTurn, even a card that really is in the reserve is refused.
            Assert.StartsWith("BadRoundState", Table.Refusal(list, new DrawCardFromReserve(0, Table.Ask<CardGroup>(list, e_Evaluation.GetCardsInReserve).GetAllCards().First().CardID)));
        }
    }
}
