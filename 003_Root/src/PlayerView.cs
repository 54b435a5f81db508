/*
 * Shows one player's score, AI marker, presence indicator and emote bubble, animating changes with
 * DOTween scale tweens. RefreshPoints asks GameEngine for several score values computed over the
 * GameManager command list and caches the last shown score, so the text and click sound only
 * update on a change. ReplaceBy and RefreshPresence swap an icon and play a 1.25x pulse. The emote
 * bubble is shared by the gear "working" indicator and the timed localized emotes, and each entry
 * point returns early while the bubble is active, so the two never overlap.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using I2.Loc;
using DG.Tweening;

public class PlayerView : MonoBehaviour
{ 
    /// <summary>
    /// Used only in the extended score text built by RefreshPoints.
    /// </summary>
    public string PlayerPseudo = string.Empty;

    public VillageView VillageView;

    public TextMeshPro TextPoints;
    public TextMeshPro TextPointsPrestige;
    [Space(20)]
    public int currentScore;
    [Space(20)]
    public Transform DrawUpHand;
    [Space(20)]
    public GameObject LogoIA;
    public SpriteRenderer LogoPresence;

    /// <summary>
    /// Rest scale of the presence logo; RefreshPresence pulses from and back to it.
    /// </summary>
    private Vector3 LogoPresenceScale;

    /// <summary>
    /// Set to INGAME in Awake, so a first RefreshPresence with INGAME swaps the sprite without a
    /// pulse.
    /// </summary>
    private e_Presence ePresence;
    private e_ReplacedBy eReplacedBy;
    public GameObject EmoteGameObject;
    public TextMeshPro EmoteText;
    public GameObject EmoteSpriteGear;

    [Space(20)]
    public Sprite[] IndicateurPresenceSprite;

    public void Awake()
    {
        TextPoints.text = "0";
        ePresence = e_Presence.INGAME;
        if (LogoPresence)
        {
            LogoPresenceScale = new Vector3(0.08f, 0.08f, 0.08f);
            LogoPresence.transform.localScale = LogoPresenceScale;
        }
    }

    public void RefreshPoints()
    {
        // All four values are evaluated for this view's player over the same command list.
        int score = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, VillageView.PlayerID, e_Evaluation.GetCurrentScore);
        int bonus = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, VillageView.PlayerID, e_Evaluation.GetBonusScore);
        int blaireau = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, VillageView.PlayerID, e_Evaluation.GetCurrentMultiplyScoreWithoutBlaireau);
        bool bScoreIsLock = GameEngine.Get.ComputeEvents<bool>(Singleton<GameManager>.Get.commandList, VillageView.PlayerID, e_Evaluation.IsPlayerScoreLocked);
        // The lock colour is applied on every call, even when the score text is left unchanged.
        this.TextPoints.color = bScoreIsLock ? Color.grey : Color.white;

        // Example: currentScore 12 and blaireau 15 rewrites the text to "15" and clicks for the
        // main player. Toggling extendedScore alone does not redraw until the value changes.
        if (currentScore != blaireau)
        {
            if (this.VillageView.PlayerID == Singleton<GameView>.Get.MainPlayerID)
            {
                SoundManager.Get.PlaySound(e_Sound.Click);
            }

            if (Singleton<GameView>.Get.extendedScore)
                this.TextPoints.text = "<size=50%>" + blaireau.ToString() + " / " + score.ToString() + " - " + VillageView.PlayerID + " - " + PlayerPseudo;
            else
                this.TextPoints.text = blaireau.ToString();
        }

        if (this.TextPointsPrestige != null)
        {
            // Updated on every call, e.g. bonus 3 and blaireau 15 shows "(18)".
            this.TextPointsPrestige.text = "(" + (bonus + blaireau) + ")";
            this.TextPointsPrestige.color = bScoreIsLock ? Color.grey : Color.white;
        }

        currentScore = blaireau;
    }

    public void ReplaceBy(e_ReplacedBy _eReplacedBy)
    {
        // Any other value leaves LogoIA as it is but still plays the pulse.
        switch (_eReplacedBy)
        {
            case e_ReplacedBy.HUMAN:
                LogoIA.SetActive(false);
                break;
            case e_ReplacedBy.ROBOT:
                LogoIA.SetActive(true);
                break;
        }

        // The pulse grows to 1.25 times the scale read here, then tweens back to it over 0.2 s
        // each.
        Vector3 logoScale = LogoIA.transform.localScale;
        LogoIA.transform.DOScale(logoScale * 1.25f, 0.2f).OnComplete(() =>
        {
            LogoIA.transform.DOScale(logoScale, 0.2f);
        });
    }


    public void RefreshPresence(e_Presence _ePresence)
    {

        // Only a change of presence pulses, while the sprite below is set on every call.
        if (ePresence != _ePresence)
        {
            this.LogoPresence.transform.DOScale(LogoPresenceScale * 1.25f, 0.2f).OnComplete(() =>
            {
                this.LogoPresence.transform.DOScale(LogoPresenceScale, 0.2f).OnComplete(() =>
                {
                    // Snaps to the exact rest scale once the shrink tween ends.
                    this.LogoPresence.transform.localScale = LogoPresenceScale;
                });
            });
        }

        ePresence = _ePresence;

        switch (ePresence)
        {
            case e_Presence.OFFLINE:
                LogoPresence.sprite = this.IndicateurPresenceSprite[0];
                break;
            case e_Presence.INAPP:
                LogoPresence.sprite = this.IndicateurPresenceSprite[1];
                break;
            case e_Presence.INGAME:
                LogoPresence.sprite = this.IndicateurPresenceSprite[2];
                break;
        }
    }

    public void DisplayEmoteWorking()
    {
        // Player 0 never shows the gear indicator.
        if (this.VillageView.PlayerID == 0) return;

        // A bubble already on screen, such as an emote, is left alone.
        if (this.EmoteGameObject.activeSelf) return;

        this.EmoteText.gameObject.SetActive(false);
        EmoteSpriteGear.SetActive(true);

        // Grows from zero to 0.08 over 0.4 s.
        this.EmoteGameObject.transform.localScale = Vector3.zero;
        this.EmoteGameObject.SetActive(true);
        EmoteGameObject.transform.DOScale(Vector3.one * 0.08f, 0.4f);
    }

    public void HideEmoteWorking()
    {
        if (this.VillageView.PlayerID == 0) return;

        if (!this.EmoteGameObject.activeSelf) return;

        // Deactivation waits for the shrink to finish, so activeSelf stays true and new emotes are
        // refused until then.
        EmoteGameObject.transform.DOScale(Vector3.zero, 0.4f).OnComplete(() => {
            this.EmoteGameObject.SetActive(false);
            this.EmoteText.gameObject.SetActive(false);
            EmoteSpriteGear.SetActive(false);
        });
       
    }

    public void DisplayEmote(e_EmoteType eEmoteType)
    {
        // Refused while any bubble is visible, including the gear.
        if (this.EmoteGameObject.activeSelf) return;

        this.EmoteGameObject.SetActive(true);
        this.EmoteText.gameObject.SetActive(true);
        // For player 0 the gear object's state is left untouched.
        if (this.VillageView.PlayerID != 0)
        {
            EmoteSpriteGear.SetActive(false);
        }
        // An emote type without a case keeps this empty key, so the lookup uses just
        // "CAT_GAME_EMOTE/".
        string locKey = string.Empty;
        switch(eEmoteType)
        {
            case e_EmoteType.Awesome:
                locKey = "G4_E3";
                break;
            case e_EmoteType.BadChoice:
                locKey = "G3_E3";
                break;
            case e_EmoteType.Discard:
                locKey = "G5_E3";
                break;
            case e_EmoteType.FeelBad:
                locKey = "G3_E4";
                break;
            case e_EmoteType.Flip:
                locKey = "G5_E2";
                break;
            case e_EmoteType.HaveLuck:
                locKey = "G1_E4";
                break;
            case e_EmoteType.Hello:
                locKey = "G1_E1";
                break;
            case e_EmoteType.IAgree:
                locKey = "G2_E2";
                break;
            case e_EmoteType.Joking:
                locKey = "G3_E2";
                break;
            case e_EmoteType.NotBetter:
                locKey = "G2_E4";
                break;
            case e_EmoteType.OnlyOneChoice:
                locKey = "G4_E1";
                break;
            case e_EmoteType.Perfect:
                locKey = "G2_E3";
                break;
            case e_EmoteType.PleaseThink:
                locKey = "G4_E2";
                break;
            case e_EmoteType.Protect:
                locKey = "G5_E1";
                break;
            case e_EmoteType.Sorry:
                locKey = "G1_E2";
                break;
            case e_EmoteType.Switch:
                locKey = "G5_E4";
                break;
            case e_EmoteType.ThankYou:
                locKey = "G1_E3";
                break;
            case e_EmoteType.TicTac:
                locKey = "G4_E4";
                break;
            case e_EmoteType.WellPlayed:
                locKey = "G2_E1";
                break;
            case e_EmoteType.WhyMe:
                locKey = "G3_E1";
                break;
        }

        // Keys are looked up under the CAT_GAME_EMOTE category through I2 Localization.
        this.EmoteText.text = ScriptLocalization.Get("CAT_GAME_EMOTE/" + locKey);
        StartCoroutine(DisplayEmoteCoroutine());
    }

    /// <summary>
    /// Grows over 0.2 s, and the 2 s wait starts alongside that grow, so the shrink begins 2 s
    /// after display. The bubble is deactivated about 2.2 s in.
    /// </summary>
    private IEnumerator DisplayEmoteCoroutine()
    {
        this.EmoteGameObject.transform.localScale = Vector3.zero;
        this.EmoteGameObject.transform.DOScale(Vector3.one * 0.08f, 0.2f);

        yield return new WaitForSeconds(2f);

        this.EmoteGameObject.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() => { this.EmoteGameObject.SetActive(false); });
    }
}
