/*
 * Lets the player browse card faces unlocked by a range of achievements and choose between classic
 * and alternative portraits. OnEnable builds the list of unlocked texture indices, Increment steps
 * through it with wrap-around, and the toggle's value is stored inverted as the alternate-portrait
 * setting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Achievement_CardExtensionViewer : MonoBehaviour {

	public Renderer CardRenderer;
    public Texture ClassicBack;
	public Texture[] ClassicCardTextures;
	public Toggle ToggleUseAlternative;

	/// <summary>
	/// Offsets into ClassicCardTextures counted from UNLOCK_SERPENT_2; if only the third
	/// achievement in the range is unlocked, the list is [2].
	/// </summary>
	List<int> indexCard;
	/// <summary>
	/// Position in indexCard of the card on show; it keeps its value when the panel is enabled
	/// again.
	/// </summary>
	int indexCardNext;

	void OnEnable()
	{
		indexCard = new List<int>();
		int idx = 0;
		for (int i = (int)e_AchievementType.UNLOCK_SERPENT_2; i <= (int)e_AchievementType.UNLOCK_OGRE_2; ++i) {
			if (Singleton<DataManager>.Get.IsAchievementAlreadyUnlocked((e_AchievementType)i)) {
				indexCard.Add(idx);
				Debug.Log("ACH : "+i);
			}
			++idx;
		}

		// With nothing unlocked the card back is shown and the toggle is forced off and made
		// unusable.
		if (indexCard.Count == 0) {
			CardRenderer.material.mainTexture = ClassicBack;
			ToggleUseAlternative.interactable = false;
			ToggleUseAlternative.isOn = false;
		}
		else {
			SetCard(indexCard[indexCardNext]);
            // The portrait toggle is only usable once UNLOCK_ALL is unlocked.
            if (Singleton<DataManager>.Get.IsAchievementAlreadyUnlocked(e_AchievementType.UNLOCK_ALL))
            {
                ToggleUseAlternative.interactable = true;
                ToggleUseAlternative.isOn = !Singleton<DataManager>.Get.LoadGameInfo(e_GameInformations.ALTERNATE_PORTRAIT);
            }
            else
            {
                ToggleUseAlternative.interactable = false;
                ToggleUseAlternative.isOn = false;
            }
        }
	}

	void SetCard(int index)
	{
		CardRenderer.material.mainTexture = ClassicCardTextures[index];
	}

	public void Increment(int amount)
	{
		if (indexCard.Count == 0) return;
		indexCardNext += amount;
		// Wraps from Count back to 0 and from -1 to the last entry.
		if (indexCardNext == indexCard.Count)	 indexCardNext = 0;
		else if (indexCardNext == -1) indexCardNext = indexCard.Count - 1;
		SetCard(indexCard[indexCardNext]);
	}

	public void OnValueChanged(bool value)
	{
		// Toggle on means classic cards, so the stored flag is the inverse of the toggle value.
		Singleton<GameParams>.Get.AlternativeCards = !value;
		Singleton<DataManager>.Get.SaveGameInfo(e_GameInformations.ALTERNATE_PORTRAIT, !value);
	}

}
