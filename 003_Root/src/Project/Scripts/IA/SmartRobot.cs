/*
 * A static AI player searches possible future game states with alpha-beta on a background thread
 * and returns a chosen command sequence. A caller starts it through PlayFor, which starts the
 * worker lazily on first use. PlayFor then posts one WorkUnit under _lock and yields once per poll
 * until the worker publishes a result. The worker runs iterative deepening. Each search node's
 * children come from EnumChildren, which replays a CommandList in a private GameEngine and appends
 * one command per round state, and leaves are scored by GetEstimatedValue. Abort raises the flags
 * that the search and the worker loop poll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;
using Object = System.Object;

namespace Project.Scripts.IA {
    /// <summary>
    /// All state is static, with a single pending-work slot and a single result slot, so one search
    /// runs at a time. Fields marked volatile are read by both the calling thread and the worker
    /// thread.
    /// </summary>
    public static class SmartRobot {
        /// <summary>
        /// Set by _init and cleared only by Abort with kill after the worker has been joined;
        /// PlayFor checks it to start the worker lazily.
        /// </summary>
        private static bool _inited;
        /// <summary>
        /// Engine used only by the worker to evaluate command lists; PlayFor uses GameEngine.Get
        /// instead, because this one does not exist before _init.
        /// </summary>
        private static GameEngine _myGameEngine;
        private static Thread _aiThread;
        /// <summary>
        /// Captured once at init. It selects the scoring formula in GetEstimatedValue, and with
        /// more than two players it forces the search depth to 1 in PlayFor.
        /// </summary>
        private static int _nbPlayers;
        private static bool   _extension;
        /// <summary>
        /// Polled by alphabeta after every child. It is reset by the worker at the start of each
        /// job, so a stop without kill only cancels the job in progress.
        /// </summary>
        private static volatile bool _shouldStop;
        /// <summary>
        /// Ends the worker's polling loop; set only by Abort with kill.
        /// </summary>
        private static volatile bool _shouldDie;
        /// <summary>
        /// Guards the two handoffs, so each ready flag and its slot are always written and read
        /// together.
        /// </summary>
        private static Object _lock;
        private static volatile bool _inputReady;
        private static volatile WorkUnit _inputWork;
        private static volatile bool _outputReady;
        private static volatile CommandList _outputList;

        /// <summary>
        /// Reads the council through player 0 and yields at most two cards: the first visible card
        /// and the first hidden card met in AllTypes order. Cards are treated as interchangeable by
        /// visibility alone, which keeps effect branching small. Example: a council holding two
        /// visible cards and one hidden card yields one visible card and one hidden card.
        /// </summary>
        private static IEnumerable<Card> GetCandidatesInCouncil(CommandList commandList) {
            // Indexed by (int) guild, so the returned array must have one entry for every type
            // value in AllTypes.
            var council = _myGameEngine.ComputeEvents<CardGroup>(commandList, 0, e_Evaluation.GetCardsInCouncil).GetCardList();
            bool foundVisible = false, foundHidden = false;
            // Once both flags are set nothing more is yielded, but the loop still walks every
            // remaining guild.
            foreach(e_CardType guild in CardTypeInfos.AllTypes) {
                List<Card> cardsInCurrentGuild = council[(int) guild].GetCards();
				foreach(Card card in cardsInCurrentGuild) {
                    if (card.IsVisible && !foundVisible) {
                        foundVisible = true;
                        yield return card;
                    }
                    else if (!card.IsVisible && !foundHidden) {
                        foundHidden = true;
                        yield return card;
                    }
				}
            }
		}
        /// <summary>
        /// Yields at most one visible and one hidden card across all guilds of one player's village
        /// that are not skipped. When skipProtected is false, guilds listed by ProtectedCards are
        /// left out; when it is true, they are included. excludeId drops a single card by id, and
        /// callers pass the card just played to the village. skipBlaireau leaves out the Blaireau
        /// guild.
        /// </summary>
        private static IEnumerable<Card> GetCandidatesInVillage(int playerId, CommandList commandList, bool skipProtected, int? excludeId = null, bool skipBlaireau = false) {
            CardList[] village = _myGameEngine.ComputeEvents<CardGroup>(commandList, playerId, e_Evaluation.GetCardsInVillage).GetCardList();
            List<e_CardType> protectedGuilds = _myGameEngine.ComputeEvents<List<e_CardType>>(commandList, playerId, e_Evaluation.ProtectedCards);
            bool foundVisible = false, foundHidden = false;
            foreach(e_CardType guild in CardTypeInfos.AllTypes) {
                bool skip = false;
                if(guild == e_CardType.Blaireau && skipBlaireau) {
                    skip = true;
                }
                if(!skipProtected) {
                    foreach(e_CardType protectedGuild in protectedGuilds) {
                        if(guild == protectedGuild) {
                            skip = true;
                            break;
                        }
                    }
                }
                if(skip) {
                    continue;
                }
                List<Card> cardsInCurrentGuild = village[(int) guild].GetCards();
				foreach(Card card in cardsInCurrentGuild) {
                    // A nullable compare, so with excludeId null no card is dropped.
                    if (excludeId != null && card.CardID == excludeId) {
                        continue;
                    }
                    if (card.IsVisible && !foundVisible) {
                        foundVisible = true;
                        yield return card;
                    }
                    else if (!card.IsVisible && !foundHidden) {
                        foundHidden = true;
                        yield return card;
                    }
				}
            }
		}
        /// <summary>
        /// Unlike the village and council helpers, this yields one card per non-empty guild in hand
        /// (the first in its list), without regard to visibility.
        /// </summary>
        private static IEnumerable<Card> GetCandidatesInHand(int playerId, CommandList commandList) {
            var hand = _myGameEngine.ComputeEvents<CardGroup>(commandList, playerId, e_Evaluation.GetCardsInHand).GetCardList();
            foreach(e_CardType guild in CardTypeInfos.AllTypes) {
                List<Card> cardsInCurrentGuild = hand[(int) guild].GetCards();
                if(cardsInCurrentGuild.Count > 0) {
                    yield return cardsInCurrentGuild.First();
                }
            }
		}

        /// <summary>
        /// Enumerates every assignment of an allowed council type to each Blaireau, recursively
        /// peeling off the first card. Example: 2 Blaireaux and 3 allowed types give 3 × 3 = 9
        /// lists. With no Blaireaux it yields one list, which is the one passed in.
        /// </summary>
        private static IEnumerable<List<Tuple<int, e_CardType>>> EnumBlaireauTrans(List<Card> blaireaux, List<Tuple<int, e_CardType>> transList) {
            if(blaireaux.Count == 0) {
                yield return transList;
                yield break;
            }
            var blaireau = blaireaux.First();
            // GetRange builds a new list for the tail, so the caller's list is not changed.
            blaireaux = blaireaux.GetRange(1, blaireaux.Count - 1);
            foreach(var type in CardTypeInfos.AllowedTypesCouncil) {
                // Each branch gets its own list, so sibling assignments do not accumulate into one
                // another.
                var newTransList = new List<Tuple<int, e_CardType>>(transList);
                newTransList.Add(new Tuple<int, e_CardType>((int) blaireau.CardID, type));
                foreach(var completeTransList in EnumBlaireauTrans(blaireaux, newTransList)) {
                    yield return completeTransList;
                }
            }
        }
		/// <summary>
		/// Expands depth-first from the current round state. For each legal choice it appends one
		/// command to a new list built from the parent and recurses until the state equals stopAt.
		/// Each yielded CommandList is therefore a whole sequence of commands, not a single
		/// command. The EndTurn case yields without recursing, so with the default stopAt a
		/// sequence normally ends at that player's EndTurn.
		/// </summary>
		private static IEnumerable<CommandList> EnumChildren(int playerId, CommandList commandList, e_RoundState stopAt = e_RoundState.EndGame) {
            e_RoundState roundState = _myGameEngine.ComputeEvents<e_RoundState>(commandList, 0, e_Evaluation.CurrentRoundState);
            // Reaching stopAt yields the input as is, which is how alphabeta's last ply cuts
            // expansion short at FillUpHand.
            if(roundState == stopAt) {
                yield return commandList;
            } else {
                CommandList commands;
                CardList[] myHand;
                switch(roundState) {
                    case e_RoundState.StartTurn:
                        commands = new CommandList(commandList);
                        commands.Add(new StartTurn());
                        foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                            yield return nextCommands;
                        }
                        break;
                    case e_RoundState.PlayFirstCardToVillage:
                    case e_RoundState.PlayLastCardToVillage:
                    case e_RoundState.PlayCardToVillage:
                        // Only the first card of each allowed guild is tried. The last constructor
                        // argument is false only in the PlayFirstCardToVillage state.
                        myHand = _myGameEngine.ComputeEvents<CardGroup>(commandList, playerId, e_Evaluation.GetCardsInHand).GetCardList();
                        foreach(e_CardType allowedType in CardTypeInfos.AllowedTypesVillage) {
                            List<Card> allowedCards = myHand[(int)allowedType].GetCards();
                            if(allowedCards.Count > 0) {
                                commands = new CommandList(commandList);
                                commands.Add(new PlayCardToVillage(playerId, (int) allowedCards.First().CardID, roundState != e_RoundState.PlayFirstCardToVillage));
                                foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                    yield return nextCommands;
                                }
                            }
                        }
                        break;
                    case e_RoundState.PlayCardToCouncil:
                        myHand = _myGameEngine.ComputeEvents<CardGroup>(commandList, playerId, e_Evaluation.GetCardsInHand).GetCardList();
                        foreach(e_CardType allowedType in CardTypeInfos.AllowedTypesCouncil) {
                            List<Card> allowedCards = myHand[(int)allowedType].GetCards();
                            if(allowedCards.Count > 0) {
                                commands = new CommandList(commandList);
                                commands.Add(new PlayCardToCouncil(playerId, (int) allowedCards.First().CardID));
                                foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                    yield return nextCommands;
                                }
                            }
                        }
                        break;
                    case e_RoundState.ActivateCardEffect:
                        // Player count is read from the replayed state to bound the loops over
                        // other villages below.
                        int nbPlayers = _myGameEngine.ComputeEvents<int>(commandList, playerId, e_Evaluation.PlayerCount);
                        Card lastCardPlayedToVillage = _myGameEngine.ComputeEvents<Card>(commandList, playerId, e_Evaluation.LastCardPlayedVillage);
                        Card lastCardPlayedToCouncil = _myGameEngine.ComputeEvents<Card>(commandList, playerId, e_Evaluation.LastCardPlayedCouncil);
                        // The effect comes from the card just played to the village, unless that
                        // card is a Loup, in which case the council card's type is used. Example:
                        // Loup to the village and Renard to the council gives Renard branches.
                        e_CardType effectType = (lastCardPlayedToVillage.CardType != e_CardType.Loup ? lastCardPlayedToVillage : lastCardPlayedToCouncil).CardType;
                        switch(effectType) {
                            case e_CardType.Blaireau:
                                // Blaireau targets only the acting player's own village, with
                                // protected guilds included and Blaireaux left out.
                                foreach(Card villageCard in GetCandidatesInVillage(playerId, commandList, true, null, true)) {
                                    commands = new CommandList(commandList);
                                    commands.Add(new BlaireauEffect(playerId, new List<int>{ (int) villageCard.CardID }));
                                    foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                        yield return nextCommands;
                                    }
                                }
                                break;
                            case e_CardType.Bouc:
                                // Bouc pairs a card from any village, minus the card just played,
                                // with a council card. The flag is false only for the acting
                                // player's own village, so protected guilds are left out there.
                                for(int i = 0; i < nbPlayers; i++) {
                                    foreach(Card villageCard in GetCandidatesInVillage(i, commandList, i != playerId, lastCardPlayedToVillage.CardID)) {
                                        foreach(Card councilCard in GetCandidatesInCouncil(commandList)) {
                                            // A pair with the same guild and visibility is
                                            // skipped, because the candidate helpers already treat
                                            // such cards as equal.
                                            if(councilCard.CardType == villageCard.CardType && councilCard.IsVisible == villageCard.IsVisible) {
                                                continue;
                                            }
                                            commands = new CommandList(commandList);
                                            commands.Add(new BoucEffect(playerId, new List<int>{ (int) villageCard.CardID, (int) councilCard.CardID }));
                                            foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                                yield return nextCommands;
                                            }
                                        }
                                    }
                                }
                                break;
                            // Loup adds no target branches; only the pass branch below is
                            // produced.
                            case e_CardType.Loup:
                                break;
                            case e_CardType.Lynx:
                                // Lynx pairs one of the player's own village cards (protected
                                // guilds and the card just played left out) with a card in another
                                // player's village, protected guilds included.
                                foreach(Card villageCard in GetCandidatesInVillage(playerId, commandList, false, lastCardPlayedToVillage.CardID)) {
                                    for(int i = 0; i < nbPlayers; i++) {
                                        if(i == playerId) {
                                            continue;
                                        }
                                        foreach(Card otherVillageCard in GetCandidatesInVillage(i, commandList, true)) {
                                            if(villageCard.CardType == otherVillageCard.CardType && villageCard.IsVisible == otherVillageCard.IsVisible) {
                                                continue;
                                            }
                                            commands = new CommandList(commandList);
                                            commands.Add(new LynxEffect(playerId, new List<int>{ (int) villageCard.CardID, (int) otherVillageCard.CardID }));
                                            foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                                yield return nextCommands;
                                            }
                                        }
                                    }
                                }
                                break;
                            case e_CardType.Ours:
                                // Ours targets one card in any village, with the same
                                // protected-guild handling as Bouc.
                                for(int i = 0; i < nbPlayers; i++) {
                                    foreach(Card villageCard in GetCandidatesInVillage(i, commandList, i != playerId, lastCardPlayedToVillage.CardID)) {
                                        commands = new CommandList(commandList);
                                        commands.Add(new OursEffect(playerId, new List<int>{ (int) villageCard.CardID }));
                                        foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                            yield return nextCommands;
                                        }
                                    }
                                }
                                break;
                            case e_CardType.Renard:
                                // Renard pairs an own village card with a hand card. The pair is
                                // skipped when both are the same guild and the village card is
                                // visible.
                                foreach(Card villageCard in GetCandidatesInVillage(playerId, commandList, false, lastCardPlayedToVillage.CardID)) {
                                    foreach(Card handCard in GetCandidatesInHand(playerId, commandList)) {
                                        if(villageCard.CardType == handCard.CardType && villageCard.IsVisible) {
                                            continue;
                                        }
                                        commands = new CommandList(commandList);
                                        commands.Add(new RenardEffect(playerId, new List<int>{ (int) villageCard.CardID, (int) handCard.CardID }));
                                        foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                            yield return nextCommands;
                                        }
                                    }
                                }
                                break;
                            case e_CardType.Sanglier:
                                for(int i = 0; i < nbPlayers; i++) {
                                    foreach(Card villageCard in GetCandidatesInVillage(i, commandList, i != playerId, lastCardPlayedToVillage.CardID)) {
                                        // j starts above i, so each pair of players is tried once.
                                        // A card from one player's village is paired with each later
                                        // village and with the council.
                                        for(int j = i + 1; j < nbPlayers; j++) {
                                            foreach(Card nextVillageCard in GetCandidatesInVillage(j, commandList, j != playerId, lastCardPlayedToVillage.CardID)) {
                                                commands = new CommandList(commandList);
                                                commands.Add(new SanglierEffect(playerId, new List<int>{ (int) villageCard.CardID, (int) nextVillageCard.CardID }));
                                                foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                                    yield return nextCommands;
                                                }
                                            }
                                        }
                                        // Every village candidate is also paired with each council
                                        // candidate, including the last player's cards, for which
                                        // the j loop above is empty.
                                        foreach(Card councilCard in GetCandidatesInCouncil(commandList)) {
                                            commands = new CommandList(commandList);
                                            commands.Add(new SanglierEffect(playerId, new List<int>{ (int) villageCard.CardID, (int) councilCard.CardID }));
                                            foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                                yield return nextCommands;
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                        // Passing is offered after whatever target branches exist. For Loup, or
                        // when no candidates are found, it is the only way forward.
                        commands = new CommandList(commandList);
                        commands.Add(new PassEffect());
                        foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                            yield return nextCommands;
                        }
                        break;
                    // Drawing from the deck is offered first as a single branch; what it draws
                    // depends on the engine's randomness.
                    case e_RoundState.FillUpHand:
                        commands = new CommandList(commandList);
                        commands.Add(new DrawRandomCardFromDeck(playerId));
                        foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                            yield return nextCommands;
                        }
                        // Reserve is read from the parent list, not from the branch that drew from
                        // the deck.
                        CardList[] reserve = _myGameEngine.ComputeEvents<CardGroup>(commandList, playerId, e_Evaluation.GetCardsInReserve).GetCardList();
                        // One branch per non-empty reserve guild, using the first card of each.
                        foreach(CardList cardTypes in reserve) {
                            List<Card> cards = cardTypes.GetCards();
                            if(cards.Count > 0) {
                                commands = new CommandList(commandList);
                                commands.Add(new DrawCardFromReserve(playerId, cards.First().CardID));
                                foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                    yield return nextCommands;
                                }
                            }
                        }
                        break;
                    // Yields the value returned by Add and stops recursing, so EndTurn ends each
                    // sequence.
                    case e_RoundState.EndTurn:
                        commands = new CommandList(commandList);
                        yield return commands.Add(new EndTurn());
                        break;
                    case e_RoundState.ChooseBlaireau:
                        // When there are no Blaireaux, EnumBlaireauTrans yields one empty list, so
                        // a single TransformBlaireau with no assignments is produced.
                        List<Card> myBlaireaux = _myGameEngine.ComputeEvents<CardGroup>(commandList, playerId, e_Evaluation.GetCardsInVillage).GetCardList()[(int) e_CardType.Blaireau].GetCards();
                        foreach(var candidateTransList in EnumBlaireauTrans(myBlaireaux, new List<Tuple<int, e_CardType>>())) {
                            commands = new CommandList(commandList);
                            commands.Add(new TransformBlaireau(playerId, candidateTransList));
                            foreach(CommandList nextCommands in EnumChildren(playerId, commands, stopAt)) {
                                yield return nextCommands;
                            }
                        }
                        break;
                    // An unhandled state logs a warning and yields nothing, so this branch adds no
                    // children to the search.
                    default:
                        Debug.LogWarning("DumbRobot: unknown RoundState: " + roundState);
                        break;
                }
            }
        }
        /// <summary>
        /// For each player, sums CardMultiplyScore plus CardBonusScore per guild. With two players
        /// the value is own total minus the opponent's, for example 10 against 8 gives 2. Otherwise
        /// each total is squared, with own weighted +10 and others −1. Example: totals 10, 8 and 6
        /// for player 0 give 1000 − 64 − 36 = 900.
        /// </summary>
        private static int GetEstimatedValue(int playerId, CommandList commandList) {
            PlayerScore[] scores = _myGameEngine.ComputeEvents<PlayerScore[]>(commandList, 0, e_Evaluation.GetFormattedScore);
            int v = 0;
            int[] myScore = null;
            for(int i = 0; i < scores.Length; i++) {
                // Kept per guild, because the extension bonus below indexes the player's row by
                // (int) guild.
                int[] scoreList = new int[scores[i].CardMultiplyScore.Length];
                if(i == playerId) {
                    myScore = scoreList;
                }
                int tmpScore = 0;
                for(int j = 0; j < scores[i].CardMultiplyScore.Length; j++) {
                    scoreList[j] = scores[i].CardMultiplyScore[j] + scores[i].CardBonusScore[j];
                    tmpScore += scoreList[j];
                }
                if(_nbPlayers == 2) {
                    v += tmpScore * (i == playerId ? 1 : -1);
                } else {
                    v += tmpScore * tmpScore * (i == playerId ? 10 : -1);
                }
            }
            // While the extension is on, the round is not the last and the player's score is not
            // locked, the score of one protected guild adds about 10%. Example: 23 becomes
            // Math.Round(2.3f) = 2.
            if(_extension) {
                bool isLastRound = _myGameEngine.ComputeEvents<bool>(commandList, 0, e_Evaluation.IsLastRound);
                bool isScoreLocked = _myGameEngine.ComputeEvents<bool>(commandList, playerId, e_Evaluation.IsPlayerScoreLocked);
                if(!isLastRound && !isScoreLocked) {
                    List<e_CardType> protectedGuilds = _myGameEngine.ComputeEvents<List<e_CardType>>(commandList, playerId, e_Evaluation.ProtectedCards);
                    foreach(e_CardType protectedGuild in protectedGuilds) {
                        v += (int) Math.Round(myScore[(int)protectedGuild] * .1f);
                        // The break means only the first guild in the protected list contributes.
                        break;
                    }
                }
            }
            return v;
        }
		/// <summary>
		/// Each ply is a whole command sequence from EnumChildren for the player to move. The node
		/// maximizes when that player is ownId and minimizes otherwise. best stores the evaluation
		/// returned by the child, so the Commands at the root are the leaf sequence found at the
		/// search horizon, not only the first move.
		/// </summary>
		private static CommandListEvaluation alphabeta(int ownId, CommandList commandList, int alpha, int beta, int depth, bool root = false) {
            // Both queries use id 0 because they read global state, not a player's view.
            bool isEnd = _myGameEngine.ComputeEvents<bool>(commandList, 0, e_Evaluation.IsEnd);
            int currentPlayer = _myGameEngine.ComputeEvents<int>(commandList, 0, e_Evaluation.CurrentPlayerID);
            if(depth == 0 || isEnd) {
                return new CommandListEvaluation(commandList, GetEstimatedValue(ownId, commandList));
            }
            bool maximizing = (currentPlayer == ownId);
            // Starts at the extreme value with null commands, which is returned as is if no child
            // is produced.
            CommandListEvaluation best = new CommandListEvaluation(null, maximizing ? Int32.MinValue : Int32.MaxValue);
            IEnumerable<CommandList> children;
            if (depth > 1) {
                // At the root, for depth 3 or more, children are sorted by static score so good
                // lines come first and tighten alpha early. OrderByDescending enumerates and
                // scores every child before the first recursion.
                if (root && depth >= 3 && maximizing) {
                    children = EnumChildren(currentPlayer, commandList).OrderByDescending(child => GetEstimatedValue(ownId, child));
                } else {
                    children = EnumChildren(currentPlayer, commandList);
                }
            }
            else {
                // On the last ply, sequences stop at FillUpHand, so no deck or reserve draw
                // branches are expanded there.
                children = EnumChildren(currentPlayer, commandList, e_RoundState.FillUpHand);
            }
            foreach(CommandList child in children) {
                CommandListEvaluation current = alphabeta(ownId, child, alpha, beta, depth - 1);
                // Returning null unwinds the search. Each parent checks the same flag right after
                // its call, so current.Value is never read from a null result.
                if(_shouldStop) {
                    return null;
                }
                if(maximizing) {
                    if(current.Value > best.Value) {
                        best = current;
                    }
                    alpha = Math.Max(alpha, current.Value);
                } else {
                    if(current.Value < best.Value) {
                        best = current;
                    }
                    beta = Math.Min(beta, current.Value);
                }
                // Once beta ≤ alpha, the other player has a better option elsewhere, so the
                // remaining siblings cannot change the result.
                if(beta <= alpha) {
                    break;
                }
            }
            return best;
		}
		/// <summary>
		/// Worker loop: polls every 100 ms, takes a pending WorkUnit under the lock and runs
		/// iterative deepening from depth 1 to MaxDepth. The last non-null result is kept, so a
		/// stop during a deeper pass falls back to the previous depth's answer. The result is
		/// published even when it is null, which happens if the stop arrives during depth 1.
		/// </summary>
		private static void aiRoutine() {
            // Set on the worker thread before any search runs.
            AHashableCommand.SHA = new SHA1CryptoServiceProvider();
            while(!_shouldDie) {
                bool inputReady = false;
                WorkUnit workUnit = null;
                // The work is taken and the slot cleared in one locked step, so a job is never run
                // twice.
                lock(_lock) {
                    inputReady = _inputReady;
                    if(inputReady) {
                        workUnit = _inputWork;
                        _inputReady = false;
                        _inputWork = null;
                    }
                }
                if(inputReady) {
                    _shouldStop = false;
                    CommandList finalCommandList = null;
                    // Each pass restarts from full alpha and beta bounds; only the final commands
                    // are carried over between depths.
                    for(int i = 1; i <= workUnit.MaxDepth; i++) {
                        CommandListEvaluation current = alphabeta(workUnit.ForPayerId, workUnit.CommandList, Int32.MinValue, Int32.MaxValue, i, true);
                        if(current != null) {
                            finalCommandList = current.Commands;
                        }
                        if (_shouldStop) {
                            break;
                        }
                    }
                    // Publishing under the lock pairs the result with its ready flag for PlayFor's
                    // reader.
                    lock(_lock) {
                        _outputList = finalCommandList;
                        _outputReady = true;
                    }
                }
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Every field is set before Start, so the new thread sees initialized state; Thread.Start
        /// orders these writes before the thread runs.
        /// </summary>
        private static void _init(int nbPlayers, bool isExtensionEnabled) {
            _inited = true;
            _myGameEngine = new GameEngine(64, true);
            _aiThread = new Thread(aiRoutine);
            _nbPlayers = nbPlayers;
            _extension = isExtensionEnabled;
            _shouldStop = false;
            _shouldDie = false;
            _lock = new Object();
            _inputReady = false;
            _inputWork = null;
            _outputReady = false;
            _outputList = null;
            _aiThread.Start();
            Debug.Log("SmartRobot: AI worker thread was lazily initialized...");
        }
		/// <summary>
		/// Iterator body, so nothing runs until the first MoveNext: then the worker is started if
		/// needed and the job is posted. Each later MoveNext polls once and yields null while
		/// waiting. The last element is the search result, which may itself be null after an abort.
		/// </summary>
		public static IEnumerable<CommandList> PlayFor(int playerId, CommandList commandList, int maxDepth) {
            if(!_inited) {
                // Counts come from the shared GameEngine.Get, because the private engine does not
                // exist yet.
                int nbPlayers = GameEngine.Get.ComputeEvents<int>(commandList, 0, e_Evaluation.PlayerCount);
                bool extension = GameEngine.Get.ComputeEvents<bool>(commandList, 0, e_Evaluation.IsEntensionEnabled);
                _init(nbPlayers, extension);
            }
            // With more than two players the requested depth is ignored and only one ply is
            // searched.
            maxDepth = _nbPlayers > 2 ? 1 : maxDepth;
            lock(_lock) {
                // Overwrites any job still pending in the slot; a new CommandList is built from
                // the caller's list for the worker.
                _inputWork = new WorkUnit(playerId, new CommandList(commandList), maxDepth);
                _inputReady = true;
            }
            bool threadIsDone = false;
            CommandList myOutputList = null;
			while(!threadIsDone) {
                lock(_lock) {
                    if(_outputReady) {
                        myOutputList = _outputList;
                        threadIsDone = true;
                        _outputReady = false;
                        _outputList = null;
                    }
                }
                // Yields on every poll, including the one that finds the result, after which the
                // loop ends.
                yield return myOutputList;
            }
		}
        /// <summary>
        /// Sets _shouldStop so the running alphabeta unwinds and the worker keeps its last
        /// completed depth. It does nothing while an earlier stop is still pending, because the
        /// worker resets that flag only at its next job. With kill it also ends the worker loop and
        /// joins, which blocks for up to one sleep interval. Clearing _inited then makes the next
        /// PlayFor build a new engine and thread.
        /// </summary>
        public static void Abort(bool kill = false) {
            if(_aiThread != null && _aiThread.IsAlive) {
                if(!_shouldStop) {
                    _shouldStop = true;
                    Debug.LogWarning("SmartRobot: AI worker thread abort requested...");
                    if(kill) {
                        if(!_shouldDie) {
                            Debug.LogWarning("SmartRobot: AI worker thread destruction requested...");
                            _shouldDie = true;
                            _aiThread.Join();
                            _inited = false;
                        }
                    }
                }
            } else {
                Debug.LogWarning("SmartRobot: AI worker thread abort requested... but it's already dead!");
            }
        }
    }
}
