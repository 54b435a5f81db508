/*
 * Base for card effects that a player builds by picking cards. Each candidate card is offered to
 * GetNeeded, which filters it and may record its ID in selectedCardIDs. IsFull and CheckRules then
 * judge the selection, and Execute applies it to a GameState. GetCardById turns stored IDs back
 * into Card objects, either from a given GameState or from the engine's evaluation of the current
 * command list. ResetBlaireauEffect clears Blaireau protections that a card move has made stale.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AEffect : AHashableCommand
{
    public abstract bool CheckRules();
    public abstract bool IsFull();
    /// <summary>
    /// Each subclass constructor creates or receives this list. GetNeeded adds and removes IDs
    /// here, and subclasses read the IDs by position, at index 0 or 1.
    /// </summary>
    public List<int> selectedCardIDs;
    public int PlayerID;
	protected bool CanValidate;


    public abstract override string Check(GameEngine gameEngine, CommandList commandList);
    public abstract string GetInfo();
    public abstract e_Effect GetEffectType();
	
    protected AEffect(int _playerID)
    {
        this.PlayerID = _playerID;
        this.CanValidate = false;
    }

    /// <summary>
    /// Base filter: a card of the effect's own player is always accepted. A card of another player
    /// is refused only when that owner has the extension enabled and the card's type is in the
    /// owner's protected list. Council cards have a PlayerID below 0 and skip the protection
    /// lookup.
    /// </summary>
    public virtual bool GetNeeded(Card card)
    {
        if (this.PlayerID == card.PlayerID)
        {
            return true;
        }
        bool extensionEnabled = GameEngine.Get.ComputeEvents<bool>(GameManager.Get.commandList, card.PlayerID, e_Evaluation.IsEntensionEnabled);
        if (extensionEnabled && card.PlayerID >= 0)
        {
            List<e_CardType> cardProtected = GameEngine.Get.ComputeEvents<List<e_CardType>>(GameManager.Get.commandList, card.PlayerID, e_Evaluation.ProtectedCards);
            if (cardProtected.Count != 0)
            {
                foreach (e_CardType cardType in cardProtected)
                {
                    if (card.CardType == cardType)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Records this effect on the last card played to a village, which is why subclasses call
    /// base.Execute before applying their own changes.
    /// </summary>
    public override void Execute(GameState gameState) {
        gameState.lastCardPlayedVillage.Effect = this;
	}

    /// <summary>
    /// Searches the council first, then each player index in turn, checking their village and then
    /// their hand. Returns the first match, or null if no group holds the ID. With no GameState,
    /// the same groups are computed from GameManager's command list.
    /// </summary>
    public static Card GetCardById(int _cardID, GameState _gameState = null)
    {
        CardGroup cardsInCouncil = _gameState != null ? _gameState.Council : GameEngine.Get.ComputeEvents<CardGroup>(GameManager.Get.commandList, 0, e_Evaluation.GetCardsInCouncil);
        foreach (CardList cardList in cardsInCouncil.GetCardList())
        {
            if (cardList.FindByID(_cardID) != null)
            {
                return cardList.FindByID(_cardID);
            }
        }
        int playerCount = _gameState != null ? _gameState.Players.Count : GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0, e_Evaluation.PlayerCount);
        for (int i = 0; i < playerCount; i++)
        {
            CardGroup cardsInVillage = _gameState != null ? _gameState.Players[i].VillageCards : GameEngine.Get.ComputeEvents<CardGroup>(GameManager.Get.commandList, i, e_Evaluation.GetCardsInVillage);
            foreach (CardList cardList in cardsInVillage.GetCardList())
            {
                if (cardList.FindByID(_cardID) != null)
                {
                    return cardList.FindByID(_cardID);
                }
            }
            CardGroup cardsInHand = _gameState != null ? _gameState.Players[i].HandCards : GameEngine.Get.ComputeEvents<CardGroup>(GameManager.Get.commandList, i, e_Evaluation.GetCardsInHand);
            foreach (CardList cardList in cardsInHand.GetCardList())
            {
                if (cardList.FindByID(_cardID) != null)
                {
                    return cardList.FindByID(_cardID);
                }
            }

        }
        return null;
    }

    public void RemoveSelectedCard(int CardID)
    {
        this.selectedCardIDs.Remove(CardID);
    }

    /// <summary>
    /// First drops the effect from any selected Blaireau card. Then, for every village, clears a
    /// Blaireau protection whose protected type has no card left in that village. For example, if
    /// the last protected card was just swapped out, that Blaireau loses its effect.
    /// </summary>
    public void ResetBlaireauEffect(List<Card> selectedCards, GameState gameState)
    {
        foreach(Card card in selectedCards)
        {
            if (card.CardType == e_CardType.Blaireau)
            {
                card.Effect = null;
            }
        }

        foreach(Player player in gameState.Players)
        {
            CardList cardListBlaireau = player.VillageCards.GetCardList()[(int)e_CardType.Blaireau];
            foreach(Card card in cardListBlaireau.GetCards())
            {
                if(card.Effect != null)
                {
                    BlaireauEffect blaireauEffect = (card.Effect as BlaireauEffect);
                    if(blaireauEffect.ProtectedType != e_CardType.NoType && player.VillageCards.GetCardList()[(int)blaireauEffect.ProtectedType].GetCards().Count == 0)
                    {
                        card.Effect = null;
                    }
                }
            }
        }
    }

    
}
