/*
 * Represents one card: its type, owner, place on the board, visibility and an optional effect.
 * Fork builds a new Card with the same field values, and GetContentHash turns those values into a
 * SHA-1 digest that card containers fold into their own hashes.
 */
using System.Collections.Generic;
using UnityEngine;

public class Card : IForkable<Card>, IHashable
{
    public byte CardID;
    public e_CardType CardType;
    public short PlayerID;
    public e_BoardPlace BoardPlace;
    public bool IsVisible;
    public AEffect Effect;

    public Card(short _playerID, byte _cardID, e_CardType _cardType, bool _isVisible, e_BoardPlace _boardPlace, AEffect _effect = null)
    {
        this.PlayerID = _playerID;
        this.CardID = _cardID;
        this.CardType = _cardType;
        this.IsVisible = _isVisible;
        this.BoardPlace = _boardPlace;
        this.Effect = _effect;
    }

    /// <summary>
    /// Unlike the full constructor, this one always makes the card visible and leaves Effect null.
    /// </summary>
    public Card(short _playerID, byte _cardID, e_CardType _cardType, e_BoardPlace _boardPlace)
    {
        this.PlayerID = _playerID;
        this.CardID = _cardID;
        this.CardType = _cardType;
        this.IsVisible = true;
        this.BoardPlace = _boardPlace;
    }

    public void FlipCard(bool _isVisible)
    {
        this.IsVisible = _isVisible;
    }

    /// <summary>
    /// Builds a fresh effect for the card's type, bound to the given player; types with no case
    /// here, for example Loup, get null.
    /// </summary>
    public AEffect MakeNewEffect(int _PlayerID)
    {
        switch (this.CardType)
        {
            case e_CardType.Bouc:
                return new BoucEffect(_PlayerID);

            case e_CardType.Lynx:
                return new LynxEffect(_PlayerID);

            case e_CardType.Ours:
                return new OursEffect(_PlayerID);

            case e_CardType.Renard:
                return new RenardEffect(_PlayerID);

            case e_CardType.Sanglier:
                return new SanglierEffect(_PlayerID);

            case e_CardType.Blaireau:
                return new BlaireauEffect(_PlayerID);

            default:
                return null;
        }
    }

    public override string ToString()
    {
        return "Card : " + CardID + " " + CardType + " " + IsVisible; 
    }

    public Card Fork()
    {
        return new Card(PlayerID, CardID, CardType, IsVisible, BoardPlace, Effect);
    }

    public byte[] GetContentHash()
    {
        using System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
        List<byte> allTheBytes = new List<byte>();
        allTheBytes.Add(CardID);
        allTheBytes.Add(System.Convert.ToByte(CardType));
        // PlayerID goes in as decimal text, so -1 adds two bytes ("-" and "1") while 0 adds one.
        allTheBytes.AddRange(System.Text.Encoding.Default.GetBytes(PlayerID.ToString()));
        allTheBytes.Add(System.Convert.ToByte(IsVisible));
        allTheBytes.Add(System.Convert.ToByte(BoardPlace));
        if (Effect != null)
        {
            allTheBytes.AddRange(Effect.GetContentHash());
        }
        // A final byte records how many bytes came before, modulo 255: a card of player -1 with no
        // effect has 1+1+2+1+1 = 6 bytes, so 6 is appended.
        allTheBytes.Add(System.Convert.ToByte(allTheBytes.Count % 255));
        return sha1.ComputeHash(allTheBytes.ToArray());
    }
}
