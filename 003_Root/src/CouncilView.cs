/*
 * Shows the council row of tokens, one game object per card type, and keeps it in step with the
 * engine's council cards. RefreshCardGroup queries the council group, removes tokens whose type
 * has left, adds tokens for new cards through AddToken and CreateToken, then calls Refresh.
 * Refresh lays out one anchor per token, tweens tokens onto anchors in comparer order and sets
 * each token's highlight for the active effect. A second card of a type already shown becomes a
 * short-lived temporary token that flies onto the existing one before its count updates. isReady
 * goes false on each Refresh and true when a token's rotation tween finishes.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using System;

public class CouncilView : MonoBehaviour 
{
	/// <summary>
	/// One anchor per displayed token. Anchors carry no identity beyond their index, so any one can
	/// be added or removed and the row is recomputed.
	/// </summary>
	public List<Transform> AnchorPoints;
    /// <summary>
    /// Indexed by (int) card type, so each type has at most one displayed token, and a null slot
    /// means the type is absent. Awake replaces whatever the inspector set with seven empty slots.
    /// </summary>
    public GameObject[] TokenObjects;
    /// <summary>
    /// Types that currently have a token. The list is sorted before layout, so the n-th token in
    /// this order takes the n-th anchor.
    /// </summary>
    private List<e_CardType> sortedTokenType;
	/// <summary>
	/// currentTokens below is the last council group applied; it is compared against the engine's
	/// group to find added and removed cards.
	/// </summary>
	[Space(20)]
	private CardGroup currentTokens; 

	public float SpaceBetween = 0.15f;
    /// <summary>
    /// Duplicate token in flight toward the existing token of TempTokenType. Only one can exist at
    /// a time, and it is destroyed when its move ends.
    /// </summary>
    public GameObject TempTokenObject;
    public Transform TempTokenObjectAnchor;
    public e_CardType TempTokenType;
    [Space(20)]

    public bool isReady = false;

    #region MonoBehaviour

    /// <summary>
    /// Runs before any refresh, so all later indexing by card type relies on these seven slots.
    /// </summary>
    private void Awake()
    {
        this.TokenObjects = new GameObject[7];
        this.sortedTokenType = new List<e_CardType>(7);
        this.currentTokens = new CardGroup();
    }

    #endregion

    #region TokenObject

    /// <summary>
    /// Records the card first, so that CreateToken's RefreshView already sees a count that includes
    /// this card. emptyVillage suppresses the flying duplicate.
    /// </summary>
    public void AddToken(Card _card, bool emptyVillage = false)
	{
        this.currentTokens.AddCard(_card.PlayerID, _card, _card.IsVisible);
        CreateToken(_card, emptyVillage);
	}

    public void CreateToken(Card _card, bool emptyVillage = false)
    {
        //Sanity Check
        if (TokenObjects.Length > (int)e_CardType.Blaireau + 1)
        {
            Debug.LogWarning("Too many tokens : " + TokenObjects.Length);
            return;
        }

        //Set sound position and volume
        SoundManager.Get.PlaySound(e_Sound.ClickCardPlayDraw);

        //Fetch Data
        e_RoundState currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
		int currentPlayerID = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0, e_Evaluation.CurrentPlayerID);

		//Instantiate the token
		GameObject tokenObject;
        // The prefab is chosen by card type. The object is only kept if it becomes the type's
        // token or the temporary token.
        tokenObject = PoolSystem.Get.Instantiate(PoolSystem.Get.TokenPrefabs[(int)_card.CardType]);

		TokenView tokenView = tokenObject.GetComponent<TokenView>();
		tokenView.card = _card;
        tokenView.councilView = this;
		tokenView.RefreshView(currentTokens.CardListTab[(int)_card.CardType]);

		//Add an anchor
		if(TokenObjects[(int)_card.CardType] == null)
		{
			// A new type gets a fresh anchor, so the count of anchors follows the count of
			// displayed types.
			AddAnchorPoint();
            TokenObjects[(int)_card.CardType] = tokenObject;
            sortedTokenType.Add(_card.CardType);
		}
        else
        {
            // The duplicate is kept as a temporary token that flies to the existing one; when the
            // council had no tokens before this refresh, or a temporary token is still flying, the
            // flight is skipped.
            if (!emptyVillage && TempTokenObject == null)
            {
                TempTokenObject = tokenObject;
                TempTokenType = _card.CardType;
                TempTokenObjectAnchor = TokenObjects[(int)_card.CardType].transform;
            }
            else
            {
                // Only one temporary token exists at a time. A later duplicate in the same
                // refresh, or any duplicate when the council started empty, is removed instead of
                // flown.
                Destroy(tokenObject);
            }
        }

		//Set scale
        tokenObject.transform.localScale = Vector3.one * 0.9f;

        //Set position
        if (currentRoundState == e_RoundState.FillUpHand)
		{
			// During FillUpHand the token starts at the first selected card's anchor that is not
			// in the council, checking slot 0 before slot 1. If neither qualifies, its position is
			// left as instantiated.
			if (GameView.Get.SelectedCard[0].boardPlace != e_BoardPlace.Council && GameView.Get.SelectedCard[0].anchorTransform != null)
            {
                tokenObject.transform.position = GameView.Get.SelectedCard[0].anchorTransform.position - Vector3.forward * 0.01f;
            }
            else if (GameView.Get.SelectedCard[1].boardPlace != e_BoardPlace.Council && GameView.Get.SelectedCard[1].anchorTransform != null)
            {
                tokenObject.transform.position = GameView.Get.SelectedCard[1].anchorTransform.position - Vector3.forward * 0.01f;
            }
        }
        else
        {
            // Outside FillUpHand the token appears where the last click was released, offset by
            // 0.01 along negative Z.
            tokenObject.transform.position = GameView.Get.ReleaseClickPosition - Vector3.forward * 0.01f;
        }

        //Glow effect for other player
        if (GameView.Get.MainPlayerID != currentPlayerID &&
            currentRoundState != e_RoundState.FillUpHand)
        {
            // A glow marks the spot when the current player is not the local one, placed a further
            // 0.01 along negative Z with the token's rotation.
            GameObject go = PoolSystem.Get.Instantiate(PoolSystem.Get.GlowTransformPrefab);
            go.transform.position = tokenObject.transform.position - Vector3.forward * 0.01f;
            go.transform.eulerAngles = tokenObject.transform.eulerAngles;
            go.GetComponent<GlowTransformView>().SetGlowTransformState(e_GlowTransformState.High);
        }

        //Set parent
        tokenObject.transform.SetParent(this.gameObject.transform);

        //Refresh
        Refresh();
	}

	#endregion

    #region Refresh

    /// <summary>
    /// Order matters: anchors must be placed before tokens tween to their local positions, and
    /// token states are set after the position pass has cleared selection flags.
    /// </summary>
    public void Refresh()
	{
        this.isReady = false;
		this.RefreshAnchorsPosition();
		this.RefreshTokensPosition();
        this.RefreshTokens();
	}
	
	public void RefreshAnchorsPosition()
	{
        if (this.AnchorPoints.Count == 0) return;

        //Reset position and rotation
        foreach (var item in AnchorPoints)
        {
            item.localPosition = Vector3.zero;
            item.localEulerAngles = Vector3.zero;
        }

        //Set point position
        for (int i = 0; i < this.AnchorPoints.Count; i++)
		{
            // Each anchor is set back 0.01 along its forward axis, then spaced along its right
            // axis and shifted by half the row width to centre the row. With three anchors and
            // SpaceBetween 0.15, the offsets are -0.15, 0 and 0.15.
            this.AnchorPoints[i].localPosition -= this.AnchorPoints[i].forward * 0.01f;
            this.AnchorPoints[i].localPosition += this.AnchorPoints[i].right * i * this.SpaceBetween;
            this.AnchorPoints[i].localPosition -= this.AnchorPoints[i].right * (this.AnchorPoints.Count - 1) * this.SpaceBetween / 2;
            this.AnchorPoints[i].localScale = Vector3.one * 0.8f;
        }
	}

    public void RefreshTokensPosition()
    {
        e_RoundState currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        // u counts only non-null tokens, so it is the anchor index of the current token in sorted
        // order.
        int u = 0;
        int indexOfToken = 0;
        CardTypeComparer cardTypeCompoarer = new CardTypeComparer();
        // Sorting on each pass keeps the row order independent of the order in which types were
        // added.
        sortedTokenType.Sort(cardTypeCompoarer);
        foreach (e_CardType obj in sortedTokenType)
        {
            GameObject go = TokenObjects[(int)obj];
            if (go != null)
            {
                TokenView tokenView = go.GetComponent<TokenView>();

                if(TempTokenObject != null)
                {
                    if(tokenView.card.CardType == TempTokenObject.GetComponent<TokenView>().card.CardType)
                    {
                        // Remembers which anchor the temporary token must fly to: the anchor of
                        // the existing token of the same type.
                        indexOfToken = u;
                    }
                }

                // Selection only survives during ActivateCardEffect. In any other state every
                // token is deselected and its bounce loop stopped.
                if(currentRoundState != e_RoundState.ActivateCardEffect)
                {
                    tokenView.isSelected = false;
                    tokenView.Sequence.Kill(false);
                }

                if (tokenView.isSelected)
                {
                    // A selected token grows to 1.2 times the anchor scale. Its bounce starts only
                    // if no loop exists yet, so repeated refreshes don't restart it.
                    go.transform.DOScale(AnchorPoints[u].localScale * 1.2f, 0.75f).SetEase(Ease.InOutExpo);
                    if (tokenView.Sequence == null)
                    {
                        BounceTween(go, u, tokenView);
                    }
                }
                else
                {
                    // Any bounce loop is ended and cleared before the token tweens back to its
                    // anchor position and normal scale.
                    tokenView.Sequence.Complete();
                    tokenView.Sequence.Kill(false);
                    tokenView.Sequence = null;
                    go.transform.DOLocalMove(AnchorPoints[u].localPosition, 1f, false).SetEase(Ease.InOutExpo);
                    go.transform.DOScale(AnchorPoints[u].localScale, 1f).SetEase(Ease.InOutExpo);
                }
                // Every token's rotation tween sets isReady on completion, so the view reads ready
                // once the first of them finishes. With no tokens, isReady stays false after
                // Refresh.
                go.transform.DOLocalRotate(AnchorPoints[u].localEulerAngles, 1).SetEase(Ease.InOutExpo).OnComplete(() => 
                {
                    isReady = true;
                    return;
                });

                u++;
            }
        }

        if (TempTokenObject != null)
        {
            // The temporary token travels to the same anchor as the existing token of its type and
            // is removed when its rotation ends.
            TempTokenObject.transform.DOLocalMove(AnchorPoints[indexOfToken].localPosition, 1f, false).SetEase(Ease.InOutExpo);
            TempTokenObject.transform.DOScale(AnchorPoints[indexOfToken].localScale, 1f).SetEase(Ease.InOutExpo);
            TempTokenObject.transform.DOLocalRotate(AnchorPoints[indexOfToken].localEulerAngles, 1).SetEase(Ease.InOutExpo).OnComplete(() =>
            {
                DestroyTempToken();
                return;
            });
        }
    }

    /// <summary>
    /// Snaps the token to its anchor and grows it over 0.75 s. Once the accompanying move ends, it
    /// starts an endless yoyo between the anchor Z and local Z -0.05, each half taking 0.5 s.
    /// </summary>
    private void BounceTween(GameObject go, int i, TokenView tokenView)
    {
        tokenView.Sequence.Complete();
        tokenView.Sequence.Kill(false);
        tokenView.Sequence = null;
        go.transform.localPosition = AnchorPoints[i].localPosition;
        go.transform.DOScale(AnchorPoints[i].localScale * 1.2f, 0.75f).SetEase(Ease.InOutExpo);
        go.transform.DOLocalMove(AnchorPoints[i].localPosition, 0.75f, false).SetEase(Ease.InOutExpo).OnComplete(() =>
        {
            // A second lift started by a quick refresh replaces the loop of the first.
            tokenView.Sequence.Kill(false);
            tokenView.Sequence = DOTween.Sequence();
            tokenView.Sequence.SetLoops(-1, LoopType.Yoyo);
            tokenView.Sequence.Append(go.transform.DOLocalMoveZ(-0.05f, 0.5f, false).SetEase(Ease.InOutSine));
            return;
        });
    }

    /// <summary>
    /// Updates the kept token's count from currentTokens only now, so the number changes when the
    /// duplicate lands. The duplicate is then returned to the pool.
    /// </summary>
    private void DestroyTempToken()
    {
        TokenObjects[(int)TempTokenType].GetComponent<TokenView>().RefreshView(currentTokens.CardListTab[(int)TempTokenType]);
        PoolSystem.Get.Destroy(TempTokenObject);
        TempTokenObject = null;
    }

    /// <summary>
    /// Applies the engine's council group: removes tokens of types gone from it, creates tokens for
    /// cards not yet shown, updates counts and lays everything out again.
    /// </summary>
    public void RefreshCardGroup()
    {
        CardGroup newTokens = GameEngine.Get.ComputeEvents<CardGroup>(GameManager.Get.commandList, 0, e_Evaluation.GetCardsInCouncil);
        var currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);

        // Captured before any change, so it reflects the state before this refresh. It is passed
        // as emptyVillage to every AddToken below.
        var hasNoToken = TokenObjects.All(token => token == null);

        if (currentRoundState == e_RoundState.FillUpHand)
        {
            // Entering FillUpHand clears every selection, so RefreshTokensPosition lays all tokens
            // back on their anchors.
            foreach (var item in TokenObjects)
            {
                if (item != null)
                    item.GetComponent<TokenView>().isSelected = false;
            }
        }

		//Delete not up to date tokens
		foreach (var card in this.currentTokens.GetAllCards())
		{
			//If owner doesn't have the card anymore and the card object exists in the view, delete it
			if (newTokens.GetAllCards().All(x => x.CardType != card.CardType)
				&& TokenObjects[(int)card.CardType] != null)
			{
				// A token is removed only when no card of its type remains. Anchor 0 is dropped
				// because all anchors are repositioned by index on the next refresh.
				PoolSystem.Get.Destroy(TokenObjects[(int)card.CardType]);
				TokenObjects[(int)card.CardType] = null;
                sortedTokenType.Remove(card.CardType);
                RemoveAnchorPoint(0);
			}
		}

		//Add new tokens
		foreach (var card in newTokens.GetAllCards())
		{
			// Cards already known are skipped. AddToken adds to the old group, which is then
			// replaced whole by newTokens.
			if (!this.currentTokens.Contains(card))
			{
				this.AddToken(card, hasNoToken);
			}
		}
		this.currentTokens = newTokens;

		//Refresh tokens
		foreach (var card in this.currentTokens.GetAllCards())
		{
            // The type of a flying temporary token keeps its old count until DestroyTempToken,
            // which reads the new group assigned above.
            if (TempTokenObject != null)
            {
                if (TempTokenObject.GetComponent<TokenView>().card.CardType == card.CardType)
                {
                    continue;
                }
            }
            
            TokenObjects[(int)card.CardType].GetComponent<TokenView>().RefreshView(newTokens.CardListTab[(int)card.CardType]);
		}

		this.Refresh();
    }
    
    /// <summary>
    /// Sets each token's highlight and selectability. Outside card-effect activation, or with no
    /// current effect, all tokens are neutral and selectable. Otherwise the rules below apply in
    /// order, and the first match wins.
    /// </summary>
    public void RefreshTokens()
    {
        List<TokenView> tokenViews = new List<TokenView>();
        foreach (var go in TokenObjects)
        {
            if (go != null)
                tokenViews.Add(go.GetComponent<TokenView>());
        }

        e_RoundState currentRoundState = GameEngine.Get.ComputeEvents<e_RoundState>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        if (GameView.Get.CurrentEffect == null ||
            currentRoundState != e_RoundState.ActivateCardEffect)
        {
            foreach (var token in tokenViews)
            {
                token.TokenState = e_TokenState.NONE;
                token.canBeSelected = true;
                token.RefreshTokenState();
            }

            return;
        }

        // Resolves the effect's selected card IDs to cards, dropping any that cannot be found.
        List<Card> CardSelected = new List<Card>(2);
        foreach (var item in GameView.Get.CurrentEffect.selectedCardIDs)
        {
            Card card = AEffect.GetCardById(item);
            if(card != null)
                CardSelected.Add(card);
        }

        var roundState = GameEngine.Get.ComputeEvents<int>(GameManager.Get.commandList, 0, e_Evaluation.CurrentRoundState);
        foreach (var tokenView in tokenViews)
        {
            var tokentType = e_TokenState.NONE;
            var tokencanBeSelected = true;
            // An already selected token stays neutral and selectable whatever the effect.
            if (tokenView.isSelected)
            {
                tokentType = e_TokenState.NONE;
                tokencanBeSelected = true;

                tokenView.TokenState = tokentType;
                tokenView.canBeSelected = tokencanBeSelected;
                tokenView.RefreshTokenState();
                continue;
            }
            
            // When the effect reports full, every unselected token is blocked.
            if (GameView.Get.CurrentEffect.IsFull())
            {
                tokentType = e_TokenState.ACTION_BAD;
                tokencanBeSelected = false;

                tokenView.TokenState = tokentType;
                tokenView.canBeSelected = tokencanBeSelected;
                tokenView.RefreshTokenState();
                continue;
            }

            // A token holding a single card that is the last card played into a village is
            // blocked.
            if(tokenView.CardList.GetCards().Count == 1 && GameEngine.Get.ComputeEvents<Card>(GameManager.Get.commandList, 0, e_Evaluation.LastCardPlayedVillage).CardID == tokenView.card.CardID)
            {
                tokentType = e_TokenState.ACTION_BAD;
                tokencanBeSelected = false;

                tokenView.TokenState = tokentType;
                tokenView.canBeSelected = tokencanBeSelected;
                tokenView.RefreshTokenState();
                continue;
            }

            // Bouc and Sanglier allow council tokens only while none of the selected cards comes
            // from the council. Loup leaves tokens neutral but selectable, and the other listed
            // effects block them. An unlisted effect leaves the token neutral and selectable.
            switch (GameView.Get.CurrentEffect.GetEffectType())
            {
                case e_Effect.Bouc:
                    tokentType = e_TokenState.ACTION_GOOD;
                    foreach (var item in CardSelected)
                    {
                        if(item.BoardPlace == e_BoardPlace.Council)
                        {
                            tokentType = e_TokenState.ACTION_BAD;
                            tokencanBeSelected = false;
                            break;
                        }
                    }
                    break;
                case e_Effect.Loup:
                    tokentType = e_TokenState.NONE;
                    break;
                case e_Effect.Lynx:
                    tokentType = e_TokenState.ACTION_BAD;
                    tokencanBeSelected = false;
                    break;
                case e_Effect.Ours:
                    tokentType = e_TokenState.ACTION_BAD;
                    tokencanBeSelected = false;
                    break;
                case e_Effect.Renard:
                    tokentType = e_TokenState.ACTION_BAD;
                    tokencanBeSelected = false;
                    break;
                case e_Effect.Sanglier:
                    tokentType = e_TokenState.ACTION_GOOD;
                    foreach (var item in CardSelected)
                    {
                        if (item.BoardPlace == e_BoardPlace.Council)
                        {
                            tokentType = e_TokenState.ACTION_BAD;
                            tokencanBeSelected = false;
                            break;
                        }
                    }
                    break;
                case e_Effect.Blaireau:
                    tokentType = e_TokenState.ACTION_BAD;
                    tokencanBeSelected = false;
                    break;
            }

            tokenView.TokenState = tokentType;
            tokenView.canBeSelected = tokencanBeSelected;
            tokenView.RefreshTokenState();
        }

    }

    public void AddAnchorPoint()
    {
        // Named by its index at creation. The world position set here is overwritten by
        // RefreshAnchorsPosition, which resets the local position.
        GameObject anchor = new GameObject("Anchor" + this.AnchorPoints.Count);
        anchor.AddComponent<AnchorGizmo>();
        anchor.transform.SetParent(gameObject.transform);
        anchor.transform.position = Vector3.zero;
        anchor.transform.localEulerAngles = Vector3.zero;
        this.AnchorPoints.Add(anchor.transform);
    }

    /// <summary>
    /// Destroys the anchor object and drops it from the list; a later Refresh re-spaces the
    /// remaining anchors.
    /// </summary>
    public void RemoveAnchorPoint(int _index)
    {
        Destroy(AnchorPoints[_index].gameObject);
        AnchorPoints.RemoveAt(_index);
    }

    #endregion

    #region GetAnchor

    /// <summary>
    /// Finds the council token whose type's card list contains the card ID and returns its
    /// transform, with board place Council and PlayerID -1. If no token holds the card,
    /// anchorTransform stays null and the other fields keep their defaults.
    /// </summary>
    public AnchorTokenStruct GetAnchor(int _cardID)
	{
		AnchorTokenStruct anchorData = new AnchorTokenStruct();
		anchorData.anchorTransform = null;

		int u = 0;
		foreach (var item in TokenObjects)
		{
			if(item != null)
			{
				Card foundCard = currentTokens.GetCardList()[(int)item.GetComponent<TokenView>().card.CardType].GetCards().Find(x => x.CardID == _cardID);
				if(foundCard != null)
				{
					anchorData.boardPlace = e_BoardPlace.Council;
					anchorData.PlayerID = -1;
					anchorData.anchorTransform = item.transform;
                    return anchorData;
                }
				u++;
			}
		}

		return anchorData;
	}

	#endregion
}
