/*
 * Holds the draw pile as a list whose index 0 is the top. One constructor builds a seeded,
 * shuffled game deck sized by player count and extension, another builds a fixed tutorial order,
 * and a third copies an existing list by forking every card. DrawCard takes from the top,
 * AddCardBelow returns cards to the bottom, and Fork and GetContentHash let the pile be copied and
 * compared.
 */
using System;
using System.Collections.Generic;


public class Deck : IForkable<Deck>, IHashable
{
    private const int MAX_NB_CARDS = 66;
    // + carte blaireau si extension
    public List<Card> cardList;

    public Deck(List<Card> other)
    {
        this.cardList = new List<Card>(other.Count);
        foreach (Card card in other)
            this.cardList.Add(card.Fork());
    }

    /// <summary>
    /// Cards per type are 11 with more than two players and 9 otherwise, minus one with the
    /// extension; three players with the extension give 10 for each of six types plus 6 Blaireau,
    /// 66 cards.
    /// </summary>
    public Deck(bool _extensionEnable, int _nbPlayers, Random rng)
    {
        cardList = new List<Card>(MAX_NB_CARDS);

        int nbOfBoardCard = _nbPlayers > 2 ? 11 : 9;
        if (_extensionEnable)
            --nbOfBoardCard;
        // IDs run from 0 upward in creation order, so each card in the deck gets a different byte
        // ID.
        byte id = 0;

        
        for (int i = 0; i < 6; i++)//BOUC..OURS 6 types / 9 ou 11 - (0ou1) extension cartes
        {
            for (int j = 0; j < nbOfBoardCard; j++)
            {
                // The cast uses the first six values of e_CardType, so their order in the enum
                // decides which types fill the deck.
                cardList.Add(new Card(-1, id, (e_CardType)i, e_BoardPlace.Deck));
                id++;
            }
        }

        if (_extensionEnable)
        {
            for (int i = 0; i < 6; i++)
            {
                cardList.Add(new Card(-1, id, e_CardType.Blaireau, e_BoardPlace.Deck));
                id++;
            }
        }

        // The same rng seed gives the same card order, since the shuffle draws only from rng.
        ShuffleList(rng);
    }

    public Deck(bool tuto)
    {
        if (tuto)
        {
            cardList = new List<Card>(72);
            byte id = 0;

            //6 titre des cartes * 11 cartes par titres = 66

            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 11; j++)
                {
                    cardList.Add(new Card(-1, id, (e_CardType)i, e_BoardPlace.Deck));
                    id++;
                }
            }

            //66 - 19 = 47

            for (int i = 0; i < 19; i++)
            {
                // Removes the cards with IDs 1 to 19, which the inserts below reuse.
                cardList.Remove(cardList.Find(x => x.CardID == i + 1));
            }


            // A fixed seed of 0 makes the 47 remaining cards come out in the same order on every
            // run.
            ShuffleList(new Random(0));

            //device premiere carte tours 1
            cardList.Insert(0, new Card(-1, 1, e_CardType.Lynx, e_BoardPlace.Deck));

            //device premier tours 2eJ
            cardList.Insert(0, new Card(-1, 2, e_CardType.Lynx, e_BoardPlace.Deck));

            //definition cartes premier tours
            cardList.Insert(0, new Card(-1, 3, e_CardType.Bouc, e_BoardPlace.Deck));
            cardList.Insert(0, new Card(-1, 4, e_CardType.Sanglier, e_BoardPlace.Deck));

            cardList.Insert(0, new Card(-1, 5, e_CardType.Ours, e_BoardPlace.Deck));
            cardList.Insert(0, new Card(-1, 6, e_CardType.Bouc, e_BoardPlace.Deck));

            cardList.Insert(0, new Card(-1, 7, e_CardType.Lynx, e_BoardPlace.Deck));
            cardList.Insert(0, new Card(-1, 8, e_CardType.Lynx, e_BoardPlace.Deck));

            cardList.Insert(0, new Card(-1, 9, e_CardType.Ours, e_BoardPlace.Deck));
            cardList.Insert(0, new Card(-1, 10, e_CardType.Lynx, e_BoardPlace.Deck));

            cardList.Insert(0, new Card(-1, 11, e_CardType.Bouc, e_BoardPlace.Deck));
            cardList.Insert(0, new Card(-1, 12, e_CardType.Ours, e_BoardPlace.Deck));

            cardList.Insert(0, new Card(-1, 13, e_CardType.Sanglier, e_BoardPlace.Deck));
            cardList.Insert(0, new Card(-1, 14, e_CardType.Loup, e_BoardPlace.Deck));

            cardList.Insert(0, new Card(-1, 15, e_CardType.Sanglier, e_BoardPlace.Deck));
            cardList.Insert(0, new Card(-1, 16, e_CardType.Lynx, e_BoardPlace.Deck));

            cardList.Insert(0, new Card(-1, 17, e_CardType.Ours, e_BoardPlace.Deck));
            cardList.Insert(0, new Card(-1, 18, e_CardType.Loup, e_BoardPlace.Deck));

            // Each Insert at index 0 pushes the earlier ones down, so ID 19 ends on top and is
            // drawn first, and ID 1 sits nineteenth, just above the shuffled rest.
            cardList.Insert(0, new Card(-1, 19, e_CardType.Loup, e_BoardPlace.Deck));
        }
    }

    /// <summary>
    /// Fisher–Yates shuffle: each card may also stay in its own slot, so every order is as likely.
    /// </summary>
    private void ShuffleList(Random rng)
    {
        int n = cardList.Count;

        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            Card value = cardList[k];
            cardList[k] = cardList[n];
            cardList[n] = value;
        }

    }


    /// <summary>
    /// Takes from index 0, which is the top of the deck. On an empty deck this returns null.
    /// </summary>
    public Card DrawCard()
    {
        if (cardList.Count == 0)
            return null;
        Card tmp = cardList[0];
        cardList.RemoveAt(0);
        return tmp;
    }

    /// <summary>
    /// Reads the top card without removing it; unlike DrawCard it does not test for an empty deck,
    /// where indexing 0 throws ArgumentOutOfRangeException.
    /// </summary>
    public Card GetNextCard()
    {
        return this.cardList[0];
    }

    /// <summary>
    /// Resets the card to place Deck and owner -1 before putting it at the bottom; the result is
    /// false whatever happens.
    /// </summary>
    public bool AddCardBelow(Card _card)
    {
        _card.BoardPlace = e_BoardPlace.Deck;
        _card.PlayerID = -1;
        cardList.Add(_card);
        return false;
    }

    public int GetAmountCards()
    {
        return cardList.Count;
    }

    #region IForkable implementation
    public Deck Fork()
    {
        return new Deck(this.cardList);
    }
    #endregion

    #region IHashable implementation
    public byte[] GetContentHash()
    {
        using System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
        List<byte> allTheBytes = new List<byte>();

        foreach (Card card in cardList)
        {
            allTheBytes.AddRange(card.GetContentHash());
        }
        allTheBytes.Add(System.Convert.ToByte(allTheBytes.Count % 255));
        return sha1.ComputeHash(allTheBytes.ToArray());
    }
    #endregion
}
