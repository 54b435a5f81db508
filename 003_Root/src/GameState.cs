/*
 * Holds the whole state of one game and drives its turn order. Init builds the players, round
 * limit, deck, reserve and council, and outside the tutorial it reads seed for the shuffle, so
 * seed must be set first. GoToNextRoundState then advances a state machine through each player's
 * turn, while the draw and play methods move cards between deck, reserve, council and each
 * player's hand and village and record what was last drawn or played. Fork copies the state and
 * GetContentHash digests it, so copies can be explored and compared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Steps of a turn in the order GoToNextRoundState moves through them; Initialisation and EndGame
/// are left only through SetCurrentRoundState.
/// </summary>
public enum e_RoundState
{
    Initialisation,

    StartRound,
    StartTurn,

    PlayFirstCardToVillage,

    PlayCardToCouncil,

    PlayCardToVillage,

    PlayLastCardToVillage,

    ActivateCardEffect,

    FillUpHand,

    ChooseBlaireau,

    EndTurn,

    EndRound,

    EndGame,
}

public class GameState : IForkable<GameState>, IHashable
{
    public int seed;
    public bool extensionEnabled;

    // game state
    private byte currentRound;
    private byte maxRound;
    private e_RoundState currentRoundState;

    // players
    public List<Player> Players;
    private short currentPlayerID;    // who plays: 0, ..., nb player
    private short firstPlayerID;

    // cards
    public CardGroup Council;
    public Deck Deck;
    public CardGroup Reserve;

    /// <summary>
    /// Set from the AddCard result, so each holds the card stored in the council or village, or
    /// null if AddCard refused it.
    /// </summary>
    public Card lastCardPlayedVillage;
    public Card lastCardPlayedCouncil;
    /// <summary>
    /// Two slots filled in order by the draw methods; a slot whose Card is null counts as free, and
    /// a third draw only logs an error.
    /// </summary>
    public DrawnCardStruct[] DrawnCards;
    public e_BoardPlace lastDrawBoardPlace;

    public e_GameType gameType;

    public void Init(bool _extensionEnabled, int _nbPlayers, bool _useTuto, short _firstPlayer)
    {
        currentRound = 0;
        currentRoundState = e_RoundState.Initialisation;

        this.Players = new List<Player>(_nbPlayers);

        for (int i = 0; i < _nbPlayers; ++i)
        {
            this.Players.Add(new Player((short)i));
        }

        if (_useTuto)
        {
            this.maxRound = 6;
        }
        else
        {
            // Two players get 11 rounds, three get 9 and four get 7; the tutorial always uses 6.
            this.maxRound = (byte)(15 - _nbPlayers * 2);
        }

        this.currentPlayerID = _firstPlayer;
        this.firstPlayerID = _firstPlayer;

        this.extensionEnabled = _extensionEnabled;

        if (_useTuto)
        {
            Deck = new Deck(true);
        }

        else
        {
            // Seeding from seed makes the deck order repeat for equal seeds and settings.
            System.Random rng = new System.Random(seed);
            Deck = new Deck(extensionEnabled, _nbPlayers, rng);
        }

        Reserve = new CardGroup();
        Council = new CardGroup();
    }

    public void IncrementCurrentRound()
    {
        this.currentRound++;
    }

    public void DecrementCurrentRound()
    {
        this.currentRound--;
    }

    public byte GetCurrentRound()
    {
        return this.currentRound;
    }

    public byte GetMaxRound()
    {
        return this.maxRound;
    }

    /// <summary>
    /// With maxRound 7 this is true at round 6, and IsEnd is true at 7.
    /// </summary>
    public bool IsLastRound()
    {
        if (this.currentRound == this.maxRound - 1)
        {
            return true;
        }
        return false;
    }

    public bool IsEnd()
    {
        if (this.currentRound == this.maxRound)
        {
            return true;
        }
        return false;
    }

    public e_RoundState GetCurrentRoundState()
    {
        return this.currentRoundState;
    }

    public void SetCurrentRoundState(e_RoundState _roundState)
    {
        this.currentRoundState = _roundState;
    }

    /// <summary>
    /// Picks the successor of the current step. StartRound and EndTurn also change the round number
    /// or current player, and EndTurn can recurse into StartRound, so one call may close a whole
    /// round.
    /// </summary>
    public void GoToNextRoundState()
    {
        switch (this.currentRoundState)
        {
            case e_RoundState.Initialisation:
                break;

            case e_RoundState.StartRound:
                // IsEnd is checked before incrementing, so with maxRound 7 EndGame is chosen only
                // when currentRound is already 7.
                if (IsEnd())
                    this.currentRoundState = e_RoundState.EndGame;
                else
                {
                    this.currentRoundState = e_RoundState.StartTurn;

                    IncrementCurrentRound();
                    // Only the step into round 1 flips each player's first card.
                    if (currentRound == 1) //flip les Reserve 
                        FlipFirstCards();
                }

                break;

            case e_RoundState.StartTurn:
                // currentRound is still 0 only if StartTurn was reached without passing
                // StartRound, for example through EndTurn before the first full cycle, and such
                // turns play the first village card.
                if (this.currentRound == 0)
                    this.currentRoundState = e_RoundState.PlayFirstCardToVillage;
                else if (this.currentRound == this.maxRound - 1)
                    this.currentRoundState = e_RoundState.PlayLastCardToVillage;
                else
                    this.currentRoundState = e_RoundState.PlayCardToCouncil;
                break;

            case e_RoundState.PlayFirstCardToVillage:
                this.currentRoundState = e_RoundState.EndTurn;
                break;

            case e_RoundState.PlayCardToCouncil:
                this.currentRoundState = e_RoundState.PlayCardToVillage;
                break;

            case e_RoundState.PlayCardToVillage:
                this.currentRoundState = e_RoundState.ActivateCardEffect;
                break;

            case e_RoundState.PlayLastCardToVillage:
                this.currentRoundState = e_RoundState.ActivateCardEffect;
                break;

            case e_RoundState.ActivateCardEffect:
                // On the last round there is no refill; the turn goes to ChooseBlaireau instead.
                if (IsLastRound())
                {
                    this.currentRoundState = e_RoundState.ChooseBlaireau;
                }
                else
                {
                    this.currentRoundState = e_RoundState.FillUpHand;
                }
                break;

            case e_RoundState.ChooseBlaireau:
                this.currentRoundState = e_RoundState.EndTurn;
                break;

            case e_RoundState.FillUpHand:
                this.currentRoundState = e_RoundState.EndTurn;
                break;

            case e_RoundState.EndTurn:
                // Are there still cards in hand ?

                if (IsLastRound())
                {
                    // On the last round the remaining hand goes back under the deck first, so the
                    // hand is empty when LockScore runs.
                    DiscardHand(currentPlayerID);
                    Players[currentPlayerID].LockScore(this);
                }

                // Advance with wrap-around: with three players, IDs go 0, 1, 2, 0.
                if (this.currentPlayerID < (this.Players.Count - 1))
                    this.currentPlayerID++;
                else
                    this.currentPlayerID = 0;

                // Coming back to the first player means everyone has had a turn: with first player
                // 1 and three players, the order 1, 2, 0 ends when 1 comes round again, and
                // StartRound runs at once.
                if (this.currentPlayerID == this.firstPlayerID)
                {
                    this.currentRoundState = e_RoundState.StartRound;
                    GoToNextRoundState();
                }
                else
                    this.currentRoundState = e_RoundState.StartTurn;
                break;

            // EndRound is never set by this switch; like the end of a full cycle, it moves straight
            // through StartRound.
            case e_RoundState.EndRound:
                this.currentRoundState = e_RoundState.StartRound;
                GoToNextRoundState();
                break;

            case e_RoundState.EndGame:
                break;
        }
    }


    // return card.Type
    public e_CardType DrawRandomCardFromDeck(short _playerID)
    {
        // Moves the top deck card into the player's hand and records it in DrawnCards if that
        // array exists; a failed draw still stores a slot with a null card, which leaves that slot
        // counted as free.
        Card card = Deck.DrawCard();

        if (card != null)
        {
            card.BoardPlace = e_BoardPlace.Hand;
            Players[_playerID].HandCards.AddCard(_playerID, card);

            lastDrawBoardPlace = e_BoardPlace.Deck;
        }
        else
        {
            Debug.LogWarning("Can't draw card in deck");
        }

        if (DrawnCards != null)
        {
            if (DrawnCards[0].Card == null)
            {
                DrawnCards[0] = new DrawnCardStruct(card, e_BoardPlace.Deck);
            }
            else if (DrawnCards[1].Card == null)
            {
                DrawnCards[1] = new DrawnCardStruct(card, e_BoardPlace.Deck);
            }
            else
            {
                Debug.LogError("DrawRandomCardFromDeck: that's one too many");
            }
        }
        // card is null when the draw fails, which gives NoType.
        return card != null ? card.CardType : e_CardType.NoType;
    }

    public void DrawCardFromReserve(short _playerID, byte _cardID)
    {
        // Nothing happens if no reserve card has this ID. DrawnCards must already exist here,
        // since unlike the deck draw it is indexed without a null test.
        Card card = Reserve.RemoveCard(_cardID);

        if (card != null)
        {
            card.BoardPlace = e_BoardPlace.Hand;
            Players[_playerID].HandCards.AddCard(_playerID, card);

            lastDrawBoardPlace = e_BoardPlace.Reserve;
            if (DrawnCards[0].Card == null)
            {
                DrawnCards[0] = new DrawnCardStruct(card, e_BoardPlace.Reserve);
            }
            else if (DrawnCards[1].Card == null)
            {
                DrawnCards[1] = new DrawnCardStruct(card, e_BoardPlace.Reserve);
            }
            else
            {
                Debug.LogError("DrawCardFromReserve: that's one too many");
            }
        }
    }

    public void AddCardToReserve()
    {
        // Caps the reserve at four cards; each call adds at most one, so filling an empty reserve
        // takes four calls.
        if (Reserve.GetTotalAmountCards() >= 4)
            return;

        Card card = Deck.DrawCard();

        if (card != null)
        {
            card.BoardPlace = e_BoardPlace.Reserve;
            Reserve.AddCard(-1, card);
        }
        else
        {
            Debug.LogWarning("Can't draw card in deck");
        }
    }

    public void PlayCardToCouncil(short _playerID, byte _cardID)
    {
        // pop hand
        Card card = Players[_playerID].HandCards.RemoveCard(_cardID);

        if (card != null)
        {
            // add card to council
            card.BoardPlace = e_BoardPlace.Council;
            // Council.AddCard stores a copy and returns it, or null when that type's list is full,
            // so lastCardPlayedCouncil may be null even after the card left the hand.
            lastCardPlayedCouncil = Council.AddCard(-1, card);

            Players[_playerID].AddCardPlayedType(card.CardType);
        }
    }

    public void PlayCardToVillage(short _playerID, byte _cardID, bool _isVisible)
    {
        // pop hand
        Card card = Players[_playerID].HandCards.RemoveCard(_cardID);

        if (card != null)
        {
            // add card to village
            card.BoardPlace = e_BoardPlace.Village;
            card.IsVisible = _isVisible;
            // The Loup effect copy below is applied to this returned card, the one kept in the
            // village, not to the card taken from the hand.
            lastCardPlayedVillage = Players[_playerID].VillageCards.AddCard(_playerID, card, _isVisible);

            Players[_playerID].AddCardPlayedType(card.CardType);

            //on copie l'effet si necessaire
            if (card.CardType == e_CardType.Loup && lastCardPlayedCouncil != null)
                lastCardPlayedVillage.Effect = lastCardPlayedCouncil.Effect;
        }
    }

    public short GetCurrentPlayerID()
    {
        return this.currentPlayerID;
    }

    public List<e_CardType> GetProtectedCards(short _playerID)
    {
        List<e_CardType> ret = new List<e_CardType>();
        // Only the village's Blaireau list is read, and only visible cards whose effect is a
        // BlaireauEffect add their protected type; duplicates are kept.
        CardList _cards = Players[_playerID].VillageCards.GetCardList()[(int)e_CardType.Blaireau];

        foreach (Card c in _cards.GetCards())
        {
            var blaireauEffect = c.Effect as BlaireauEffect;
            if (blaireauEffect != null && c.IsVisible)
            {
                var type = blaireauEffect.ProtectedType;
                ret.Add(type);
            }
        }

        return ret;
    }

    public void DiscardHand(short _playerID)
    {
        // The hand is copied to a list first, because removing cards while GetAllCards is being
        // enumerated would change the lists under it.
        List<Card> hand = Players[_playerID].HandCards.GetAllCards().ToList();

        foreach (Card c in hand)
        {
            // Each card goes to the bottom of the deck with owner -1 and place Deck.
            Deck.AddCardBelow(Players[_playerID].HandCards.RemoveCard(c.CardID));
        }
    }

    public void TransformBlaireau(int playerID, int cardID, e_CardType transformInto)
    {
        var originalCard = Players[playerID].VillageCards.RemoveCard(cardID);
        // The type is changed on a fresh copy after removal, so AddCard receives the card already
        // as the new type.
        Card newCard = originalCard.Fork();
        newCard.CardType = transformInto;

        Players[playerID].VillageCards.AddCard((short)playerID, newCard);
    }

    /// <summary>
    /// Asks each player to flip its first card; the result is false whatever happens.
    /// </summary>
    public bool FlipFirstCards()
    {
        foreach (Player p in Players)
        {
            p.FlipFirstCard();
        }

        return false;
    }

    public bool FlipCardFromVillage(short _playerID, byte _cardID, bool _isVisible)
    {
        return Players[_playerID].FlipCardFromVillage(_cardID, _isVisible);
    }

    public bool FlipCardFromCouncil(byte _cardID, bool _isVisible)
    {
        return Council.FlipCard(_cardID, _isVisible);
    }

    /// Compute score for each player
    public PlayerScore[] ComputeFormattedScore()
    {
        PlayerScore[] playersScore = new PlayerScore[Players.Count];
        int i = 0;

        foreach (Player p in Players)
        {
            playersScore[i] = p.ComputeFormattedScore(this);
            i += 1;
        }


        // In a four-player Union game seats 0 and 2 and seats 1 and 3 share a total: scores 10, 7,
        // 5, 3 become 15, 10, 15, 10.
        if (Players.Count == 4 && gameType == e_GameType.Union)
        {
            playersScore[0].TotalScore += playersScore[2].TotalScore;
            playersScore[1].TotalScore += playersScore[3].TotalScore;
            playersScore[2].TotalScore = playersScore[0].TotalScore;
            playersScore[3].TotalScore = playersScore[1].TotalScore;
        }
        return playersScore;
    }

    public PlayerScoreDetails[] ComputeSortedFormattedScore()
    {
        PlayerScore[] playerScores = ComputeFormattedScore();

        PlayerScoreDetails[] orderedPlayerScores = new PlayerScoreDetails[playerScores.Length];
        for (int index = 0; index < playerScores.Length; index++)
        {
            // PlayerID is the index in Players, kept so each entry still names its player after
            // sorting.
            orderedPlayerScores[index] = new PlayerScoreDetails
            {
                PlayerID = index,
                PlayerScore = playerScores[index]
            };
        }

        // OrderByDescending is stable, so players with equal totals stay in seat order.
        return orderedPlayerScores
            .OrderByDescending(o => o.PlayerScore.TotalScore).ToArray();
    }

    public GameState Fork()
    {
        // Players, council, deck, reserve and the last played cards are forked rather than shared;
        // the rest are plain values.
        GameState copy = new GameState
        {
            extensionEnabled = extensionEnabled,
            currentRound = currentRound,
            maxRound = maxRound,
            currentRoundState = currentRoundState,
            Players = Players.Select(player => player.Fork()).ToList(),
            currentPlayerID = currentPlayerID,
            firstPlayerID = firstPlayerID,
            Council = Council.Fork(),
            Deck = Deck.Fork(),
            Reserve = Reserve.Fork(),
            lastCardPlayedCouncil = lastCardPlayedCouncil != null ? lastCardPlayedCouncil.Fork() : lastCardPlayedCouncil,
            lastCardPlayedVillage = lastCardPlayedVillage != null ? lastCardPlayedVillage.Fork() : lastCardPlayedVillage,
            lastDrawBoardPlace = lastDrawBoardPlace,
            seed = seed,
            gameType = gameType
        };
        // The copy gets its own two-slot array, but each slot keeps the same Card object as the
        // original rather than a fork.
        if (DrawnCards != null)
        {
            copy.DrawnCards = new DrawnCardStruct[2];
            // Empty slots keep the default value, whose Card is null.
            if (DrawnCards[0].Card != null)
            {
                copy.DrawnCards[0] = new DrawnCardStruct(DrawnCards[0].Card, DrawnCards[0].BoardPlace);
            }
            if (DrawnCards[1].Card != null)
            {
                copy.DrawnCards[1] = new DrawnCardStruct(DrawnCards[1].Card, DrawnCards[1].BoardPlace);
            }
        }

        return copy;
    }

    public byte[] GetContentHash()
    {
        using System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
        List<byte> allTheBytes = new List<byte>();

        allTheBytes.Add(System.Convert.ToByte(extensionEnabled));
        allTheBytes.Add(currentRound);
        allTheBytes.Add(maxRound);
        allTheBytes.Add(System.Convert.ToByte(currentRoundState));

        Players.ForEach(delegate (Player player)
        {
            allTheBytes.AddRange(player.GetContentHash());
        });

        // Player IDs, and later seed, go in as decimal text, so their byte length depends on how
        // many digits they have.
        allTheBytes.AddRange(System.Text.Encoding.Default.GetBytes(currentPlayerID.ToString()));
        allTheBytes.AddRange(System.Text.Encoding.Default.GetBytes(firstPlayerID.ToString()));

        allTheBytes.AddRange(Council.GetContentHash());
        allTheBytes.AddRange(Deck.GetContentHash());
        allTheBytes.AddRange(Reserve.GetContentHash());

        // A missing last card adds nothing, rather than a marker byte.
        if (lastCardPlayedCouncil != null)
        {
            allTheBytes.AddRange(lastCardPlayedCouncil.GetContentHash());
        }

        if (lastCardPlayedVillage != null)
        {
            allTheBytes.AddRange(lastCardPlayedVillage.GetContentHash());
        }

        allTheBytes.Add(System.Convert.ToByte(lastDrawBoardPlace));
        
        if (DrawnCards != null)
        {
            if (DrawnCards[0].Card != null)
            {
                // The board place goes in before each drawn card's digest, so the same card drawn
                // from the deck or from the reserve hashes differently.
                allTheBytes.Add(System.Convert.ToByte(DrawnCards[0].BoardPlace));
                allTheBytes.AddRange(DrawnCards[0].Card.GetContentHash());
            }
            if (DrawnCards[1].Card != null)
            {
                allTheBytes.Add(System.Convert.ToByte(DrawnCards[1].BoardPlace));
                allTheBytes.AddRange(DrawnCards[1].Card.GetContentHash());
            }
        }

        allTheBytes.AddRange(System.Text.Encoding.Default.GetBytes(seed.ToString()));
        allTheBytes.Add(System.Convert.ToByte(gameType));

        // The final byte is the input length modulo 255, as in the other hashes.
        allTheBytes.Add(System.Convert.ToByte(allTheBytes.Count % 255));
        return sha1.ComputeHash(allTheBytes.ToArray());
    }
}
