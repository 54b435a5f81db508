/*
 * Plays one whole turn for a player by adding commands to a new CommandList built from the given
 * one, then returns it. Each loop pass asks GameEngine.Get.ComputeEvents for the round state, hand
 * and reserve as they stand after the commands added so far. It then adds one action for that
 * state and repeats until the turn ends, the game ends or a check fails. Card picks use one shared
 * System.Random, seeded once from the game's seed, while Blaireau transformations use
 * UnityEngine.Random.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace Project.Scripts.IA
{
    public static class DumbRobot
    {

        /// <summary>
        /// Created on the first PlayFor call and kept afterwards, so later calls continue the same
        /// sequence instead of reseeding.
        /// </summary>
        private static System.Random rng;

        private static System.Func<List<Card>, bool> lg;

        /// <summary>
        /// Picks a random type among the whiteList types that have at least one card, indexing
        /// cardList by enum value, then a random card of that type. Each type gets the same weight:
        /// with 1 Loup and 5 Ours, the Loup card is picked half the time. If no allowed type has
        /// cards, rng.Next(0) returns 0 and indexing the empty list throws. It needs rng set, which
        /// PlayFor does first.
        /// </summary>
        private static int GetAllowedCardId(e_CardType[] whiteList, CardList[] cardList)
        {

            var allowedHandList = new List<List<Card>>(7);
            allowedHandList.AddRange( from allowedType in whiteList select cardList[(int)allowedType].GetCards() into allowedCards where allowedCards.Count > 0 select allowedCards );
            var sourceList = allowedHandList[rng.Next(allowedHandList.Count)];
            return sourceList[rng.Next(sourceList.Count)].CardID;
        }

        /// <summary>
        /// With forcePlayer set, the turn check is skipped.
        /// </summary>
        public static CommandList PlayFor(int playerId, CommandList commandList, bool forcePlayer = false)
        {
            if (!forcePlayer)
            {
                var currentPlayerId = GameEngine.Get.ComputeEvents<int>(commandList, playerId, e_Evaluation.CurrentPlayerID);
                if (currentPlayerId != playerId)
                {
                    Debug.LogWarning("DumbRobot: not my turn.");
                    return null;
                }
            }

            if (rng == null)
            {
                // The first call fixes the seed for all later calls in the process.
                rng = new System.Random(GameEngine.Get.ComputeEvents<int>(commandList, playerId,e_Evaluation.GetSeed));
            }

            var result = new CommandList(commandList);
            var done = false;

            do
            {
                // Recomputed from result on every pass, so each added command moves the state
                // forward; this query passes player 0.
                var roundState = GameEngine.Get.ComputeEvents<e_RoundState>(result, 0, e_Evaluation.CurrentRoundState);
                var myHand = GameEngine.Get.ComputeEvents<CardGroup>(result, playerId, e_Evaluation.GetCardsInHand);
                var cardListHand   = myHand.GetCardList();

                var reserveHand = GameEngine.Get.ComputeEvents<CardGroup>(result, playerId, e_Evaluation.GetCardsInReserve);
                var reserveCardListHand = reserveHand.GetCardList();

                // Starts non-empty, so any branch that leaves it unchanged ends the loop with a
                // warning; the default branch therefore logs twice.
                var err = "Does not compute";

                switch (roundState)
                {
                    case e_RoundState.StartTurn:
                        result.Add(new StartTurn());
                        err = string.Empty;
                        break;
                    case e_RoundState.PlayFirstCardToVillage:
                        // Only the first village card is built with false as its third argument.
                        var pcv1 = new PlayCardToVillage(playerId, GetAllowedCardId(CardTypeInfos.AllowedTypesVillage, cardListHand), false);
                        // The command is appended only when Check passes; a non-empty message
                        // ends the loop.
                        err = pcv1.Check(GameEngine.Get, result);
                        if (err == string.Empty)
                            result.Add(pcv1);
                        break;
                    case e_RoundState.PlayLastCardToVillage:
                    case e_RoundState.PlayCardToVillage:
                        var pcv2 = new PlayCardToVillage(playerId, GetAllowedCardId(CardTypeInfos.AllowedTypesVillage, cardListHand));
                        err = pcv2.Check(GameEngine.Get, result);
                        if (err == string.Empty)
                            result.Add(pcv2);
                        break;
                    case e_RoundState.PlayCardToCouncil:
                        var pcc = new PlayCardToCouncil(playerId, GetAllowedCardId(CardTypeInfos.AllowedTypesCouncil, cardListHand));
                        err = pcc.Check(GameEngine.Get, result);
                        if (err == string.Empty)
                            result.Add(pcc);
                        break;
                    // Card effects are always passed, never used.
                    case e_RoundState.ActivateCardEffect:
                        result.Add(new PassEffect());
                        err = string.Empty;
                        break;
                    case e_RoundState.FillUpHand:
                        // ok flip a coin; an empty reserve leaves the deck
                        if (rng.Next(2) == 1 || reserveHand.GetTotalAmountCards() == 0)
                        {
                            result.Add(new DrawRandomCardFromDeck(playerId));
                            err = string.Empty;
                        }
                        else
                        {
                            // The card comes from the reserve's own lists, across all seven types.
                            result.Add(new DrawCardFromReserve(playerId, GetAllowedCardId(CardTypeInfos.AllTypes, reserveCardListHand)));
                            err = string.Empty;
                        }
                        break;
                    // EndTurn is added and the loop stops, so one call covers at most one turn;
                    // EndGame stops without adding anything.
                    case e_RoundState.EndTurn:
                        result.Add(new EndTurn());
                        done = true;
                        err = string.Empty;
                        break;
                    case e_RoundState.EndGame:
                        done = true;
                        err = string.Empty;
                        break;
                    case e_RoundState.ChooseBlaireau:
                        var transformations = new List<Tuple<int, e_CardType>>();
                        // The village is taken from result, so it holds the cards played this turn.
                        var cardListVillage = GameEngine.Get.ComputeEvents<CardGroup>(result, playerId, e_Evaluation.GetCardsInVillage);
                        var blaireauCards = cardListVillage.GetCardList()[(int)e_CardType.Blaireau].GetCards();
                        foreach(var card in blaireauCards)
                        {
                            // UnityEngine.Random is used here, so these choices do not follow the
                            // seeded rng.
                            var randomCardType = CardTypeInfos.AllowedTypesCouncil[UnityEngine.Random.Range(0, CardTypeInfos.AllowedTypesCouncil.Length)];
                            transformations.Add(new Tuple<int, e_CardType>(card.CardID, randomCardType));
                        }

                        // One command covers all Blaireau cards; with none in the village it is
                        // still added, with an empty list.
                        result.Add(new TransformBlaireau(playerId, transformations));
                        err = string.Empty;
                        break;
                    default:
                        done = true;
                        Debug.LogWarning("DumbRobot: unknown RoundState: " + roundState);
                        break;
                }

                // A failed check stops the loop, but the commands added before it are still
                // returned.
                if (err != string.Empty)
                {
                    Debug.LogWarning("DumbRobot: error: " + roundState + " - " + err);
                    done = true;
                }
            } while (!done);

            return result;
        }
    }
}
