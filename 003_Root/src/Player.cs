/*
 * Holds one player's hand and village cards and scores them against the council in a GameState.
 * Each column scores visible village cards times visible council cards, plus, in Classic and Union
 * games, bonuses from visible counts per animal; ListBlaireauTransform entries count as extra
 * cards of a chosen type. After LockScore the score queries return the stored result instead of
 * recomputing. Fork makes an independent copy and GetContentHash a SHA-1 over every field, so both
 * need updating when a field is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Player : IForkable<Player>, IHashable
{
    #region fields
    public CardGroup		HandCards;
	public CardGroup		VillageCards;
	public short			Id;
	/// <summary>
	/// Whether FlipFirstCard has already run.
	/// </summary>
	private bool			fliped;
	public bool				IsScoreLocked;
	public	PlayerScore		LockedScore;
	/// <summary>
	/// One flag per card type value, set by AddCardPlayedType; seven entries.
	/// </summary>
	public bool[]			CardPlayed;
	/// <summary>
	/// Each entry makes a card count as the given type when scoring; scoring reads only Item2, and
	/// Item1 only goes into the hash.
	/// </summary>
	public List<Tuple<int, e_CardType>> ListBlaireauTransform;

	#endregion

	#region Constructor
	/// <summary>
	/// Leaves every field null; Fork fills them in.
	/// </summary>
	public Player()
	{
	}

	public Player(short _Id)
	{
		Id = _Id;
		fliped = false;

		HandCards = new CardGroup();
		VillageCards = new CardGroup();

		IsScoreLocked = false;
		LockedScore = new PlayerScore();

		CardPlayed = new bool[7];

		ListBlaireauTransform = new List<Tuple<int, e_CardType>>();
	}
	#endregion

	#region Methods
	public bool FlipCardFromVillage(int _cardID, bool _isVisible)
	{
		return VillageCards.FlipCard (_cardID, _isVisible);
	}

	/// <summary>
	/// The first call flips the first card of the first non-empty column and returns true, or
	/// returns false if every column is empty; the flag is set either way, so later calls return
	/// true without flipping anything.
	/// </summary>
	public bool FlipFirstCard()
	{
		if (fliped == false) {
			fliped = true;
			foreach (var Column in VillageCards.GetCardList()) {
				if (Column.GetCards().Count > 0) {
					Card card = Column.GetCards()[0];
					FlipCardFromVillage(card.CardID, true);
					return true;
				}
			}		
		} 
		else {
			return true;
		}
		return false;
	}

	public void LockScore(GameState _gameState)
	{
		LockedScore = ComputeFormattedScore(_gameState);
		IsScoreLocked = true;
	}

	public PlayerScore ComputeFormattedScore(GameState _gameState)
	{
		// A locked player gets the stored score back, arrays included, without recomputing.
		if (IsScoreLocked)
			return LockedScore;
		
		var rFormattedScore = new PlayerScore ();
		rFormattedScore.TotalScore = ComputeScore(out rFormattedScore.CardMultiplyScore, out rFormattedScore.CardBonusScore, _gameState);
		// With no transforms the without-Blaireau field holds the same array object as
		// CardMultiplyScore.
		rFormattedScore.CardMultiplyScoreWithoutBlaireau = (ListBlaireauTransform.Count > 0) ? ComputeCardMultiplyScore(_gameState, true) : rFormattedScore.CardMultiplyScore;
		return rFormattedScore;		
	}
	
	public int ComputeScore(GameState _gameState)
	{
		if (IsScoreLocked)
			return LockedScore.TotalScore;
		
		int[] _cardMultiplyScore;
		int[] _cardBonusScore;
		return ComputeScore(out _cardMultiplyScore, out _cardBonusScore, _gameState);		
	}

	/// <summary>
	/// Sums per-column bonuses, taken from the locked score when locked, else by running the full
	/// score and keeping only its bonus part; unlocked Allegiance games always give 0.
	/// </summary>
	public int GetBonusScore(GameState _gameState)
	{
		int sum = 0;

		if (IsScoreLocked)
		{
			foreach(var s in LockedScore.CardBonusScore)
				sum += s;
			return sum;
		}
		
		int[] _cardMultiplyScore;
		int[] _cardBonusScore;

		ComputeScore(out _cardMultiplyScore, out _cardBonusScore, _gameState);

		foreach (var s in _cardBonusScore)
			sum += s;

		return sum;
	}
	
	/// <summary>
	/// Sum of the column products with transforms left out, from the locked score when locked.
	/// </summary>
	public int ComputeGameMultiplyScoreWithoutBlaireau(GameState _gameState)
	{
		int sum = 0;
		if (IsScoreLocked)
		{
			foreach (var s in LockedScore.CardMultiplyScoreWithoutBlaireau)
				sum += s;
			return sum;
		}
		
		foreach (var s in ComputeCardMultiplyScore(_gameState, true))
			sum += s;
		return sum;
		}
	
	/// <summary>
	/// Both outputs start as zero arrays of length 7, which is what unlisted game types return, and
	/// Allegiance keeps bonuses at zero. Products [6,0,...] with bonuses [4,0,...] give a total of
	/// 10.
	/// </summary>
	public int ComputeScore(out int[] multiplyScore, out int[] bonusScore, GameState _gameState)
	{
		var score = 0;
		multiplyScore = new int[7];
		bonusScore = new int[7];

		switch (_gameState.gameType) {
			case e_GameType.Classic:
			case e_GameType.Union:	
				multiplyScore = ComputeCardMultiplyScore (_gameState, false);
				bonusScore = ComputeCardBonusScore ();		
				break;
			case e_GameType.Allegiance:
				multiplyScore = ComputeCardMultiplyScore (_gameState, false);
				break;
		}

		for (int i = 0; i < multiplyScore.Length; i++)
			score += multiplyScore [i] + bonusScore [i];

		return score;
	}

	/// <summary>
	/// A column with 2 visible village cards and 3 visible council cards scores 6; a transform
	/// aimed at that column then adds the council's 3, giving 9. The council is indexed by the
	/// village's column count, so it needs at least as many columns.
	/// </summary>
	public int[] ComputeCardMultiplyScore (GameState _gameState, bool withoutBlaireau = false)
	{
		var tabMultiplyScore = new int[VillageCards.GetCardList ().Length];              
		CardGroup council = _gameState.Council;
		for (int i = 0; i < VillageCards.GetCardList ().Length; ++i) {
			int playerCard = VillageCards.GetCardList () [i].GetNbVisibleCards ();
			int councillorCard = council.GetCardList () [i].GetNbVisibleCards ();
			tabMultiplyScore [i] = playerCard * councillorCard;
		}

		if (withoutBlaireau) return tabMultiplyScore;

		foreach (var item in ListBlaireauTransform) {
			// Each transform counts as one more card of its type, worth the council's visible
			// count in that column, and the type value is used as the column index.
			int councillorCard = council.GetCardList () [(int)item.Item2].GetNbVisibleCards ();
			tabMultiplyScore [(int)item.Item2] += councillorCard;
		}

		return tabMultiplyScore;    
	}

	public int[] ComputeCardBonusScore ()
	{
		var tabBonusScore = new int[VillageCards.GetCardList ().Length];
		// Columns 0 to 5 pair with the enum values used here.
		int nbVisibleCardGoat = VillageCards.GetCardList () [0].GetNbVisibleCards () + ListBlaireauTransform.Where (trans => trans.Item2 == e_CardType.Bouc).Count ();
		int nbVisibleCardLynx = VillageCards.GetCardList () [2].GetNbVisibleCards () + ListBlaireauTransform.Where (trans => trans.Item2 == e_CardType.Lynx).Count ();
		int nbVisibleCardWolf = VillageCards.GetCardList () [1].GetNbVisibleCards () + ListBlaireauTransform.Where (trans => trans.Item2 == e_CardType.Loup).Count ();
		int nbVisibleCardBear = VillageCards.GetCardList () [3].GetNbVisibleCards () + ListBlaireauTransform.Where (trans => trans.Item2 == e_CardType.Ours).Count ();
		int nbVisibleCardFox = VillageCards.GetCardList () [4].GetNbVisibleCards () + ListBlaireauTransform.Where (trans => trans.Item2 == e_CardType.Renard).Count ();
		int nbVisibleCardBoar = VillageCards.GetCardList () [5].GetNbVisibleCards () + ListBlaireauTransform.Where (trans => trans.Item2 == e_CardType.Sanglier).Count ();

		// Two goats and two wolves give the goat column 4; zero of each gives nothing.
		if (nbVisibleCardGoat > 0 && (nbVisibleCardGoat == nbVisibleCardWolf))
			tabBonusScore [0] += 4;
  
		// Wolves earn 2 per wolf per hidden card across the whole village: 2 wolves and 3 hidden
		// cards give 12. Transforms raise the wolf count but never the hidden count.
		for (int i = 0; i < VillageCards.GetCardList ().Length; ++i)    
			tabBonusScore [1] += (2 * nbVisibleCardWolf * VillageCards.GetCardList () [i].GetNbHiddenCards ());
    
		// Two lynxes and three goats give 6.
		tabBonusScore [2] += (1 * nbVisibleCardLynx * nbVisibleCardGoat);

		tabBonusScore [3] += (1 * nbVisibleCardBear * nbVisibleCardFox);

		// Needs at least one fox and more foxes than lynxes.
		if (nbVisibleCardFox > 0 && nbVisibleCardFox > nbVisibleCardLynx)
			tabBonusScore [4] += 4;

		// Needs at least one boar and fewer boars than bears.
		if (nbVisibleCardBoar < nbVisibleCardBear && nbVisibleCardBoar > 0)
			tabBonusScore [5] += 4;
    
		return tabBonusScore;    
	}	

	public void AddCardPlayedType (e_CardType eCardType)
	{
		// The card type value is used directly as an index into the seven flags.
		CardPlayed[(int)eCardType] = true;
	}

	/// <summary>
	/// Deep copy: card groups and the locked score are forked and the arrays and transform list
	/// copied, so changing the fork leaves this player untouched.
	/// </summary>
	public Player Fork()
	{
		return new Player()
		{
			fliped = this.fliped,
			HandCards = this.HandCards.Fork(),
			Id = this.Id,
			IsScoreLocked = this.IsScoreLocked,
			LockedScore = this.LockedScore.Fork(),
			VillageCards = this.VillageCards.Fork(),
			CardPlayed = this.CardPlayed.Clone() as bool[],
			ListBlaireauTransform = (null != ListBlaireauTransform) ? new List<Tuple<int, e_CardType>>(ListBlaireauTransform) : null
		};
	}
	
	/// <summary>
	/// Hash input order is hand, village, Id as text, fliped, lock flag, locked score hash, played
	/// flags, then each transform's index as text and type as a byte; changing the order changes
	/// every hash.
	/// </summary>
	public byte[] GetContentHash()
	{
			using var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
			List<byte> listByte = new List<byte>();

			listByte.AddRange(HandCards.GetContentHash());
			listByte.AddRange(VillageCards.GetContentHash());
			listByte.AddRange(System.Text.Encoding.Default.GetBytes(Id.ToString()));
			listByte.Add(Convert.ToByte(fliped));
			listByte.Add(Convert.ToByte(IsScoreLocked));
			listByte.AddRange(LockedScore.GetContentHash());
			for(int i = 0; i < CardPlayed.Length; ++i)
				listByte.Add(Convert.ToByte(CardPlayed[i]));
			if (ListBlaireauTransform != null)
			{
				foreach (Tuple<int, e_CardType> val in ListBlaireauTransform)
				{
					listByte.AddRange(System.Text.Encoding.Default.GetBytes(val.Item1.ToString()));
					listByte.Add(Convert.ToByte(val.Item2));
				}
			}
			return sha1.ComputeHash(listByte.ToArray());
	}
	#endregion
}
