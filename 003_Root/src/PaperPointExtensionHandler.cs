/*
 * Highlights the circle for a card type by blinking it to BlueColor and back three times, 0.2
 * seconds each way (1.2 seconds in total). It then reveals and pulses that type's extension
 * sprite. Both arrays are indexed by the integer value of e_CardType.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class PaperPointExtensionHandler : MonoBehaviour{

    public SpriteRenderer[] CirclesSprite;
    public Color BlueColor;
    public Color BaseColor;

    public void Show(e_CardType _eCardType, GameObject[] spriteExtension) {
        StartCoroutine(FadeColor(_eCardType, spriteExtension));
    }

    IEnumerator FadeColor(e_CardType _eCardType, GameObject[] spriteExtension) {
        for (int i = 0; i < 3; i++) {
            CirclesSprite[(int)_eCardType].DOColor(BlueColor, 0.2f);
            yield return new WaitForSeconds(0.2f);
            CirclesSprite[(int)_eCardType].DOColor(BaseColor, 0.2f);
            yield return new WaitForSeconds(0.2f);
        }
        spriteExtension[(int)_eCardType].SetActive(true);
        // Grows to 1.5 over half a second, then shrinks back to 1 over another half second.
        spriteExtension[(int)_eCardType].transform.DOScale(1.5f, 0.5f).OnComplete(() => {
            spriteExtension[(int)_eCardType].transform.DOScale(1f, 0.5f);
        });
    }
}
