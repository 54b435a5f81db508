/*
 * Tests each animal card's effect on the fixed tutorial table from Table.AtEffect, and the
 * Blaireau on one table with the extension. Each test first feeds candidate cards to GetNeeded,
 * which accepts or refuses a card as a target. CheckRules then says whether the cards chosen so
 * far make a complete choice. Next the test checks that the same effect sent as player 1 is
 * refused. Last, it plays the effect and finds where the cards went. Table.OnTable is called
 * before GetNeeded, and again after a play, before card fields are read.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests.Rules
{
    /// <summary>Each effect at the tutorial table of Table.AtEffect: 15 (village 0), 19 (the Loup just played, village 0),
    /// 13 (village 1), 17 (council), 16 and 18 (hand 0).</summary>
    public class EffectTests
    {
        /// <summary>
        /// Looks a card up by id through AEffect, giving the object that GetNeeded and IsVisible
        /// are checked on.
        /// </summary>
        static Card C(int id) => AEffect.GetCardById(id);

        [Fact]
        public void LoupTakesTheCouncilCardsEffectAndOursReplacesAVillageCard()
        {
            CommandList list = Table.AtEffect();
            Table.OnTable(list);
            // As the table builds it: the Loup's effect is made from the last council card (the Ours 17).
            var ours = (OursEffect)Table.Ask<Card>(list, e_Evaluation.LastCardPlayedCouncil).MakeNewEffect(0);
            // GetNeeded also records each card it accepts, and those cards count toward the
            // choice. That makes the order of these calls part of the test.
            Assert.False(ours.GetNeeded(C(19)));   // the card just played
            Assert.False(ours.GetNeeded(C(16)));   // a hand card
            Assert.False(ours.GetNeeded(C(17)));   // the council
            // Nothing has been accepted yet, so the choice is incomplete.
            Assert.False(ours.CheckRules());
            Assert.True(ours.GetNeeded(C(13)));
            // With 13 already taken, a second village card is refused: Ours replaces exactly one
            // card.
            Assert.False(ours.GetNeeded(C(15)));   // one card only
            Assert.True(ours.CheckRules());
            // The effect is player 0's, so the same effect sent as player 1 is refused.
            Assert.StartsWith("BadPlayerID", Table.Refusal(list, new OursEffect(1, new List<int> { 13 })));

            // Read before the play. The next deck card takes 13's place in village 1, and the deck
            // keeps its count.
            Card next = Table.Ask<Card>(list, e_Evaluation.NextCardOfDeck);
            int deck = Table.Ask<int>(list, e_Evaluation.AmountCardsInDeck);
            Table.Play(list, ours);
            Assert.Null(Table.Where(list, 13));
            Assert.Equal("village1", Table.Where(list, next.CardID));
            Assert.Equal(deck, Table.Ask<int>(list, e_Evaluation.AmountCardsInDeck));
            Card loup = Table.Ask<Card>(list, e_Evaluation.LastCardPlayedVillage);
            Assert.Equal(e_CardType.Loup, loup.CardType);
            // The Loup holds the very effect object that was just played.
            Assert.Same(ours, loup.Effect);
            // Once the effect is resolved, the turn moves on to filling up the hand.
            Assert.Equal(e_RoundState.FillUpHand, Table.Ask<e_RoundState>(list, e_Evaluation.CurrentRoundState));
        }

        [Fact]
        public void OursOnACouncilCardPutsTheNextDeckCardInTheCouncil()
        {
            CommandList list = Table.AtEffect();
            Card next = Table.Ask<Card>(list, e_Evaluation.NextCardOfDeck);
            // Ours may target a council card too: 17 leaves, and the next deck card takes its
            // place in the council.
            Table.Play(list, new OursEffect(0, new List<int> { 17 }));
            Assert.Null(Table.Where(list, 17));
            Assert.Equal("council", Table.Where(list, next.CardID));
        }

        [Fact]
        public void ALoupPlayedAfterTheCouncilCardTakesTheEffectThatCardCarries()
        {
            // Built on a bare GameState so the effect can be set on the card by hand. This
            // StartGame leaves cards 17 and 19 in hand 0, as the lookup and the plays below need.
            var state = new GameState();
            new StartGame(2, false, 0, true).Execute(state);
            // As a card brought back to hand from a village (Renard) carries the effect it had there.
            Card ours = state.Players[0].HandCards.GetAllCards().First(c => c.CardID == 17);
            ours.Effect = new OursEffect(0);
            state.PlayCardToCouncil(0, 17);
            state.PlayCardToVillage(0, 19, true);
            Assert.Equal(e_CardType.Loup, state.lastCardPlayedVillage.CardType);
            // The Loup takes the same effect object that the council card carries.
            Assert.Same(ours.Effect, state.lastCardPlayedVillage.Effect);
        }

        [Fact]
        public void BoucSwapsAVillageCardWithACouncilCard()
        {
            CommandList list = Table.AtEffect();
            Table.OnTable(list);
            var bouc = new BoucEffect(0);
            // 19 is in village 0 but is refused, since it is the card just played.
            Assert.False(bouc.GetNeeded(C(19)));
            Assert.False(bouc.GetNeeded(C(16)));   // a hand card
            Assert.True(bouc.GetNeeded(C(15)));
            // After village card 15 is taken, only a council card may complete the choice.
            Assert.False(bouc.GetNeeded(C(13)));   // a second village card
            Assert.False(bouc.CheckRules());
            Assert.True(bouc.GetNeeded(C(17)));
            Assert.True(bouc.CheckRules());
            // Two village cards do not make a valid choice.
            Assert.False(new BoucEffect(0, new List<int> { 15, 13 }).CheckRules());
            Assert.StartsWith("BadPlayerID", Table.Refusal(list, new BoucEffect(1, new List<int> { 15, 17 })));

            // The swap sends 15 to the council and brings 17 into village 0.
            Table.Play(list, bouc);
            Assert.Equal("council", Table.Where(list, 15));
            Assert.Equal("village0", Table.Where(list, 17));
        }

        [Fact]
        public void LynxSwapsOwnVillageCardWithAnOpponents()
        {
            CommandList list = Table.AtEffect();
            Table.OnTable(list);
            var lynx = new LynxEffect(0);
            Assert.False(lynx.GetNeeded(C(16)));   // hand
            Assert.False(lynx.GetNeeded(C(17)));   // council
            // Lynx takes one card from its own village (15) and one from the opponent's village
            // (13). The hand and the council are refused.
            Assert.True(lynx.GetNeeded(C(15)));
            Assert.True(lynx.GetNeeded(C(13)));
            Assert.True(lynx.CheckRules());
            // A council card in place of the opponent's village card makes the choice invalid.
            Assert.False(new LynxEffect(0, new List<int> { 15, 17 }).CheckRules());
            Assert.StartsWith("BadPlayerID", Table.Refusal(list, new LynxEffect(1, new List<int> { 15, 13 })));

            Table.Play(list, lynx);
            Assert.Equal("village1", Table.Where(list, 15));
            Assert.Equal("village0", Table.Where(list, 13));
        }

        [Fact]
        public void RenardSwapsAHandCardWithOwnVillageCard()
        {
            CommandList list = Table.AtEffect();
            Table.OnTable(list);
            var renard = new RenardEffect(0);
            // Renard takes one card from its own hand and one from its own village. The opponent's
            // village and the council are refused.
            Assert.False(renard.GetNeeded(C(13)));  // the opponent's
            Assert.False(renard.GetNeeded(C(17)));  // council
            Assert.True(renard.GetNeeded(C(16)));
            Assert.False(renard.GetNeeded(C(18)));  // a second hand card
            Assert.True(renard.GetNeeded(C(15)));
            Assert.True(renard.CheckRules());
            // Two hand cards do not make a valid choice.
            Assert.False(new RenardEffect(0, new List<int> { 16, 18 }).CheckRules());
            Assert.StartsWith("BadPlayerID", Table.Refusal(list, new RenardEffect(1, new List<int> { 15, 16 })));

            Table.Play(list, renard);
            Assert.Equal("hand0", Table.Where(list, 15));
            Assert.Equal("village0", Table.Where(list, 16));
        }

        [Fact]
        public void SanglierFlipsUpToTwoCardsOfDifferentZones()
        {
            CommandList list = Table.AtEffect();
            Table.OnTable(list);
            // The hand card 16 is refused. A single accepted card already completes the choice,
            // and a second one may come from another zone.
            var sanglier = new SanglierEffect(0);
            Assert.False(sanglier.GetNeeded(C(16)));  // hand
            Assert.False(sanglier.CheckRules());
            Assert.True(sanglier.GetNeeded(C(13)));
            Assert.True(sanglier.CheckRules());       // one card is enough
            Assert.True(sanglier.GetNeeded(C(17)));
            // 15 and 19 both sit in village 0, so they have one owner and the pair is refused.
            Assert.False(new SanglierEffect(0, new List<int> { 15, 19 }).CheckRules());  // one owner
            Assert.StartsWith("BadPlayerID", Table.Refusal(list, new SanglierEffect(1, new List<int> { 13 })));

            // After the play, the chosen 13 and 17 are face down, and 15, which was not chosen,
            // stays visible.
            Table.Play(list, sanglier);
            Table.OnTable(list);
            Assert.False(C(13).IsVisible);
            Assert.False(C(17).IsVisible);
            Assert.True(C(15).IsVisible);
        }

        [Fact]
        public void BlaireauProtectsAGuildFromOtherPlayersEffects()
        {
            // Seed 8 with the extension: hand 0 holds Bouc 6, Lynx 20 and Blaireau 51.
            CommandList list = Table.Start(2, 8, extension: true);
            // Player 0 lays Lynx 20 in their village and player 1 lays a card other than a Lynx.
            // On player 0's next turn, Bouc 6 goes to the council and Blaireau 51 to the village,
            // which opens the Blaireau's effect.
            Table.Play(list, new StartTurn(), new PlayCardToVillage(0, 20, false), new EndTurn(), new StartTurn());
            int other = Table.Ask<CardGroup>(list, e_Evaluation.GetCardsInHand, 1).GetAllCards().First(c => c.CardType != e_CardType.Lynx).CardID;
            Table.Play(list, new PlayCardToVillage(1, other, false), new EndTurn(),
                new StartTurn(), new PlayCardToCouncil(0, 6), new PlayCardToVillage(0, 51));
            Table.OnTable(list);
            // Before any protection, player 1's Lynx may still target 20.
            Assert.True(new LynxEffect(1).GetNeeded(C(20)));
            var blaireau = new BlaireauEffect(0);
            Assert.False(blaireau.GetNeeded(C(other)));  // the opponent's
            Assert.False(blaireau.GetNeeded(C(6)));      // council
            // The Blaireau cannot choose itself.
            Assert.False(new BlaireauEffect(0, new List<int> { 51 }).CheckRules());
            Assert.True(blaireau.GetNeeded(C(20)));
            Assert.True(blaireau.CheckRules());

            Table.Play(list, blaireau);
            Table.OnTable(list);
            // Protecting 20 records its type, Lynx, for player 0. After that, neither player 1's
            // Lynx nor player 1's Ours may target card 20.
            Assert.Equal(new List<e_CardType> { e_CardType.Lynx }, Table.Ask<List<e_CardType>>(list, e_Evaluation.ProtectedCards, 0));
            Assert.False(new LynxEffect(1).GetNeeded(C(20)));
            Assert.False(new OursEffect(1).GetNeeded(C(20)));
        }
    }
}
