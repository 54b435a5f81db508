/*
 * Holds cards sorted into one CardList per card type, where the list index is the numeric value of
 * e_CardType. AddCard stores a new Card built from the one passed in, RemoveCard and FlipCard
 * search every list by CardID, and GetAllCards walks the lists in index order. Fork copies each
 * list through CardList.Fork, and GetContentHash hashes the lists' digests in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardGroup : IForkable<CardGroup>, IHashable
{

    private const int CARD_TYPE_CLASSIC_MAX = 6;
    private const int CARD_TYPE_EXTENSION_MAX = 1;

    private const int CARD_AMOUNT_MAX = 17;

    public CardList[] CardListTab;

    public CardGroup()
    {
        // Six classic plus one extension slot gives seven lists, so AddCard rejects a card whose
        // type value is 7 or more.
        this.CardListTab = new CardList[(CARD_TYPE_CLASSIC_MAX + CARD_TYPE_EXTENSION_MAX)];

        for (int i = 0; i < CardListTab.Length; i++)
            this.CardListTab[i] = new CardList();
    }

    /// <summary>
    /// Each list is forked, so the new group shares no CardList or Card objects with the source.
    /// </summary>
    public CardGroup(CardList[] other)
    {
        this.CardListTab = new CardList[other.Length];
        for (int i = 0; i < other.Length; i++)
            this.CardListTab[i] = other[i].Fork();
    }

    /// <summary>
    /// Returns the stored copy, not _card itself, so later changes must go through the returned
    /// reference; null means the type index was out of range or that type already held 17 cards.
    /// </summary>
    public virtual Card AddCard(short _playerID, Card _card, bool _isVisible = true)
    {
        int index = (int)_card.CardType;

        if (index < 0 || index >= CardListTab.Length)
        {
            Debug.LogError("e_CardType not found. Is extension enable ? \nCan't add card");
            return null;
        }

        if (CardListTab[index].GetCards().Count < CARD_AMOUNT_MAX)
        {
            List<Card> listCards = this.CardListTab[index].GetCards();
            // Owner and visibility come from the arguments, while ID, type, board place and effect
            // come from _card.
            Card result = new Card(_playerID, _card.CardID, _card.CardType, _isVisible, _card.BoardPlace, _card.Effect);
            listCards.Add(result);

            return result;
        }
        else
        {
            Debug.LogError("CardSlotType[" + index + "].GetCards() is Full \nCan't add card");
        }

        return null;
    }

    /// <summary>
    /// Removes the first card with this ID, scanning lists in type order. Returning straight after
    /// Remove keeps the foreach from moving on over a list that has just changed.
    /// </summary>
    public virtual Card RemoveCard(int _cardID)
    {
        foreach (CardList cardList in CardListTab)
        {
            if (cardList.GetCards().Count > 0)
            {
                foreach (Card card in cardList.GetCards())
                {
                    if (card.CardID == _cardID)
                    {
                        cardList.GetCards().Remove(card);
                        return card;
                    }
                }
            }
        }

        Debug.LogError("cardID not found : " + _cardID);
        return null;
    }

    public bool FlipCard(int _cardID, bool _isVisible)
    {
        foreach (CardList cardList in CardListTab)
        {
            if (cardList.GetCards().Count > 0)
            {
                foreach (Card card in cardList.GetCards())
                {
                    if (card.CardID == _cardID)
                    {
                        card.IsVisible = _isVisible;
                        return true;
                    }
                }
            }
        }

        Debug.LogError("Can't flip card. Card not found : " + _cardID);
        return false;
    }

    public int GetTotalAmountCards()
    {
        int total = 0;

        foreach (CardList cardList in CardListTab)
            total += cardList.GetCards().Count;

        return total;
    }

    public CardList[] GetCardList()
    {
        return CardListTab;
    }

    /// <summary>
    /// Lazy: the lists are read while the caller enumerates, so a caller that removes cards during
    /// the loop should copy the sequence first.
    /// </summary>
    public IEnumerable<Card> GetAllCards()
    {
        foreach (var cardList in this.CardListTab)
        {
            foreach (var card in cardList.GetCards())
            {
                yield return card;
            }
        }
    }

    /// <summary>
    /// Matches on CardID only, so a different Card object with the same ID counts as contained.
    /// </summary>
    public bool Contains(Card _card)
    {
        return GetAllCards().Any(x => x.CardID == _card.CardID);
    }

    public bool Contains(e_CardType _cardType)
    {
        return GetAllCards().Any(x => x.CardType == _cardType);
    }

    #region IForkable implementation
    public CardGroup Fork()
    {
        return new CardGroup(this.CardListTab);
    }
    #endregion

    #region IHashable implementation
    public byte[] GetContentHash()
    {
        using System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
        List<byte> allTheBytes = new List<byte>();

        foreach (CardList cardList in CardListTab)
        {
            allTheBytes.AddRange(cardList.GetContentHash());
        }
        // With seven 20-byte list digests the input is 140 bytes, so 140 is appended.
        allTheBytes.Add(System.Convert.ToByte(allTheBytes.Count % 255));
        return sha1.ComputeHash(allTheBytes.ToArray());
    }
    #endregion
}
