/*
 * Wraps a list of cards, all of one type when it sits inside a CardGroup, with helpers to filter
 * by visibility, flip, find and remove cards by CardID. GetCards hands out the live list, so
 * changes made through it show up here. Fork makes a list of forked cards, and GetContentHash
 * hashes each card's digest in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardList : IForkable<CardList>, IHashable
{

    private readonly List<Card> Cards;

    public CardList()
    {
        // Starts with room for 11 cards; the list still grows past that if needed.
        this.Cards = new List<Card>(11);
    }

    public CardList(List<Card>other)
    {
        this.Cards = new List<Card>(other.Count);
        foreach (Card card in other)
            this.Cards.Add(card.Fork());
    }

    /// <summary>
    /// Returns the internal list itself, not a copy; CardGroup adds and removes cards through it.
    /// </summary>
    public List<Card> GetCards()
    {
        return this.Cards;
    }

    public List<Card> GetVisibleCards()
    {
        List<Card> listToReturn = new List<Card>(Cards.Count);

        foreach (Card card in Cards)
        {
            if (card.IsVisible)
                listToReturn.Add(card);
        }

        return listToReturn;
    }

    public int GetNbVisibleCards()
    {
        int result = 0;
        foreach (Card card in Cards)
        {
            if (card.IsVisible)
                result++;
        }

        return result;
    }

    public List<Card> GetHiddenCards()
    {
        List<Card> listToReturn = new List<Card>(Cards.Count);

        foreach (Card card in Cards)
        {
            if (!card.IsVisible)
                listToReturn.Add(card);
        }

        return listToReturn;
    }

    public int GetNbHiddenCards()
    {
        int result = 0;
        foreach (Card card in Cards)
        {
            if (!card.IsVisible)
                result++;
        }

        return result;
    }

    /// <summary>
    /// Toggles visibility of the first match only, whereas FlipTo sets it to a given value; both
    /// return false when no card has the ID.
    /// </summary>
    public bool Flip(int _cardID)
    {
        foreach (Card card in Cards)
        {
            if (card.CardID == _cardID)
            {
                card.IsVisible = !card.IsVisible;
                return true;
            }
        }

        return false;
    }

    public bool FlipTo(int _cardID, bool _isVisible)
    {
        foreach (Card card in Cards)
        {
            if (card.CardID == _cardID)
            {
                card.IsVisible = _isVisible;
                return true;
            }
        }

        return false;
    }

    public Card FindByID(int _cardID)
    {
        foreach (Card card in Cards)
        {
            if (card.CardID == _cardID)
            {
                return card;
            }
        }

        return null;
    }

    public bool RemoveCardByID(int _cardID)
    {
        foreach (Card card in Cards)
        {
            if (card.CardID == _cardID)
            {
                // The return right after Remove is what keeps the enumerator from running on a
                // changed list, which would throw.
                Cards.Remove(card);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports the first card's type as the type of the whole list; an empty list logs and gives
    /// NoType.
    /// </summary>
    public e_CardType GetCardType()
    {
        if (this.Cards.Count > 0)
        {
            return this.Cards[0].CardType;
        }
        else
        {
            Debug.Log("Can't get CardType ! No cards !!");
            return e_CardType.NoType;
        }
    }

    #region IForkable implementation
    public CardList Fork()
    {
        return new CardList(this.Cards);
    }
    #endregion

    #region IHashable implementation
    public byte[] GetContentHash()
    {
        using System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
        List<byte> allTheBytes = new List<byte>();

        foreach (Card card in Cards)
        {
            allTheBytes.AddRange(card.GetContentHash());
        }
        // An empty list hashes the single byte 0, while three cards give 60 digest bytes followed
        // by 60.
        allTheBytes.Add(System.Convert.ToByte(allTheBytes.Count % 255));
        return sha1.ComputeHash(allTheBytes.ToArray());
    }
    #endregion
}
