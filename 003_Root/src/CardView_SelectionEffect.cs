/*
 * Drives the highlight, dimming and selection of one 3D card. Hover, press and exit events come
 * from the mouse callbacks, or from canceled touches in Update; they pass a tutorial gate and then
 * branch on whether the card sits on the extension selection screen or on the board. On the board
 * they also depend on the current round state. RefreshCard_Outline_Lock tints the card renderers
 * and shows, hides or recolours the outline. OnEnable and OnDisable reset the tint, transform,
 * flags and labels so the same object can be enabled again for another card.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CardView_SelectionEffect : MonoBehaviour
{
    /// <summary>
    /// Cleared in OnDisable, so it must be assigned again before any press or UpdateProtectionLabel
    /// call; DrawCardInfoView does this right after spawning a card.
    /// </summary>
    public Card Card;
    /// <summary>
    /// isReady gates board presses: OnEnable sets it and the first accepted press during
    /// ActivateCardEffect clears it, so only one press counts per enable.
    /// </summary>
    public bool isSelected, isLocked, isReady, IsExtensionSelection;
    [Space(20)]
    public e_OutlineType OutlineType;
    public GameObject Outline;
    /// <summary>
    /// Indexed by (int)OutlineType, so it needs a material for every outline type used here: Blue,
    /// Green and Red.
    /// </summary>
    public Material[] OutlineMat;
    public Renderer OutlineRenderer;

    [Space(20)]
    public GameObject[] ProtectionLabel;

    [Space(20)]
    public List<Renderer> RendererList;

    [Space(20)]
    private Vector3 baseScale;

    [Space(20)]
    public Material AlternateMaterial, AlternateBackMaterial;
    public Renderer CardRenderer;

    public void Awake()
    {
        baseScale = transform.localScale;
        // Slot 0 of CardRenderer takes the back texture and slot 1 the front texture, so the
        // renderer needs at least two materials.
        if (Singleton<GameParams>.Get.AlternativeCards == true)
        {
            CardRenderer.materials[0].mainTexture = AlternateBackMaterial.mainTexture;
            CardRenderer.materials[1].mainTexture = AlternateMaterial.mainTexture;
        }
    }

    private void OnEnable()
    {
        foreach (Renderer rend in RendererList)
        {
            foreach (Material mat in rend.materials)
            {
                // Zero duration snaps the tint back to full white at once, undoing any dimming
                // left from the previous use.
                mat.DOColor(Color.white, 0);
            }
        }

        OutlineType = e_OutlineType.Blue;
        // Starting from a known type keeps the change check in RefreshCard_Outline_Lock in step
        // with the material actually shown.
        OutlineRenderer.material = OutlineMat[(int)OutlineType];

        isReady = true;
    }

    private void OnMouseDown()
    {
        // With no active touch, a press or enter runs the exit path instead, so hovering and
        // selecting only happen through touch input.
        if (Input.touchCount <= 0)
        {
            OnMouseExit();
            return;
        }

        if (Singleton<GameParams>.Get.UseTutorial == true)
        {
            if (ActionTutoAllowed())
            {
                OnMouseDownGame();
            }
        }
        else
        {
            OnMouseDownGame();
        }
    }

    private void OnMouseEnter()
    {
        if (Input.touchCount <= 0)
        {
            OnMouseExit();
            return;
        }

        if (Singleton<GameParams>.Get.UseTutorial == true)
        {
            if (ActionTutoAllowed())
            {
                OnMouseEnterGame();
            }
        }
        else
        {
            OnMouseEnterGame();
        }
    }

    private void OnMouseExit()
    {
        if (Singleton<GameParams>.Get.UseTutorial == true)
        {
            if (ActionTutoAllowed())
            {
                OnMouseExitGame();
            }
        }
        else
        {
            OnMouseExitGame();
        }
    }

    void Update()
    {
        // Each frame, any canceled touch runs the exit path so the highlight does not stay on.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Canceled)
            {
                OnMouseExit();
            }
        }
    }

    private bool ActionTutoAllowed()
    {
        if (Singleton<TutoPhaseManager>.Get.ActionsAreFree() == true)
        {
            return true;
        }

        // Example: while the tutorial step waits for SelectCard on one card type, only cards of
        // that type react; other cards, or any card during a different action, are refused.
        if (Singleton<TutoPhaseManager>.Get.WhichCardNeeded() == Card.CardType &&
            Singleton<TutoPhaseManager>.Get.WhichActionNeeded() == e_ActionToDo.SelectCard)
            return true;
        else
            return false;
    }

    private void OnMouseEnterGame()
    {
        if (IsExtensionSelection == true)
        {
            if (Card.CardType != e_CardType.Blaireau &&
                isLocked == false)
            {
                RefreshCard_Outline_Lock(true, e_OutlineType.Green, false);
            }
        }
        else
        {
            // Recomputed from the command list on every event. Board hover only changes anything
            // while the round is in ActivateCardEffect.
            e_RoundState tmp_roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
            if (tmp_roundState == e_RoundState.ActivateCardEffect)
            {
                if (isLocked == true)
                {
                    RefreshCard_Outline_Lock(false, e_OutlineType.Red, true);
                }
                else
                {
                    if (isSelected == true)
                    {
                        RefreshCard_Outline_Lock(true, e_OutlineType.Green, false);
                    }
                    else
                    {
                        RefreshCard_Outline_Lock(true, e_OutlineType.Blue, false);
                    }
                }
            }
        }
    }

    private void OnMouseDownGame()
    {
        if (IsExtensionSelection == true &&
            isLocked == false)
        {
            if (Card.CardType != e_CardType.Blaireau)
            {
                Singleton<ExtensionSelectionView>.Get.SelectCard(this);
            }
        }
        else
        {
            e_RoundState tmp_roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
            if (tmp_roundState == e_RoundState.ActivateCardEffect)
            {
                if (isLocked == true)
                {
                    return;
                }

                if (isReady == true)
                {
                    // Cleared before the effect check, so even a press on a card the effect does
                    // not need uses up this card's press until it is enabled again.
                    isReady = false;
                    if (Singleton<GameView>.Get.CurrentEffect != null &&
                        Singleton<GameView>.Get.CurrentEffect.GetNeeded(Card) == true)
                    {
                        isSelected = true;
                        Singleton<GameView>.Get.TokenExpandView.HideCards(Card.CardID);
                        if (Singleton<GameParams>.Get.UseTutorial == true)
                        {
                            Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.SelectCard, Card.CardType);
                        }
                    }
                    Singleton<GameView>.Get.Refresh();
                }
            }
            else if (tmp_roundState == e_RoundState.FillUpHand)
            {
                // During FillUpHand a press on a card asks the draw overlay to close;
                // DrawCardInfoView.Hide may refuse.
                Singleton<GameView>.Get.DrawCardInfoView.Hide();
            }
        }
    }

    private void OnMouseExitGame()
    {
        if (IsExtensionSelection == true)
        {
            if (Card.CardType != e_CardType.Blaireau &&
                isLocked == false)
            {
                if (isSelected == false)
                {
                    RefreshCard_Outline_Lock(true, e_OutlineType.Blue, false);
                }
                else
                {
                    RefreshCard_Outline_Lock(true, e_OutlineType.Green, false);
                }
            }
        }
        else
        {
            e_RoundState tmp_roundState = GameEngine.Get.ComputeEvents<e_RoundState>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentRoundState);
            if (tmp_roundState == e_RoundState.ActivateCardEffect)
            {
                if (isLocked == true)
                {
                    RefreshCard_Outline_Lock(false, e_OutlineType.Red, true);
                }
                else
                {
                    if (isSelected == true)
                    {
                        RefreshCard_Outline_Lock(true, e_OutlineType.Green, false);
                    }
                    else
                    {
                        // Unlike hover-enter, leaving an unselected, unlocked card hides its
                        // outline instead of showing it blue.
                        RefreshCard_Outline_Lock(false, e_OutlineType.Blue, false);
                    }
                }
            }
        }
    }

    public void RefreshCard_Outline_Lock(bool _displayOutline, e_OutlineType _outlineType, bool _isLocked)
    {
        // Color.white * 0.4f scales alpha as well, to 0.4. The outline is left in whatever state
        // it already had.
        if (_isLocked == true)
        {
            foreach (Renderer rend in RendererList)
            {
                foreach (Material mat in rend.materials)
                {
                    mat.DOColor(Color.white * 0.4f, 1);
                }
            }
        }
        else
        {
            foreach (Renderer rend in RendererList)
            {
                foreach (Material mat in rend.materials)
                {
                    mat.DOColor(Color.white, 1);
                }
            }


            if (_displayOutline == true)
            {
                // The material is swapped only when the type changes, so repeated calls with the
                // same type just show the outline.
                if (OutlineType != _outlineType)
                {
                    OutlineType = _outlineType;
                    OutlineRenderer.material = OutlineMat[(int)OutlineType];
                }
                Outline.SetActive(true);
            }
            else
            {
                Outline.SetActive(false);
            }
        }
    }

    public void UpdateProtectionLabel()
    {
        if (Card.CardType == e_CardType.Blaireau &&
            Card.Effect != null)
        {
            // The effect's ProtectedType picks the label; for example, a protected type with enum
            // value 2 switches on ProtectionLabel[2].
            BlaireauEffect tmp_bEffect = Card.Effect as BlaireauEffect;
            e_CardType tmp_type = tmp_bEffect.ProtectedType;

            ProtectionLabel[(int)tmp_type].SetActive(true);
        }
    }

    public void OnDisable()
    {
        // baseScale is the scale captured in Awake, before any tween changed it.
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = baseScale;

        // Restores full tint through a one-second tween and hides the outline. isReady is left for
        // OnEnable to set.
        RefreshCard_Outline_Lock(false, e_OutlineType.Blue, false);
        Card = null;
        isSelected = false;
        isLocked = false;
        GetComponent<BoxCollider>().enabled = true;

        foreach (GameObject go in ProtectionLabel)
        {
            go.SetActive(false);
        }
    }
}
