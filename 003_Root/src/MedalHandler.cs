/*
 * Shows a player's name, rank and medal on a leaderboard entry. Each setter stores one value and
 * calls Refresh, which rewrites every name and rank label and picks the medal visuals from the
 * stored type.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MedalHandler : MonoBehaviour {

	public e_MedalType eMedalType;
	public string Pseudo;
	public string Rank;
	public Image SpriteMedal;

	[Space(20)]
	public GameObject GoldMedal;
	public GameObject OtherMedal;

	[Space(20)]
	public TextMeshProUGUI[] PseudoTab;
	public TextMeshProUGUI[] RankTab;

	public Image[] Avatars;

	public Sprite[] SpriteMedalTab;

	public void SetType(e_MedalType medalType) {
		eMedalType = medalType;
		Refresh();
	}

	public void SetPlayerName(string playerName) {
		Pseudo = playerName;
		Refresh();
	}

	public void SetPlayerRank(string playerRank) {
		Rank = playerRank;
		Refresh();
	}

	public void Refresh() {
		foreach (TextMeshProUGUI pseudo in PseudoTab)
			pseudo.text = Pseudo;
		foreach (TextMeshProUGUI rank in RankTab)
			rank.text = Rank;

		// Gold shows the GoldMedal object alone, while Silver, Copper and Iron show OtherMedal
		// with sprites 1, 2 and 3 of SpriteMedalTab. Any other value leaves the medal objects as
		// they were.
		switch (eMedalType) {
			case e_MedalType.Gold: {
					GoldMedal.SetActive(true);
					OtherMedal.SetActive(false);
					break;
				}
			case e_MedalType.Silver: {
					GoldMedal.SetActive(false);
					OtherMedal.SetActive(true);
					SpriteMedal.sprite = SpriteMedalTab[1];
					break;
				}
			case e_MedalType.Copper: {
					GoldMedal.SetActive(false);
					OtherMedal.SetActive(true);
					SpriteMedal.sprite = SpriteMedalTab[2];
					break;
				}
			case e_MedalType.Iron: {
					GoldMedal.SetActive(false);
					OtherMedal.SetActive(true);
					SpriteMedal.sprite = SpriteMedalTab[3];
					break;
				}
		}
	}
}
