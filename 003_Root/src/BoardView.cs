/*
 * Drives the board's on-screen guidance from the game state. Each Refresh asks GameEngine for the
 * round state, the current player and the end flag by evaluating the GameManager command list. It
 * switches every highlight and button off, then turns back on only those that fit the local
 * player's current phase. It then lays out the buttons and text, updates the round counter and
 * instruction through RefreshText, and calls GameView.Next when the local player may act.
 * ResetTimer separately runs a circular countdown from GameView's remaining and total time, and
 * RefreshText completes that countdown at end of turn.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using DG.Tweening;
using System;
using TMPro;

public class BoardView : MonoBehaviour
{
    public GameObject CouncilFX;
    public GameObject ReserveFX;
    /// <summary>
    /// Refresh switches every entry off, then only turns on index 0 (when the local player is the
    /// one playing) or index 1 (during PlayCardToVillage when someone else is playing).
    /// </summary>
    public GameObject[] VillageFX;
    /// <summary>
    /// Uses the same order as GameView.PlayerView, so it needs at least as many entries as there
    /// are player views; the entry at the playing player's view position is lit.
    /// </summary>
    public GameObject[] PlayerTurnFX;

    [Space(20)]
    public GameObject ButtonValidate;
    public GameObject ButtonPass;
    public Transform ButtonCenterPos;
    /// <summary>
    /// Layout anchors: with both buttons shown, Validate takes the right anchor and Pass the left;
    /// a single button always takes the left anchor.
    /// </summary>
    public Transform ButtonRightPos;
    public Transform ButtonLeftPos;

    [Space(20)]
    public TextMeshPro TextInfo;
    public TextMeshPro DeckInfo;
    public TextMeshPro CurrentRoundInfo;
    /// <summary>
    /// The text sits at the left anchor whenever a button is visible and moves to the centre anchor
    /// when none is.
    /// </summary>
    public RectTransform TextInfoCenterPos;
    public RectTransform TextInfoLeftPos;

    [Space(20)]
    public SpriteRenderer CoinCircleRenderer;
    public GameObject CircleParticles;
    /// <summary>
    /// Kept so ResetTimer can kill and restart the countdown and RefreshText can complete it at end
    /// of turn.
    /// </summary>
    private Tween CircleRendererTween;
    private Tween CircleParticlesTween;

    [Space(20)]
	public Material AlternateBackMaterial;
	public Material AlternateBackMaterialGlow;
	public Renderer[] StaticCardDeckRenderer;

    /// <summary>
    /// Assigning the same text does nothing. A new text is set and the transform scales to 1.1 over
    /// 0.25 s and then back to 1 over another 0.25 s, so repeated refreshes with unchanged text do
    /// not restart the pulse.
    /// </summary>
    public string currentTextInfo
    {
        get
        {
            return TextInfo.text;
        }
        set
        {
            if (!TextInfo.text.Equals(value))
            {
                TextInfo.text = value;

                TextInfo.transform.DOScale(Vector3.one * 1.1f, 0.25f).OnComplete(() =>
                    {
                        TextInfo.transform.DOScale(Vector3.one, 0.25f);
                    }
                );

            }
        }
    }

    /// <summary>
    /// Applies the normal alternate back texture before the first Refresh; Renderer.materials gives
    /// per-renderer material instances, so only these renderers change.
    /// </summary>
    void Awake()
    {
        if (Singleton<GameParams>.Get.AlternativeCards)
        {
            foreach (var item in StaticCardDeckRenderer)
            {
                item.materials[0].mainTexture = AlternateBackMaterial.mainTexture;
            }
        }
    }

	// Use this for initialization
	void Start () 
    {  
        // The cutoff starts at 0.001, the same lower bound ResetTimer clamps to, and the circle
        // and its particles stay hidden until ResetTimer shows them.
        CoinCircleRenderer.material.SetFloat("_Cutoff", 0.001f);
        CircleParticles.SetActive(false);
        CoinCircleRenderer.gameObject.SetActive(false);
	}

    public void Refresh()
    {
        // All three values are evaluated over the whole command list with 0 as the second
        // argument; the village query further down passes the local player's ID there instead.
        e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        int playing_player_id = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        bool is_end = GameEngine.Get.ComputeEvents<bool>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.IsEnd);

        // Resetting everything first means each refresh starts from a blank board, and only the
        // current phase's effects and buttons are turned back on.
        CouncilFX.SetActive(false);
        ReserveFX.SetActive(false);
        ButtonPass.SetActive(false);
        ButtonPass.GetComponent<ButtonView>().SetColor(e_ButtonType.Dark);
        ButtonValidate.SetActive(false);
        foreach (var VillageFXArray in VillageFX)
        {
            VillageFXArray.SetActive(false);
        }
        foreach (var PlayerTurnFXArray in PlayerTurnFX)
        {
            PlayerTurnFXArray.SetActive(false);
        }
        // count tracks the position in PlayerView, so the PlayerTurnFX entry with the same index
        // as the playing player's view is lit; if no view matches, none is lit.
        int count = 0;
        foreach (var player_view in Singleton<GameView>.Get.PlayerView)
        {
            if(player_view.VillageView.PlayerID == playing_player_id)
            {
                PlayerTurnFX[count].SetActive(true);
                break;
            }
            count++;
        }

        int current_player_id = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        // Phase highlights only appear when the board accepts input and the local player is the
        // one to act; otherwise everything stays switched off.
        if(Singleton<GameView>.Get.isInterractable && Singleton<GameView>.Get.MainPlayerID == current_player_id)
        {
            switch (roundState)
            {
                case e_RoundState.StartTurn:
                    Singleton<GameView>.Get.HandView.HandBlueFX.Show();
                    break;
                case e_RoundState.PlayFirstCardToVillage:
                    Singleton<GameView>.Get.HandView.HandBlueFX.Show();
                    if (playing_player_id == Singleton<GameView>.Get.MainPlayerID)
                    {
                        VillageFX[0].SetActive(true);
                    }
                    else
                    {
                        VillageFX[0].SetActive(false);
                    }
                    break;
                case e_RoundState.PlayLastCardToVillage:
                    Singleton<GameView>.Get.HandView.HandBlueFX.Show();
                    if (playing_player_id == Singleton<GameView>.Get.MainPlayerID)
                    {
                        VillageFX[0].SetActive(true);
                    }
                    else
                    {
                        VillageFX[0].SetActive(false);
                    }
                    break;
                // Index 0 marks the local village, and index 1 is lit instead when the playing
                // player is someone else.
                case e_RoundState.PlayCardToVillage:
                    Singleton<GameView>.Get.HandView.HandBlueFX.Show();
                    if (playing_player_id == Singleton<GameView>.Get.MainPlayerID)
                    {
                        VillageFX[0].SetActive(true);
                        VillageFX[1].SetActive(false);
                    }
                    else
                    {
                        VillageFX[0].SetActive(false);
                        VillageFX[1].SetActive(true);
                    }
                    break;
                case e_RoundState.PlayCardToCouncil:
                    Singleton<GameView>.Get.HandView.HandBlueFX.Show();
                    CouncilFX.SetActive(true);
                    break;
                // Both buttons appear while an effect is resolving; Pass turns blue, and Validate
                // turns green only when the current effect's CheckRules accepts the present
                // selection.
                case e_RoundState.ActivateCardEffect:
                    ButtonPass.SetActive(true);
                    ButtonValidate.SetActive(true);
                    ButtonPass.GetComponent<ButtonView>().SetColor(e_ButtonType.Blue);
                    if (Singleton<GameView>.Get.CurrentEffect != null && Singleton<GameView>.Get.CurrentEffect.CheckRules())
                    {
                        ButtonValidate.GetComponent<ButtonView>().SetColor(e_ButtonType.Green);
                    }
                    else
                    {
                        ButtonValidate.GetComponent<ButtonView>().SetColor(e_ButtonType.Dark);
                    }
                    // For the Renard effect the hand highlight stays on until exactly two cards
                    // are selected, then hides.
                    if (Singleton<GameView>.Get.CurrentEffect != null && Singleton<GameView>.Get.CurrentEffect.GetEffectType() == e_Effect.Renard)
                    {
                        if(Singleton<GameView>.Get.CurrentEffect.selectedCardIDs.Count == 2)
                        {
                            Singleton<GameView>.Get.HandView.HandBlueFX.Hide();
                        }
                        else
                        {
                            Singleton<GameView>.Get.HandView.HandBlueFX.Show();
                        }
                        if (roundState != e_RoundState.ActivateCardEffect)
                        {
                            Singleton<GameView>.Get.HandView.HandBlueFX.Hide();
                        }
                    }
                    break;
                // Refilling the hand moves the highlight to the reserve. With alternative cards,
                // the deck backs also switch to the glow texture until EndTurn restores the normal
                // one.
                case e_RoundState.FillUpHand:
                    Singleton<GameView>.Get.HandView.HandBlueFX.Hide();
                    ButtonPass.SetActive(false);
                    ButtonValidate.SetActive(false);
                    ReserveFX.SetActive(true);
					if(Singleton<GameParams>.Get.AlternativeCards)
					{
						foreach (var item in StaticCardDeckRenderer)
						{
							item.materials[0].mainTexture = AlternateBackMaterialGlow.mainTexture;
						}
					}
					break;
                // If the local village has visible Blaireau cards, the extension selection panel
                // opens. Otherwise the transformation is submitted with an empty list and the
                // whole view is refreshed immediately, so play moves on without waiting for the
                // player.
                case e_RoundState.ChooseBlaireau:
                    if (current_player_id == Singleton<GameView>.Get.MainPlayerID)
                    {
                        var cardforest = GameEngine.Get.ComputeEvents<CardGroup>(Singleton<GameManager>.Get.commandList, Singleton<GameView>.Get.MainPlayerID, e_Evaluation.GetCardsInVillage);
                        if (cardforest.GetCardList()[(int)e_CardType.Blaireau].GetNbVisibleCards() > 0)
                        {
                            Singleton<GameView>.Get.ExtensionSelectionView.gameObject.SetActive(true);
                        }
                        else
                        {
                            Singleton<GameManager>.Get.TransformBlaireauInto(current_player_id, new List<Tuple<int, e_CardType>>());
                            Singleton<GameView>.Get.Refresh();
                        }
                    }
                    break;
                case e_RoundState.EndTurn:
                    ButtonPass.SetActive(false);
                    ButtonValidate.SetActive(false);
                    Singleton<GameView>.Get.HandView.HandBlueFX.Hide();
					if(Singleton<GameParams>.Get.AlternativeCards)
					{
						foreach (var item in StaticCardDeckRenderer)
						{
							item.materials[0].mainTexture = AlternateBackMaterial.mainTexture;
						}
					}
					break;
            }
        }
        // Example: in ActivateCardEffect both buttons show, so Validate goes right, Pass goes left
        // and the text stays left; in FillUpHand neither shows, so the text is centred.
        TextInfo.rectTransform.localPosition = TextInfoLeftPos.localPosition;
        if (ButtonValidate.activeSelf && ButtonPass.activeSelf)
        {
            ButtonValidate.transform.localPosition = ButtonRightPos.localPosition;
            ButtonPass.transform.localPosition = ButtonLeftPos.localPosition;
        }
        else if (ButtonValidate.activeSelf)
        {
            ButtonValidate.transform.localPosition = ButtonLeftPos.localPosition;
        }
        else if (ButtonPass.activeSelf)
        {
            ButtonPass.transform.localPosition = ButtonLeftPos.localPosition;
        }
        else
        {
            TextInfo.rectTransform.localPosition = TextInfoCenterPos.localPosition;
        }

        // Runs after the layout and may still clear the text or stop the countdown depending on
        // the phase.
        RefreshText();

        if (Singleton<GameView>.Get.isInterractable && Singleton<GameView>.Get.MainPlayerID == current_player_id)
        {
            Singleton<GameView>.Get.Next();
        }

        // The end check runs last, so clearing the text and hiding Validate override whatever the
        // phase logic set.
        if(is_end)
        {
            RefreshEnd();
        }
    }

    /// <summary>
    /// Clearing through currentTextInfo uses its change check, so text that is already empty does
    /// not pulse.
    /// </summary>
    private void RefreshEnd()
    {
        currentTextInfo = string.Empty;
        Singleton<GameView>.Get.HandView.HandBlueFX.Hide();
        ButtonValidate.SetActive(false);
    }

    /// <summary>
    /// Re-evaluates round state and player itself instead of taking them from Refresh, so it can
    /// also be called on its own.
    /// </summary>
    public void RefreshText()
    {
        e_RoundState roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        int playin_player_id = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
        
        int currentRound = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRound);
        int maxround = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.MaxRound);
        // The counter reads the current round over MaxRound minus one, with the second part at 60%
        // size; for example, round 3 with MaxRound 8 shows 3/7. The text is only reassigned when
        // it differs.
        string curroundtext1rndLeft = currentRound + "<size=60%>/" + (maxround - 1) + " </size>";
        string curroundtext = currentRound + "<size=60%>/" + (maxround - 1) + " </size>";
        if (currentRound < maxround - 1)
        {
            if (!CurrentRoundInfo.text.Equals(curroundtext1rndLeft))
            {
                CurrentRoundInfo.text = curroundtext1rndLeft;
            }
        }
        else
        {
            if (!CurrentRoundInfo.text.Equals(curroundtext))
            {
                CurrentRoundInfo.text = curroundtext;
            }
        }

        // On another player's turn, the text names that player by indexing PlayerView with the
        // player ID; without PlayReal, every "IA" is removed from the pseudo and the localized AI
        // label is put in front.
        if (playin_player_id != Singleton<GameView>.Get.MainPlayerID)
        {
            if (Singleton<GameParams>.Get.UsePlayReal)
            {
                currentTextInfo = ScriptLocalization.Get("CAT_GAME/TURN_OF") + " " + Singleton<GameView>.Get.PlayerView[playin_player_id].PlayerPseudo;
            }
            else
            {
                currentTextInfo = ScriptLocalization.Get("CAT_GAME/TURN_OF") + " " + ScriptLocalization.Get("CAT_GAME/IA") + " " + Singleton<GameView>.Get.PlayerView[playin_player_id].PlayerPseudo.Replace("IA", string.Empty);
            }
        }
        else
        {
            switch (roundState)
            {
                case e_RoundState.StartTurn:
                    currentTextInfo = ScriptLocalization.Get("CAT_GAME/START_TURN");
                    break;
                case e_RoundState.PlayFirstCardToVillage:
                    currentTextInfo = ScriptLocalization.Get("CAT_GAME/PLAY_FIRST_CARD");
                    break;
                case e_RoundState.PlayLastCardToVillage:
                    currentTextInfo = ScriptLocalization.Get("CAT_GAME/PLAY_LAST_CARD");
                    break;
                case e_RoundState.PlayCardToVillage:
                    currentTextInfo = ScriptLocalization.Get("CAT_GAME/PLAY_VILLAGE_CARD");
                    break;
                case e_RoundState.PlayCardToCouncil:
                    currentTextInfo = ScriptLocalization.Get("CAT_GAME/PLAY_COUNCIL_CARD");
                    break;
                // The effect type is cast to a card type to find the card data whose
                // CardEffectInfos key holds the instruction; with no current effect, the previous
                // text stays.
                case e_RoundState.ActivateCardEffect:
                    if (Singleton<GameView>.Get.CurrentEffect != null)
                    {
                        currentTextInfo = ScriptLocalization.Get(Singleton<GameView>.Get.GetCardData((e_CardType)Singleton<GameView>.Get.CurrentEffect.GetEffectType()).CardEffectInfos);
                    }
                    Singleton<GameView>.Get.HandView.HandBlueFX.Hide();
                    break;
                case e_RoundState.FillUpHand:
                    currentTextInfo = ScriptLocalization.Get("CAT_GAME/FILL_UP_HAND");
                    Singleton<GameView>.Get.HandView.HandBlueFX.Hide();
                    break;
                case e_RoundState.EndTurn:
                    currentTextInfo = ScriptLocalization.Get("CAT_GAME/FINISH_TURN");
                    Singleton<GameView>.Get.HandView.HandBlueFX.Hide();
                    // Completing the tweens jumps the countdown to its end state before the circle
                    // and particles are hidden.
                    CircleRendererTween.Complete();
                    CircleParticlesTween.Complete();
                    CircleParticles.SetActive(false);
                    CoinCircleRenderer.gameObject.SetActive(false);
                    break;
            }
            // In tutorial mode only effect instructions survive, and a non-interactive board
            // clears every text; both checks come after the switch so they override it.
            if (Singleton<GameParams>.Get.UseTutorial && roundState != e_RoundState.ActivateCardEffect)
            {
                currentTextInfo = string.Empty;
            }
            if (!Singleton<GameView>.Get.isInterractable)
            {
                currentTextInfo = string.Empty;
            }
        }
    }

    /// <summary>
    /// Shown only when GameManager reports PlayReal use. Old tweens are killed, then the start
    /// cutoff and rotation are set from the fraction RemainingTime / TotalTime. Both tweens then
    /// run linearly for RemainingTime divided by 1000 seconds, so RemainingTime is read as
    /// milliseconds. Example: a fraction of 0.5 gives a cutoff of 0.5 and a z angle of -180.
    /// </summary>
    public void ResetTimer()
    {
        if (!Singleton<GameManager>.Get.IsUsingPlayReal())
        {
            CircleParticles.SetActive(false);
            CoinCircleRenderer.gameObject.SetActive(false);
        }
        else
        {
            CircleParticles.SetActive(true);
            CoinCircleRenderer.gameObject.SetActive(true);
            CircleRendererTween.Kill();
            CircleParticlesTween.Kill();
            // The clamp keeps the cutoff between 0.001 and 1 even if the remaining time exceeds
            // the total or drops below zero.
            CoinCircleRenderer.material.SetFloat("_Cutoff", Mathf.Clamp(1f - (Singleton<GameView>.Get.RemainingTime / Singleton<GameView>.Get.TotalTime), 0.001f, 1f));
            CircleParticles.transform.localEulerAngles = new Vector3(0, 180, -360f * (Singleton<GameView>.Get.RemainingTime / Singleton<GameView>.Get.TotalTime));
            CircleRendererTween = CoinCircleRenderer.material.DOFloat(1f, "_Cutoff", Singleton<GameView>.Get.RemainingTime / 1000f).SetEase(Ease.Linear);
            CircleParticlesTween = CircleParticles.transform.DOLocalRotate(new Vector3(0, 180, 360), Singleton<GameView>.Get.RemainingTime / 1000f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        }
    }
}
