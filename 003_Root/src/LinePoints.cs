/*
 * Shows a score line: six per-card multiplier texts, per-card bonus texts and a total. Values are
 * read through PaperOrder and the changed text gets a punch-scale tween.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class LinePoints : MonoBehaviour
{
    public TextMeshProUGUI ScoreText;
    public TextMeshProUGUI[] CardMultiplyScoreText;
    public TextMeshProUGUI[] CardBonusScoreText;
    /// <summary>
    /// Maps display slot i to a source index: slot 0 shows entry 5 and slot 4 shows entry 0. Source
    /// arrays therefore need at least six entries.
    /// </summary>
    private static int[] PaperOrder = { 5, 3, 4, 2, 0, 1 };

    public void SetMultiplyScore(int[] CardMultiplyScore)
    {
        for (int i = 0; i < CardMultiplyScoreText.Length; i++)
        {
            CardMultiplyScoreText[i].text = CardMultiplyScore[LinePoints.PaperOrder[i]] + string.Empty;
        }
    }

    public void SetBonusScore(int[] CardBonusScore, int i)
    {
        CardBonusScoreText[i].text = CardBonusScore[LinePoints.PaperOrder[i]] + string.Empty;
        // Punches by the text's own current scale over 0.5 s with 2 vibrations, then returns to
        // that scale.
        CardBonusScoreText[i].transform.DOPunchScale(CardBonusScoreText[i].transform.localScale, 0.5f, 2, 1f);
    }

    public void SetTotalScore(int Score)
    {
        ScoreText.text = Score + string.Empty;
        ScoreText.transform.DOPunchScale(ScoreText.transform.localScale, 0.5f, 2, 1f);
    }
}
