/*
 * Shows one player's village as tokens, one per card type, and keeps them in step with the game
 * engine. RefreshCardGroup asks the engine for the village's cards and compares them with the
 * group it last showed. It removes tokens for types that are gone, with fly-out animations during
 * a hand refill under the Ours effect, and creates tokens for new cards through CreateToken before
 * calling Refresh. Refresh lays out one anchor transform per token with RefreshAnchorsPosition,
 * then tweens each token onto its anchor in sorted type order with RefreshTokensPosition.
 * RefreshTokens separately sets each token's highlight and selectability from the active card
 * effect. TokenObjects, sortedTokenType and AnchorPoints move together: adding or removing a token
 * adds or removes one entry in all three.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Duplicates of a type share one token whose view receives that type's whole card list; a second
/// object of a type only exists while it flies in as the temporary token.
/// </summary>
public class VillageView : MonoBehaviour
{
    /// <summary>
    /// Seat whose village cards are requested from the engine in RefreshCardGroup, and which is
    /// compared with GameView.Get.MainPlayerID in RefreshTokens to tell the local player's village
    /// from the others.
    /// </summary>
    public int PlayerID;
    /// <summary>
    /// Chooses the prefab set in CreateToken, the layout in RefreshAnchorsPosition and the lift
    /// offsets in BounceTween; DOWN and UP lay tokens out in a row, LEFT and RIGHT in a column.
    /// </summary>
    public e_VillagePosition VillagePosition;
    public e_CarpetColor eCarpetColor;
    public Renderer CarpetRenderer;
    /// <summary>
    /// Indexed by the e_CarpetColor value in UpdateCarpetColor, so its order must follow that enum.
    /// </summary>
    [Space(20)] public Texture[] CarpetTextures;
    /// <summary>
    /// One anchor per token currently in TokenObjects; anchors are interchangeable because
    /// RefreshAnchorsPosition recomputes every position from its list index.
    /// </summary>
    public List<Transform> AnchorPoints;
    /// <summary>
    /// Indexed by (int)CardType; a null slot means the village shows no token of that type.
    /// </summary>
    public GameObject[] TokenObjects;
    /// <summary>
    /// Types that currently have a token, sorted before layout so the order on the carpet follows
    /// CardTypeComparer rather than arrival order.
    /// </summary>
    private List<e_CardType> sortedTokenType;
    /// <summary>
    /// Distance between neighbouring anchor centres along the row or column.
    /// </summary>
    [Space(20)] public float SpaceBetween = 0.15f;
    /// <summary>
    /// Extra token for a duplicate card while it flies onto the existing token of its type;
    /// CreateToken only sets it while it is null, and DestroyTempToken clears it when its tween
    /// ends.
    /// </summary>
    public GameObject TempTokenObject;
    public Transform TempTokenObjectAnchor;
    public e_CardType TempTokenType;
    /// <summary>
    /// Group last shown; RefreshCardGroup compares the engine's new group with it and then replaces
    /// it.
    /// </summary>
    [Space(20)] private CardGroup currentCardGroup;

    /// <summary>
    /// Cleared by Refresh and set again when a token finishes rotating onto its anchor.
    /// </summary>
    [Space(20)] public bool isReady;

    private void Awake()
    {
        // Seven slots indexed by (int)CardType, which CreateToken, RefreshCardGroup and
        // DestroyTempToken all rely on.
        TokenObjects = new GameObject[7];
        sortedTokenType = new List<e_CardType>(7);
        // Starts empty, so the first RefreshCardGroup treats every card from the engine as new.
        currentCardGroup = new CardGroup();
    }

    /// <summary>
    /// Forwards to CreateToken; emptyVillage is true when the village had no tokens at the start of
    /// the current refresh.
    /// </summary>
    public void AddToken(Card _card, bool emptyVillage = false)
    {
        CreateToken(_card, emptyVillage);
    }

    /// <summary>
    /// Builds a token object for one card, files it under its type or keeps it as the temporary
    /// token, and places it where the card is coming from so that RefreshTokensPosition can tween
    /// it onto its anchor.
    /// </summary>
    public void CreateToken(Card _card, bool emptyVillage = false)
    {
        // The round state picks the start position below; the engine's current player decides
        // whether a glow marks the arrival.
        e_RoundState currentState =
            GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        int mainPlayerID = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0,
            e_Evaluation.CurrentPlayerID);


        if (TokenObjects.Length > 7)
        {
            Debug.LogWarning("Too many tokens : " + TokenObjects.Length);
            return;
        }

        SoundManager.Get.PlaySound(e_Sound.ClickCardPlayDraw);
        GameObject go;
        // The UP village uses its own prefab set; every other position uses TokenPrefabs.
        if (VillagePosition == e_VillagePosition.DOWN)
            go = PoolSystem.Get.Instantiate(PoolSystem.Get.TokenPrefabs[(int)_card.CardType]);
        else if (VillagePosition == e_VillagePosition.UP)
            go = PoolSystem.Get.Instantiate(PoolSystem.Get.TokenPrefabsUp[(int)_card.CardType]);
        else if (VillagePosition == e_VillagePosition.LEFT)
            go = PoolSystem.Get.Instantiate(PoolSystem.Get.TokenPrefabs[(int)_card.CardType]);
        else if (VillagePosition == e_VillagePosition.RIGHT)
            go = PoolSystem.Get.Instantiate(PoolSystem.Get.TokenPrefabs[(int)_card.CardType]);
        else
            go = PoolSystem.Get.Instantiate(PoolSystem.Get.TokenPrefabs[(int)_card.CardType]);


        var tokenView = go.GetComponent<TokenView>();
        tokenView.card = _card;
        tokenView.villageView = this;
        // When called from RefreshCardGroup, currentCardGroup still holds the previous group here;
        // the refresh pass there calls RefreshView again with the new group.
        tokenView.RefreshView(currentCardGroup.CardListTab[(int)_card.CardType]);

        // First card of this type: the object becomes the type's token and gets a new anchor,
        // which Refresh positions later.
        if (TokenObjects[(int)_card.CardType] == null)
        {
            AddAnchorPoint();
            TokenObjects[(int)_card.CardType] = go;
            sortedTokenType.Add(_card.CardType);
        }
        else
        {
            // A duplicate arriving in a non-empty village flies in as a temporary token and merges
            // into the existing one; only one temporary token is held, so a further duplicate
            // while one is held is discarded like below.
            if (!emptyVillage && TempTokenObject == null)
            {
                TempTokenObject = go;
                TempTokenType = _card.CardType;
                TempTokenObjectAnchor = TokenObjects[(int)_card.CardType].transform;
            }
            else
            {
                // When the village was empty at the start of the refresh, a second card of the
                // same type needs no arrival animation, so the extra object is discarded at once.
                // The same holds while a temporary token is already held.
                Destroy(go);
            }
        }

        // Starting scale only; the tweens in RefreshTokensPosition bring it to the anchor scale.
        go.transform.localScale = Vector3.one * 0.9f;
        // During a hand refill the token starts where the card came from, which depends on the
        // active effect; otherwise it starts at the point where the last click was released.
        if (currentState == e_RoundState.FillUpHand)
        {
            if (GameView.Get.CurrentEffect != null &&
                GameView.Get.CurrentEffect.GetEffectType() == e_Effect.Ours)
            {
                // Ours: the card arrives from the reserve, so the token pops out of the replace
                // anchor, growing from zero to full scale in 0.1 s.
                go.transform.position = GameView.Get.ReserveView.ReplaceAnchor.position;

                go.transform.localEulerAngles = GameView.Get.ReserveView.ReplaceAnchor.localEulerAngles;

                go.transform.localScale = Vector3.zero;
                go.transform.DOScale(Vector3.one, 0.1f);
            }
            else if (GameView.Get.CurrentEffect != null &&
                     GameView.Get.CurrentEffect.GetEffectType() == e_Effect.Lynx)
            {
                // Lynx: start on whichever of the first two selected cards belongs to another
                // player; if neither qualifies, the position is left as instantiated. These
                // branches read indexes 0 and 1, so GameView.Get.SelectedCard must hold at least
                // two entries.
                if (GameView.Get.SelectedCard[0].PlayerID != PlayerID &&
                    GameView.Get.SelectedCard[0].anchorTransform != null)
                    go.transform.position = GameView.Get.SelectedCard[0].anchorTransform.position -
                                            Vector3.forward * 0.01f;
                else if (GameView.Get.SelectedCard[1].PlayerID != PlayerID &&
                         GameView.Get.SelectedCard[1].anchorTransform != null)
                    go.transform.position = GameView.Get.SelectedCard[1].anchorTransform.position -
                                            Vector3.forward * 0.01f;
            }
            else if (GameView.Get.CurrentEffect != null &&
                     GameView.Get.CurrentEffect.GetEffectType() == e_Effect.Renard)
            {
                // Renard: start on the selected card that sits in the council.
                if (GameView.Get.SelectedCard[0].boardPlace == e_BoardPlace.Council &&
                    GameView.Get.SelectedCard[0].anchorTransform != null)
                    go.transform.position = GameView.Get.SelectedCard[0].anchorTransform.position -
                                            Vector3.forward * 0.01f;
                else if (GameView.Get.SelectedCard[1].boardPlace == e_BoardPlace.Council &&
                         GameView.Get.SelectedCard[1].anchorTransform != null)
                    go.transform.position = GameView.Get.SelectedCard[1].anchorTransform.position -
                                            Vector3.forward * 0.01f;
            }
            else
            {
                // Any other effect: start on the first selected card that is not in a village.
                // Each start point is shifted 0.01 toward negative z from the card's anchor.
                if (GameView.Get.SelectedCard[0].boardPlace != e_BoardPlace.Village &&
                    GameView.Get.SelectedCard[0].anchorTransform != null)
                    go.transform.position = GameView.Get.SelectedCard[0].anchorTransform.position -
                                            Vector3.forward * 0.01f;
                else if (GameView.Get.SelectedCard[1].boardPlace != e_BoardPlace.Village &&
                         GameView.Get.SelectedCard[1].anchorTransform != null)
                    go.transform.position = GameView.Get.SelectedCard[1].anchorTransform.position -
                                            Vector3.forward * 0.01f;
            }
        }
        else
        {
            // Outside a refill the card was just dropped, so the token starts at the release
            // point.
            go.transform.position = GameView.Get.ReleaseClickPosition - Vector3.forward * 0.01f;
        }

        // Outside hand refills, a glow is spawned just behind the token's start when the engine's
        // current player is not GameView's main player.
        if (GameView.Get.MainPlayerID != mainPlayerID && currentState != e_RoundState.FillUpHand)
        {
            var glow = PoolSystem.Get.Instantiate(PoolSystem.Get.GlowTransformPrefab);
            glow.transform.position = go.transform.position - Vector3.forward * 0.01f;
            glow.transform.eulerAngles = go.transform.eulerAngles;
            glow.GetComponent<GlowTransformView>().SetGlowTransformState(e_GlowTransformState.High);
        }

        // SetParent keeps the world position set above, so the local tweens in
        // RefreshTokensPosition start from it.
        go.transform.SetParent(gameObject.transform);
    }

    public void Refresh()
    {
        // Anchors must be laid out before tokens are tweened to them; isReady stays false until a
        // token finishes its rotation tween.
        isReady = false;
        RefreshAnchorsPosition();
        RefreshTokensPosition();
    }

    public void RefreshAnchorsPosition()
    {
        // No tokens means there are no anchors to lay out.
        if (AnchorPoints.Count == 0)
        {
            return;
        }

        //reset all anchors position
        foreach (var anchorPoint in AnchorPoints)
        {
            // Rotation is reset as well as position because right and up below are world-space
            // axes of each anchor. With zero local rotation they follow the village's own axes, so
            // repeated calls do not build on the previous tilt.
            anchorPoint.localPosition = Vector3.zero;
            anchorPoint.localEulerAngles = Vector3.zero;
        }

        for (var index = 0; index < AnchorPoints.Count; index++)
        {
            if (VillagePosition == e_VillagePosition.DOWN)
            {
                // Row layout: index * SpaceBetween minus half the row span centres the row. With 3
                // anchors and 0.15 the offsets are -0.15, 0 and 0.15.
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition +
                                                    AnchorPoints[index].right * index * SpaceBetween;
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition -
                                                    AnchorPoints[index].right * (AnchorPoints.Count - 1) * SpaceBetween /
                                                    2;
                // Tilt and scale are set after the offsets, so they do not change the axes used
                // above.
                AnchorPoints[index].localEulerAngles = new Vector3(-10, 5, 0);
                AnchorPoints[index].localScale = new Vector3(0.77f, 0.75f, 0.75f);
            }
            else if (VillagePosition == e_VillagePosition.UP)
            {
                // Same centred row as DOWN with a larger scale.
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition +
                                                    AnchorPoints[index].right * index * SpaceBetween;
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition -
                                                    AnchorPoints[index].right * (AnchorPoints.Count - 1) * SpaceBetween /
                                                    2;
                AnchorPoints[index].localEulerAngles = new Vector3(-10, 5, 0);
                AnchorPoints[index].localScale = new Vector3(0.83f, 0.8f, 0.8f);
            }
            else if (VillagePosition == e_VillagePosition.LEFT)
            {
                // Column layout: a small sideways step of (Count - index) * 0.01 staggers the
                // column, giving 0.03, 0.02 and 0.01 for 3 anchors. The up offsets centre the
                // column the same way the rows are centred.
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition +
                                                    AnchorPoints[index].right * (AnchorPoints.Count - index) * 0.01f;
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition +
                                                    AnchorPoints[index].up * index * SpaceBetween;
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition -
                                                    AnchorPoints[index].up * (AnchorPoints.Count - 1) *
                                                    SpaceBetween / 2;
                AnchorPoints[index].localEulerAngles = new Vector3(-10, 0, 0);
                AnchorPoints[index].localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            else if (VillagePosition == e_VillagePosition.RIGHT)
            {
                // Mirror of LEFT: the sideways step goes the other way.
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition -
                                                    AnchorPoints[index].right * (AnchorPoints.Count - index) * 0.01f;
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition +
                                                    AnchorPoints[index].up * index * SpaceBetween;
                AnchorPoints[index].localPosition = AnchorPoints[index].localPosition -
                                                    AnchorPoints[index].up * (AnchorPoints.Count - 1) *
                                                    SpaceBetween / 2;
                AnchorPoints[index].localEulerAngles = new Vector3(-10, 0, 0);
                AnchorPoints[index].localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
        }
    }

    /// <summary>
    /// Gives the nth existing token in sorted type order AnchorPoints[n] and tweens it there over
    /// one second.
    /// </summary>
    public void RefreshTokensPosition()
    {
        var currentState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0,
            e_Evaluation.CurrentRoundState);
        var indexAnchor = 0;
        var indexTemp = 0;
        var comparer = new CardTypeComparer();
        // Sorting before assigning indexes keeps the order on the carpet independent of the order
        // in which cards arrived.
        sortedTokenType.Sort(comparer);
        foreach (var cardType in sortedTokenType)
        {
            var currentGameObject = TokenObjects[(int)cardType];
            if (currentGameObject != null)
            {
                var tokenView = currentGameObject.GetComponent<TokenView>();
                // Remembers which anchor the temporary token's type lands on, so the flying token
                // is sent to the same spot.
                if (TempTokenObject != null && tokenView.card.CardType == TempTokenObject.GetComponent<TokenView>().card.CardType)
                {
                    indexTemp = indexAnchor;
                }

                // Selections only survive while a card effect is being activated; in any other
                // state every token is deselected and its bounce is stopped.
                if (currentState != e_RoundState.ActivateCardEffect)
                {
                    tokenView.isSelected = false;
                    tokenView.Sequence.Kill(false);
                }

                // A selected token grows to 1.2 times its anchor scale and starts a bounce if it
                // has no sequence yet.
                if (tokenView.isSelected)
                {
                    currentGameObject.transform.DOScale(AnchorPoints[indexAnchor].localScale * 1.2f, 0.75f)
                        .SetEase(Ease.InOutExpo);

                    if (tokenView.Sequence == null)
                    {
                        BounceTween(currentGameObject, indexAnchor, tokenView);
                    }
                }
                else
                {
                    // Deselected tokens stop bouncing: Complete then Kill ends the loop before the
                    // token moves back onto its anchor.
                    tokenView.Sequence.Complete();
                    tokenView.Sequence.Kill(false);
                    tokenView.Sequence = null;

                    currentGameObject.transform.DOLocalMove(AnchorPoints[indexAnchor].localPosition, 1)
                        .SetEase(Ease.InOutExpo);
                    currentGameObject.transform.DOScale(AnchorPoints[indexAnchor].localScale, 1).SetEase(Ease.InOutExpo);
                }


                // Rotation runs for every token, and the first completed rotation sets isReady.
                currentGameObject.transform.DOLocalRotate(AnchorPoints[indexAnchor].localEulerAngles, 1)
                    .SetEase(Ease.Linear)
                    .OnComplete(() => { isReady = true; });
                indexAnchor++;
            }
        }

        // The temporary token flies to the anchor of the token it duplicates and is removed on
        // arrival, when DestroyTempToken updates that token's card list.
        if (TempTokenObject != null)
        {
            TempTokenObject.transform.DOLocalMove(AnchorPoints[indexTemp].localPosition, 1).SetEase(Ease.InOutExpo);
            TempTokenObject.transform.DOScale(AnchorPoints[indexTemp].localScale, 1).SetEase(Ease.InOutExpo);
            TempTokenObject.transform.DOLocalRotate(AnchorPoints[indexTemp].localEulerAngles, 1).SetEase(Ease.InOutExpo)
                .OnComplete(() => { DestroyTempToken(); });
        }
    }

    /// <summary>
    /// Snaps the token to its anchor, enlarges it, and lifts it over 0.75 s by an offset that
    /// depends on the village position. It then starts an endless yoyo on local z.
    /// </summary>
    private void BounceTween(GameObject go, int i, TokenView tokenView)
    {
        // Any running sequence is ended first, so an older bounce does not keep running beside the
        // new one.
        tokenView.Sequence.Complete();
        tokenView.Sequence.Kill(false);
        tokenView.Sequence = null;
        go.transform.localPosition = AnchorPoints[i].localPosition;
        go.transform.DOScale(AnchorPoints[i].localScale * 1.2f, 0.75f).SetEase(Ease.InOutExpo);
        if (VillagePosition == e_VillagePosition.DOWN)
        {
            go.transform.DOLocalMove(AnchorPoints[i].localPosition + new Vector3(-0, 0, -0.05f), 0.75f)
                .SetEase(Ease.InOutExpo).OnComplete(() =>
                {
                    tokenView.Sequence.Kill(false);
                    // DOLocalMoveZ takes an absolute local z, so the loop swings between the
                    // lifted z and -0.1, 0.5 s each way, until it is killed.
                    tokenView.Sequence = DOTween.Sequence().SetLoops(-1, LoopType.Yoyo).Append(
                        go.transform.DOLocalMoveZ(-0.1f, 0.5f)
                            .SetEase(Ease.InOutSine)
                    );
                });
        }
        else if (VillagePosition == e_VillagePosition.UP)
        {
            // UP lifts by 0.05 on both y and z and bounces toward z -0.075.
            go.transform.DOLocalMove(AnchorPoints[i].localPosition + new Vector3(-0, -0.05f, -0.05f), 0.75f)
                .SetEase(Ease.InOutExpo).OnComplete(() =>
                {
                    tokenView.Sequence.Kill(false);
                    tokenView.Sequence = DOTween.Sequence().SetLoops(-1, LoopType.Yoyo).Append(
                        go.transform.DOLocalMoveZ(-0.075f, 0.5f)
                            .SetEase(Ease.InOutSine)
                    );
                });
        }
        else if (VillagePosition == e_VillagePosition.LEFT)
        {
            // LEFT lifts by +0.055 on x and RIGHT by -0.055, both 0.03 toward negative z, and both
            // bounce toward z -0.05.
            go.transform.DOLocalMove(
                    AnchorPoints[i].localPosition + new Vector3(0.055f, 0, -0.03f),
                    0.75f)
                .SetEase(Ease.InOutExpo).OnComplete(() =>
                {
                    tokenView.Sequence.Kill(false);
                    tokenView.Sequence = DOTween.Sequence().SetLoops(-1, LoopType.Yoyo).Append(
                        go.transform.DOLocalMoveZ(-0.05f, 0.5f)
                            .SetEase(Ease.InOutSine)
                    );
                });
        }
        else if (VillagePosition == e_VillagePosition.RIGHT)
        {
            go.transform.DOLocalMove(
                    AnchorPoints[i].localPosition + new Vector3(-0.055f, 0, -0.03f),
                    0.75f)
                .SetEase(Ease.InOutExpo).OnComplete(() =>
                {
                    tokenView.Sequence.Kill(false);
                    tokenView.Sequence = DOTween.Sequence().SetLoops(-1, LoopType.Yoyo).Append(
                        go.transform.DOLocalMoveZ(-0.05f, 0.5f)
                            .SetEase(Ease.InOutSine)
                    );
                });
        }
    }

    /// <summary>
    /// Runs when the temporary token reaches its anchor. The existing token of that type gets the
    /// card list of the current group, the temporary object goes back through PoolSystem, and the
    /// field is cleared so the next duplicate can fly in.
    /// </summary>
    private void DestroyTempToken()
    {
        TokenObjects[(int)TempTokenType].GetComponent<TokenView>()
            .RefreshView(currentCardGroup.CardListTab[(int)TempTokenType]);
        PoolSystem.Get.Destroy(TempTokenObject);
        TempTokenObject = null;
    }

    /// <summary>
    /// Brings the village in line with the engine in three passes (remove, add, refresh views) and
    /// then lays everything out again with Refresh.
    /// </summary>
    public void RefreshCardGroup()
    {
        var newGroup =
            GameEngine.Get.ComputeEvents<CardGroup>(GameManager.Get.commandList, PlayerID,
                e_Evaluation.GetCardsInVillage);
        var currentState =
            GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        int mainPlayerID = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0,
            e_Evaluation.CurrentPlayerID);
        // Computed before the remove pass, so AddToken knows whether the village was empty when
        // this refresh began; in that case duplicate cards get no fly-in token.
        var villageEmpty = TokenObjects.All(token => token == null);

        // Remove
        foreach (var card in currentCardGroup.GetAllCards())
        {
            // Ours during a hand refill exchanges cards with the reserve, so a departing card gets
            // a copy of its token that flies through the reserve's three TokenIn points, 0.5 s per
            // leg.
            if (currentState == e_RoundState.FillUpHand)
                if (GameView.Get.CurrentEffect != null &&
                    GameView.Get.CurrentEffect.GetEffectType() == e_Effect.Ours)
                {
                    // Same count of this type before and after, yet this card's ID is gone, so it
                    // was exchanged for another card of the same type. For example, old IDs 4 and
                    // 9 and new IDs 4 and 12 give counts 2 and 2 for card 9, with 9 missing.
                    if (newGroup.GetAllCards().ToList().FindAll(x => x.CardType == card.CardType).Count() ==
                        currentCardGroup.GetAllCards().ToList().FindAll(x => x.CardType == card.CardType).Count())
                    {
                        if (newGroup.GetAllCards().ToList().Find(x => x.CardID == card.CardID) == null)
                        {
                            var tempToken = PoolSystem.Get.Instantiate(
                                PoolSystem.Get.TokenPrefabs[(int)card.CardType],
                                TokenObjects[(int)card.CardType].transform.position,
                                TokenObjects[(int)card.CardType].transform.rotation
                            );

                            var t = DOTween.Sequence();
                            t.SetEase(Ease.InSine);
                            t.Append(tempToken.transform.DOMove(GameView.Get.ReserveView.TokenIn1.position, 0.5f));
                            t.Append(tempToken.transform.DOMove(GameView.Get.ReserveView.TokenIn2.position, 0.5f));
                            t.Append(tempToken.transform.DOMove(GameView.Get.ReserveView.TokenIn3.position, 0.5f));
                            t.OnComplete(() => { PoolSystem.Get.Destroy(tempToken); });

                            // If the type now holds a single card, the old token is removed, so
                            // the add pass recreates it for the incoming card, which then pops out
                            // of the reserve's replace anchor.
                            if (newGroup.GetAllCards().ToList().FindAll(x => x.CardType == card.CardType).Count() ==
                                1 && TokenObjects[(int)card.CardType] != null)
                            {
                                PoolSystem.Get.Destroy(TokenObjects[(int)card.CardType]);
                                TokenObjects[(int)card.CardType] = null;
                                sortedTokenType.Remove(card.CardType);
                                RemoveAnchorPoint(0);
                            }
                        }
                    }
                    else if (newGroup.GetAllCards().ToList().FindAll(x => x.CardType == card.CardType).Count() <
                             currentCardGroup.GetAllCards().ToList().FindAll(x => x.CardType == card.CardType).Count() &&
                             TokenObjects[(int)card.CardType] != null)
                    {
                        var tempToken = PoolSystem.Get.Instantiate(
                            PoolSystem.Get.TokenPrefabs[(int)card.CardType],
                            TokenObjects[(int)card.CardType].transform.position,
                            TokenObjects[(int)card.CardType].transform.rotation
                        );

                        var t = DOTween.Sequence();
                        t.SetEase(Ease.InSine);
                        t.Append(tempToken.transform.DOMove(GameView.Get.ReserveView.TokenIn1.position, 0.5f));
                        t.Append(tempToken.transform.DOMove(GameView.Get.ReserveView.TokenIn2.position, 0.5f));
                        t.Append(tempToken.transform.DOMove(GameView.Get.ReserveView.TokenIn3.position, 0.5f));
                        // Join runs this scale alongside the last move leg, so the copy shrinks to
                        // 0.6 during the final 0.5 s.
                        t.Join(tempToken.transform.DOScale(Vector3.one * 0.6f, 0.5f));
                        t.OnComplete(() => { PoolSystem.Get.Destroy(tempToken); });
                    }
                }

            // Applies in every state: a type absent from the new group loses its token and one
            // anchor, and the null check stops a second old card of that type from removing again.
            if (newGroup.GetAllCards().All(x => x.CardType != card.CardType) &&
                TokenObjects[(int)card.CardType] != null)
            {
                PoolSystem.Get.Destroy(TokenObjects[(int)card.CardType]);
                TokenObjects[(int)card.CardType] = null;
                sortedTokenType.Remove(card.CardType);
                // Which anchor is removed does not matter, since Refresh recomputes every anchor
                // from its index.
                RemoveAnchorPoint(0);
            }
        }


        // Add
        foreach (var card in newGroup.GetAllCards())
        {
            // Contains decides which cards are new; a new card whose type already has a token
            // becomes the temporary fly-in token in CreateToken.
            if (!currentCardGroup.Contains(card))
            {
                AddToken(card, villageEmpty);
            }
        }

        // Replaced before the refresh pass, so DestroyTempToken and GetAnchor read the new group
        // from here on.
        currentCardGroup = newGroup;

        //Refresh
        foreach (var card in currentCardGroup.GetAllCards())
        {
            // Ensures each type in the group has a token before RefreshView is called on it below.
            if (TokenObjects[(int)card.CardType] == null)
            {
                CreateToken(card);
            }

            if (TempTokenObject != null)
            {
                // The type with a temporary token in flight keeps its old view; DestroyTempToken
                // updates it when the token lands.
                if (TempTokenObject.GetComponent<TokenView>().card.CardType == card.CardType)
                {
                }
                else
                {
                    TokenObjects[(int)card.CardType].GetComponent<TokenView>()
                        .RefreshView(newGroup.CardListTab[(int)card.CardType]);
                }
            }
            else
            {
                TokenObjects[(int)card.CardType].GetComponent<TokenView>()
                    .RefreshView(newGroup.CardListTab[(int)card.CardType]);
            }
        }

        // Cancel selections
        if (currentState == e_RoundState.FillUpHand)
        {
            // During a hand refill no token stays selected; RefreshTokensPosition also stops their
            // bounce, since the state is not ActivateCardEffect.
            foreach (var tok in TokenObjects)
            {
                if (tok != null)
                {
                    var tokenView = tok.GetComponent<TokenView>();
                    tokenView.isSelected = false;
                }
            }
        }

        // Lays out anchors for the new token count and tweens the tokens onto them.
        Refresh();
    }


    /// <summary>
    /// Sets each token's TokenState and canBeSelected from protection and the current card effect,
    /// then has each TokenView redraw through RefreshTokenState.
    /// </summary>
    public void RefreshTokens()
    {
        var tokenViews = new List<TokenView>();
        foreach (var tokenObject in TokenObjects)
        {
            if (tokenObject != null)
            {
                tokenViews.Add(tokenObject.GetComponent<TokenView>());
            }
        }

        // Protection is read again from the engine on every call, for this village's player.
        var protectedCards =
            GameEngine.Get.ComputeEvents<List<e_CardType>>(GameManager.Get.commandList, PlayerID,
                e_Evaluation.ProtectedCards);
        foreach (var tokenView in tokenViews)
        {
            if (protectedCards.Contains(tokenView.card.CardType))
            {
                tokenView.isProtected = true;
            }
            else
            {
                tokenView.isProtected = false;
            }
        }

        var currentState =
            GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        // When no effect is being activated, every token is selectable and shows only whether it
        // is protected.
        if (GameView.Get.CurrentEffect == null || currentState != e_RoundState.ActivateCardEffect)
        {
            foreach (var token in tokenViews)
            {
                token.TokenState = e_TokenState.NONE;
                token.canBeSelected = true;
                if (token.isProtected)
                {
                    token.TokenState = e_TokenState.PROTECTED;
                }
                token.RefreshTokenState();
            }

            return;
        }

        // Cards already picked for the effect; IDs that AEffect.GetCardById cannot resolve are
        // skipped.
        List<Card> selectedCards = new List<Card>(2);
        foreach (var cardID in GameView.Get.CurrentEffect.selectedCardIDs)
        {
            var card = AEffect.GetCardById(cardID);
            if (card != null)
            {
                selectedCards.Add(card);
            }
        }

        var roundState = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0,
            e_Evaluation.CurrentRoundState);
        foreach (var tokenView in tokenViews)
        {
            var tokenState = e_TokenState.NONE;
            bool canBeSelected = true;
            // The checks run in order and the first match wins. Selected tokens stay neutral and
            // selectable, a full effect locks all others, a protected token in another player's
            // village is locked, and a token holding only the card last played into a village is
            // locked.
            if (tokenView.isSelected)
            {
                tokenView.TokenState = e_TokenState.NONE;
                tokenView.canBeSelected = true;
                tokenView.RefreshTokenState();
            }
            else if (GameView.Get.CurrentEffect.IsFull())
            {
                tokenView.TokenState = e_TokenState.ACTION_BAD;
                tokenView.canBeSelected = false;
                tokenView.RefreshTokenState();
            }
            else if (tokenView.isProtected && this.PlayerID != GameView.Get.MainPlayerID)
            {
                tokenView.TokenState = e_TokenState.ACTION_BAD;
                tokenView.canBeSelected = false;
                tokenView.RefreshTokenState();
            }
            else if (tokenView.CardList.GetCards().Count == 1 &&
                     GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0,
                         e_Evaluation.LastCardPlayedVillage).CardID == tokenView.card.CardID)
            {
                tokenView.TokenState = e_TokenState.ACTION_BAD;
                tokenView.canBeSelected = false;
                tokenView.RefreshTokenState();
            }
            else
            {
                // Otherwise the effect type sets the state, starting from NONE and selectable.
                switch (GameView.Get.CurrentEffect.GetEffectType())
                {
                    // Bouc: a good target until a selected card already comes from a village,
                    // which locks every village token.
                    case e_Effect.Bouc:
                        tokenState = e_TokenState.ACTION_GOOD;
                        foreach (var card in selectedCards)
                        {
                            if (card.BoardPlace == e_BoardPlace.Village)
                            {
                                tokenState = e_TokenState.ACTION_BAD;
                                canBeSelected = false;
                                break;
                            }
                        }

                        break;
                    // Loup leaves tokens neutral but selectable; Chouette and Moufette below do
                    // the same by keeping the defaults.
                    case e_Effect.Loup:
                        tokenState = e_TokenState.NONE;
                        break;
                    case e_Effect.Lynx:
                        // Lynx: in the main player's village, tokens lock once a card from that
                        // village is selected; elsewhere they lock once a village card of any
                        // other player is selected.
                        if (this.PlayerID == GameView.Get.MainPlayerID)
                        {
                            tokenState = e_TokenState.ACTION_GOOD;
                            foreach (var card in selectedCards)
                            {
                                if (card.BoardPlace == e_BoardPlace.Village &&
                                    card.PlayerID == GameView.Get.MainPlayerID)
                                {
                                    tokenState = e_TokenState.ACTION_BAD;
                                    canBeSelected = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            tokenState = e_TokenState.ACTION_GOOD;
                            foreach (var card in selectedCards)
                            {
                                if (card.BoardPlace == e_BoardPlace.Village &&
                                    card.PlayerID != GameView.Get.MainPlayerID)
                                {
                                    tokenState = e_TokenState.ACTION_BAD;
                                    canBeSelected = false;
                                    break;
                                }
                            }
                        }

                        break;
                    // Ours: every token that reaches this point is a good target.
                    case e_Effect.Ours:
                        tokenState = e_TokenState.ACTION_GOOD;
                        break;
                    case e_Effect.Chouette:
                        break;
                    case e_Effect.Moufette:
                        break;
                    case e_Effect.Renard:
                        // Renard: only the main player's village is targetable, and only while no
                        // village card is selected.
                        if (this.PlayerID == GameView.Get.MainPlayerID)
                        {
                            tokenState = e_TokenState.ACTION_GOOD;
                            foreach (var card in selectedCards)
                            {
                                if (card.BoardPlace == e_BoardPlace.Village)
                                {
                                    tokenState = e_TokenState.ACTION_BAD;
                                    canBeSelected = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            tokenState = e_TokenState.ACTION_BAD;
                            canBeSelected = false;
                        }

                        break;
                    // Sanglier: only the first selected village card counts; if it comes from this
                    // village, this village's tokens lock.
                    case e_Effect.Sanglier:
                        tokenState = e_TokenState.ACTION_GOOD;
                        foreach (var card in selectedCards)
                        {
                            if (card.BoardPlace == e_BoardPlace.Village)
                            {
                                if (card.PlayerID == this.PlayerID)
                                {
                                    tokenState = e_TokenState.ACTION_BAD;
                                    canBeSelected = false;
                                }

                                break;
                            }
                        }

                        break;
                    case e_Effect.Blaireau:
                        // Blaireau: only the main player's own tokens qualify, excluding the
                        // Blaireau type itself and protected types, and all of them lock once a
                        // village card is selected.
                        if (this.PlayerID == GameView.Get.MainPlayerID)
                        {
                            tokenState = e_TokenState.ACTION_GOOD;
                            if (tokenView.card.CardType == e_CardType.Blaireau)
                            {
                                tokenState = e_TokenState.ACTION_BAD;
                                canBeSelected = false;
                            }
                            else if (protectedCards.Contains(tokenView.card.CardType))
                            {
                                tokenState = e_TokenState.ACTION_BAD;
                                canBeSelected = false;
                            }
                            else
                            {
                                foreach (var card in selectedCards)
                                {
                                    if (card.BoardPlace == e_BoardPlace.Village)
                                    {
                                        tokenState = e_TokenState.ACTION_BAD;
                                        canBeSelected = false;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (this.PlayerID != GameView.Get.MainPlayerID)
                        {
                            tokenState = e_TokenState.ACTION_BAD;
                            canBeSelected = false;
                            break;
                        }

                        break;
                }

                // Only protected tokens in the main player's village get here, because the earlier
                // branch locks the others; a good, selectable target is shown as PROTECTED but
                // stays selectable.
                if (tokenView.isProtected)
                {
                    if (tokenState == e_TokenState.ACTION_GOOD && canBeSelected)
                    {
                        tokenState = e_TokenState.PROTECTED;
                    }
                }

                tokenView.TokenState = tokenState;
                tokenView.canBeSelected = canBeSelected;
                tokenView.RefreshTokenState();
            }
        }
    }

    /// <summary>
    /// Renderer.material gives this renderer its own material instance, so the texture change does
    /// not spread to other renderers sharing the asset.
    /// </summary>
    public void UpdateCarpetColor(e_CarpetColor _carpetColor)
    {
        eCarpetColor = _carpetColor;
        CarpetRenderer.material.mainTexture = CarpetTextures[(int)eCarpetColor];
    }


    /// <summary>
    /// Called once per new token type; the name uses the count before adding, so the first anchor
    /// is Anchor0. The world position set here is overwritten when Refresh resets and lays out the
    /// anchors.
    /// </summary>
    public void AddAnchorPoint()
    {
        var go = new GameObject("Anchor" + AnchorPoints.Count);
        go.AddComponent<AnchorGizmo>();
        go.transform.SetParent(gameObject.transform);
        go.transform.position = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        AnchorPoints.Add(go.transform);
    }

    public void RemoveAnchorPoint(int _index)
    {
        // Destroy takes effect at the end of the frame, but RemoveAt shrinks the list at once, so
        // the next layout already uses the right count.
        Destroy(AnchorPoints[_index].gameObject);
        AnchorPoints.RemoveAt(_index);
    }

    /// <summary>
    /// Returns the transform of the token whose type's card list in the current group holds the
    /// given card ID, tagged as a village place of playerID. If no token holds it, anchorTransform
    /// stays null and the other fields keep their defaults.
    /// </summary>
    public AnchorTokenStruct GetAnchor(int _cardID, int playerID)
    {
        var anchor = new AnchorTokenStruct();
        anchor.anchorTransform = null;

        var i = 0;
        foreach (var tokenObject in TokenObjects)
        {
            if (tokenObject != null)
            {
                // Searches only the card list of this token's own type, taken from the current
                // group by that type's index.
                var c = currentCardGroup.GetCardList()[(int)tokenObject.GetComponent<TokenView>().card.CardType]
                    .GetCards().Find(x => x.CardID == _cardID);
                if (c != null)
                {
                    anchor.boardPlace = e_BoardPlace.Village;
                    anchor.PlayerID = playerID;
                    anchor.anchorTransform = tokenObject.transform;
                    return anchor;
                }

                i++;
            }
        }

        return anchor;
    }
}
