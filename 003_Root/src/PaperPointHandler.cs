/*
 * Drives one line of the points sheet for a card type. Setting CardType refreshes the bonus text,
 * the token, the logo, and whether the cross and amount are visible. SetPoints shows the token
 * amount at once, while a coroutine counts the result up.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class PaperPointHandler : MonoBehaviour {

     public TextMeshPro TextBonus;
     public TextMeshPro TextAmount;
     public TextMeshPro TextResult;
     [Space(20)]
     public SpriteRenderer SpriteType;
     public SpriteRenderer SpriteCross;
     [Space(20)]
     public Sprite[] SpriteLogoType;
     public GameObject[] TokenObject;

     /// <summary>
     /// Indexed by the integer value of e_CardType to read the bonus amount.
     /// </summary>
     public CardData[] CardData;

     e_CardType cardType;
     public e_CardType CardType {
         get {
             return cardType;
         }
         set {
             cardType = value;
             // Every assignment redraws the line, so callers need no separate Refresh.
             Refresh();
         }
     }

     public void SetPoints(int _amountTokens, int _resultScore) {
         TextAmount.text = _amountTokens + string.Empty;
         
         StartCoroutine(IncrementNumber(_resultScore));
     }

     IEnumerator IncrementNumber(int _resultScore) {
         if (_resultScore != 0) {
             // Counts from 0 to the result, waiting 1/result seconds after each value, so it takes
             // a little over a second. For example, 4 shows 0 to 4 with five 0.25 s waits, 1.25 s
             // in total.
             for (int i = 0; i <= _resultScore; i++) {
                 TextResult.text = i + string.Empty;
                 yield return new WaitForSeconds(1f / _resultScore);
             }
         } else {
             TextResult.text = _resultScore + string.Empty;
         }
         // The punch runs only after counting ends and uses the text's own scale as its strength.
         TextResult.transform.DOPunchScale(TextResult.transform.localScale, 0.5f, 2, 1f);
     }


     public void Refresh() {
         TextBonus.text = CardData[(int)cardType].CardBonusAmount + string.Empty;
         // All tokens are hidden first so that only the one for the current type stays active.
         foreach (GameObject item in TokenObject) {
             item.SetActive(false);
         }
         TokenObject[(int)cardType].SetActive(true);
         // Logo indices do not follow enum order. Lynx, Ours and Loup show the cross and amount,
         // while Bouc, Renard and Sanglier hide them.
         switch (cardType) {
             case e_CardType.Bouc:
                 SpriteType.sprite = SpriteLogoType[0];
                 SpriteCross.gameObject.SetActive(false);
                 TextAmount.gameObject.SetActive(false);
                 break;
             case e_CardType.Renard:
                 SpriteType.sprite = SpriteLogoType[4];
                 SpriteCross.gameObject.SetActive(false);
                 TextAmount.gameObject.SetActive(false);
                 break;
             case e_CardType.Sanglier:
                 SpriteType.sprite = SpriteLogoType[5];
                 SpriteCross.gameObject.SetActive(false);
                 TextAmount.gameObject.SetActive(false);
                 break;
             case e_CardType.Lynx:
                 SpriteType.sprite = SpriteLogoType[2];
                 SpriteCross.gameObject.SetActive(true);
                 TextAmount.gameObject.SetActive(true);
                 break;
             case e_CardType.Ours:
                 SpriteType.sprite = SpriteLogoType[3];
                 SpriteCross.gameObject.SetActive(true);
                 TextAmount.gameObject.SetActive(true);
                 break;
             case e_CardType.Loup:
                 SpriteType.sprite = SpriteLogoType[1];
                 SpriteCross.gameObject.SetActive(true);
                 TextAmount.gameObject.SetActive(true);
                 break;
             default:
                 break;
         }
     }
}
