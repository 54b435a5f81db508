/*
 * Command that moves a chosen card from the reserve to a player's hand and then refills the
 * reserve. Check validates the turn, round, hand size and that the card is in the reserve. Execute
 * applies the draw and ends the fill-up phase once the hand holds four cards.
 */
using UnityEngine;

    public class DrawCardFromReserve : AHashableCommand {

        public int playerID;
        public int cardID;

        public DrawCardFromReserve(int _playerID, int _cardID)
        {
            this.playerID = _playerID;
            this.cardID = _cardID;
        }

        public override void Execute(GameState gameState)
        {
		    gameState.DrawCardFromReserve((short)playerID, (byte)cardID);
            gameState.AddCardToReserve();
		    // Reaching four cards in hand during FillUpHand advances the round state. Drawing in
		    // any other state leaves the round state unchanged.
		    if (gameState.GetCurrentRoundState() == e_RoundState.FillUpHand
                    && gameState.Players[playerID].HandCards.GetTotalAmountCards() >= 4) {
                gameState.GoToNextRoundState();
		    }
        }

        public override string Check(GameEngine gameEngine, CommandList commandList)
        {
            int currentPlayerId = gameEngine.ComputeEvents<int>(commandList, playerID, e_Evaluation.CurrentPlayerID);

            if (currentPlayerId != playerID)
            {
                return "BadPlayerIDException : " + playerID;
            }
            int handSize = gameEngine.ComputeEvents<int>(commandList, playerID, e_Evaluation.AmountCardsInHand);
            int round = gameEngine.ComputeEvents<int>(commandList, playerID, e_Evaluation.CurrentRound);
            e_RoundState roundState = gameEngine.ComputeEvents<e_RoundState>(commandList, playerID, e_Evaluation.CurrentRoundState);
            // Round 0 accepts draws while the hand holds fewer than five cards, and returns before
            // the reserve lookup. Later rounds need the FillUpHand state and fewer than four
            // cards; for example, a hand of 4 gives "DrawCardException : 4".
            if (round == 0)
            {
                if (handSize >= 5)
                {
                    return "DrawCardException : " + handSize;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {

                if (roundState != e_RoundState.FillUpHand)
                {
                    return "BadRoundStateException : " + roundState;
                }
                if (handSize >= 4)
                {
                    return "DrawCardException : " + handSize;
                }
            }

		    CardGroup reserveCards = gameEngine.ComputeEvents<CardGroup>(commandList, playerID, e_Evaluation.GetCardsInReserve);
		    // After the round and hand-size checks, the chosen card must be in the reserve.
		    foreach (CardList cardList in reserveCards.GetCardList()) {
                if(cardList.GetCards().Count > 0)
                {
                    foreach (Card reserveCard in cardList.GetCards())
                    {
                        if(reserveCard.CardID == cardID)
                        {
                            return string.Empty;
                        }
                    }
                }
			}

            // Reached only when no reserve list holds a card with this ID.
            return "MissingCardException : " + cardID;
        }


        public override string ToString()
        {
            return "DrawCardFromReserve(" + this.playerID + "," + this.cardID + ");";
        }
    }
