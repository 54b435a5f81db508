/*
 * Plays the end-of-game score breakdown. On the first Display it fills player names and multiplier
 * values, then a coroutine walks through transformed cards (when the extension is on) and the six
 * card types in PaperOrder, revealing each type's bonus on every score line before the totals and
 * the switch to the win panel. A later Display skips the animation and fills all bonus columns and
 * totals at once. Scores come from GameEngine.ComputeEvents on the GameManager command list.
 * Command handlers are registered in Start and unregistered in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Opencoding.CommandHandlerSystem;
using DG.Tweening;
using TMPro;

/// <summary>
/// This class shows cards stack and bonus points per type (with the win panel too)
/// </summary>
public class PanelPointsGUI : MonoBehaviour
{
    public CanvasGroup CanvasGroupPaper;

    private CanvasGroup canvasGroup;

    [Space(20f)]
    public TextMeshProUGUI[] PseudosText;
    public LinePoints[] LinePoints;

    [Space(20f)]
    public GameObject[] SpriteExtension;

    [Space(20f)]
    public PaperPointHandler PaperPointHandler;
    public PaperPointExtensionHandler PaperPoinExtensiontHandler;
    public GameObject PaperInformations;

    /// <summary>
    /// Reveal order of the card-type stacks: step i shows type PaperOrder[i], so type 5 comes
    /// first, then 3, 4, 2, 0 and 1.
    /// </summary>
    private static int[] PaperOrder = { 5, 3, 4, 2, 0, 1 };

    /// <summary>
    /// Set on the first Display so the timed animation runs only once; later calls show the final
    /// values directly.
    /// </summary>
    private bool alreadyDisplayed;


    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        // Starts transparent; Display fades it to 1 over 0.5 s.
        canvasGroup.alpha = 0;
    }

    void Start()
    {
        CommandHandlers.RegisterCommandHandlers(this);
    }
	
	void OnEnable () {
		Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.SCREEN_DISPLAY, Singleton<Amplitude_SDK>.Get.CreateScreenDisplay("screen_display", "in-game", "score", "not_applicable", 0, "in-game_end", string.Empty, 0, "not_applicable").GetDico());
	}

    /// <summary>
    /// Registered with the command handler system in Start, so it can be triggered by command as
    /// well as from code.
    /// </summary>
    [CommandHandler(Description = "Display")]
    public void Display()
    {
        gameObject.SetActive(true);

        canvasGroup.DOFade(1, 0.5f);

        Singleton<GameView>.Get.CanvasGUIHandler.ShowButtonViewBoard(false);

        PlayerScoreDetails[] sortedFormattedScore = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.GetSortedFormattedScore);

        if (!alreadyDisplayed)
        {
            alreadyDisplayed = true;
            CardGroup cList = GameEngine.Get.ComputeEvents<CardGroup>(Singleton<GameManager>.Get.commandList, Singleton<GameView>.Get.MainPlayerID, e_Evaluation.GetCardsInVillage);
            SetPseudos(sortedFormattedScore);

            // LinePoints and PseudosText are indexed by position in the sorted score array, so
            // each needs at least as many entries as there are players.
            for (int i = 0; i < sortedFormattedScore.Length; i++)
            {
                this.LinePoints[i].SetMultiplyScore(sortedFormattedScore[i].PlayerScore.CardMultiplyScore);
            }

            StartCoroutine(ShowPoints(cList, sortedFormattedScore));
        }
        else
        {
            this.HidePaper();

            // Six bonus columns, matching the six card types walked through by ShowPoints.
            for (int i = 0; i < 6; i++)
            {
                UpdateLineScore(i);
            }

            for (int i = 0; i < sortedFormattedScore.Length; i++)
            {
                this.LinePoints[i].SetTotalScore(sortedFormattedScore[i].PlayerScore.TotalScore);
            }
        }

    }

    public void SetPseudos(PlayerScoreDetails[] playerScoreArray)
    {
        for (int i = 0; i < playerScoreArray.Length; i++)
        {
            PseudosText [i].text = Singleton<GameView>.Get.PlayerView[playerScoreArray[i].PlayerID].PlayerPseudo;
        }
    }

    IEnumerator ShowPoints(CardGroup cList, PlayerScoreDetails[] playerScoreArray)
    {
        // Keeps the default value when no entry has the main player's ID.
        PlayerScoreDetails devicePlayer = default(PlayerScoreDetails);
        foreach (PlayerScoreDetails pScoreDetails in playerScoreArray)
        {
            if (pScoreDetails.PlayerID == Singleton<GameView>.Get.MainPlayerID)
            {
                devicePlayer = pScoreDetails;
                break;
            }
        }       

        System.Collections.Generic.List<System.Tuple<int, e_CardType>> ListBlaireauTransform = GameEngine.Get.ComputeEvents<System.Collections.Generic.List<System.Tuple<int, e_CardType>>>(Singleton<GameManager>.Get.commandList, Singleton<GameView>.Get.MainPlayerID, e_Evaluation.GetListBlaireauTransform);
        // Each entry adds 2 s (0.5 + 0.5 + 1) when UseExtension is set; without the extension the
        // loop runs but shows and waits for nothing.
        foreach (System.Tuple<int, e_CardType> tuple in ListBlaireauTransform)
        {
            if (Singleton<GameParams>.Get.UseExtension)
            {
                yield return new WaitForSeconds(0.5f);
                ShowExtensionPaper(tuple.Item2);
                yield return new WaitForSeconds(0.5f);
                yield return new WaitForSeconds(1f);
                HidePaper();
            }
        }

        // Each type takes 3 s (0.5 before the paper, 0.5 before the line update, 2 before hiding),
        // so the six types take 18 s before the totals appear.
        for (int i = 0; i < 6; i++)
        {
            yield return new WaitForSeconds(0.5f);
            // The token count is the number of visible cards in the main player's stack for that
            // type, taken from the village card group fetched in Display.
            ShowPaper(PaperOrder [i], cList.GetCardList()[PaperOrder [i]].GetNbVisibleCards(), devicePlayer);
            yield return new WaitForSeconds(0.5f);
            // Reveals bonus column i on every score line.
            UpdateLineScore(i);
            yield return new WaitForSeconds(2f);
            HidePaper();
        }
            
        for (int i = 0; i < playerScoreArray.Length; i++)
        {
            this.LinePoints[i].SetTotalScore(playerScoreArray[i].PlayerScore.TotalScore);
        }

        // Totals stay on screen for 2 s before the win panel takes over.
        yield return new WaitForSeconds(2f);

        this.GoToPanelWin();

        //Tuto
        if(Singleton<GameParams>.Get.UseTutorial)
        {
            Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.EndShowDetails, e_CardType.NoType);
        }
    }
  

    public void ShowExtensionPaper(e_CardType _eCardType)
    {
        // Token objects are hidden and the information block turned off, leaving the extension
        // handler to show the card type with the SpriteExtension sprites.
        foreach (GameObject obj in PaperPointHandler.TokenObject)
        {
            obj.SetActive(false);
        }

        PaperPointHandler.gameObject.SetActive(true);
        PaperInformations.SetActive(false);
        PaperPoinExtensiontHandler.gameObject.SetActive(true);
        CanvasGroupPaper.DOFade(1, 0.2f);
        PaperPoinExtensiontHandler.Show(_eCardType, SpriteExtension);
    }

    public void ShowPaper(int _indexType, int _amountTokens, PlayerScoreDetails PlayerScore)
    {
        PaperPointHandler.gameObject.SetActive(true);
        PaperInformations.SetActive(true);
        PaperPoinExtensiontHandler.gameObject.SetActive(false);

        // The stack index is used both as the e_CardType value and as the index into
        // CardBonusScore.
        this.PaperPointHandler.CardType = (e_CardType)_indexType;
        CanvasGroupPaper.DOFade(1, 0.2f);

        this.PaperPointHandler.SetPoints(_amountTokens, PlayerScore.PlayerScore.CardBonusScore[_indexType]);
    }

    public void HidePaper()
    {
        // Both handlers are deactivated only after the 0.5 s fade completes.
        CanvasGroupPaper.DOFade(0, 0.5f).OnComplete(() =>
        {
            PaperPointHandler.gameObject.SetActive(false);
            PaperPoinExtensiontHandler.gameObject.SetActive(false);
        });
    }

    void UpdateLineScore(int _indexType)
    {
        // Scores are queried again on every call, and the whole bonus array is passed with the
        // column index.
        PlayerScoreDetails[] sortedFormattedScore = GameEngine.Get.ComputeEvents<PlayerScoreDetails[]>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.GetSortedFormattedScore);
  
        for (int i = 0; i < sortedFormattedScore.Length; i++)
        {
            this.LinePoints[i].SetBonusScore(sortedFormattedScore[i].PlayerScore.CardBonusScore, _indexType);
        }
    }

    void OnDestroy()
    {
        CommandHandlers.UnregisterCommandHandlers(this);
    }


    public void GoToPanelWin()
    {
        //Tuto
        if (Singleton<GameParams>.Get.UseTutorial)
        {
            // In the tutorial, the switch is skipped unless the currently expected action is
            // EndShowDetails.
            if (Singleton<TutoPhaseManager>.Get.WhichActionNeeded() != e_ActionToDo.EndShowDetails)
            {
                return;
            }
        }


        // Called whether or not the tutorial is enabled.
        Singleton<TutoPhaseManager>.Get.GoToNextAction(e_ActionToDo.EndShowDetails, e_CardType.NoType);
        
        this.canvasGroup.DOFade(0, 0.15f).OnComplete(
            ()=>
            {
                gameObject.SetActive (false);
            }
        );

        // The win panel is shown immediately, while this panel is still fading out over 0.15 s.
        Singleton<GameView>.Get.CanvasGUIHandler.PanelWinGUI.Display();
    }

}
