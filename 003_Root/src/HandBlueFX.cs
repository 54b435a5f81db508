/*
 * Lays pooled highlight effects over the main player's hand cards. Awake creates five pooled
 * effect objects, parents them here and hides them. Refresh copies each hand anchor's local
 * position and rotation onto one effect and scales it slightly larger. Show turns them on only
 * when the hand is collapsed, no effect other than Renard is waiting, the view is interactable and
 * it is the main player's turn; Hide turns them off.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandBlueFX : MonoBehaviour
{
  public GameObject HandBluePrefab;
  public List<Transform> TransformCards;
  public List<GameObject> CurrentHandBlueFX;

  GameObject g;
  /// <summary>
  /// Anchor count at the last rebuild. Refresh does nothing while the hand card count still equals
  /// it.
  /// </summary>
  int count = 0;

  private void Awake()
  {
    TransformCards = new List<Transform>();
    CurrentHandBlueFX = new List<GameObject>();
    for (int i = 0; i < 5; i++)
    {
      g = Singleton<PoolSystem>.Get.Instantiate(HandBluePrefab);
      g.transform.SetParent(transform);
      g.SetActive(false);

      CurrentHandBlueFX.Add(g);
    }
  }

  public void Refresh()
  {
    if (Singleton<GameView>.Get.HandView.HandCards.Count == count)
    {
      return;
    }
    TransformCards = Singleton<GameView>.Get.HandView.AnchorPoints;
    count = TransformCards.Count;

    foreach (var go in CurrentHandBlueFX)
    {
      go.SetActive(false);
    }

    for (int i = 0; i < TransformCards.Count; i++)
    {
      // For example, a card at scale 1 gets an effect at scale 1.05, moved 0.01 along the effect's
      // forward axis from the card's position.
      CurrentHandBlueFX[i].transform.localScale = TransformCards[i].localScale * 1.05f;
      CurrentHandBlueFX[i].transform.localEulerAngles = TransformCards[i].localEulerAngles;
      CurrentHandBlueFX[i].transform.localPosition = TransformCards[i].localPosition;
      CurrentHandBlueFX[i].transform.localPosition += (CurrentHandBlueFX[i].transform.forward * 0.01f);
    }
  }

  public void Show()
  {
    int currentPlayer = GameEngine.Get.ComputeEvents<int>(Singleton<GameManager>.Get.commandList, 0, e_Evaluation.CurrentPlayerID);
    if (Singleton<GameView>.Get.HandView.IsExpanded)
    {
      Hide();
      return;
    }
    if (Singleton<GameView>.Get.CurrentEffect != null && Singleton<GameView>.Get.CurrentEffect.GetEffectType() != e_Effect.Renard)
    {
      Hide();
      return;
    }
    if (Singleton<GameView>.Get.isInterractable && Singleton<GameView>.Get.MainPlayerID == currentPlayer)
    {
      for (int i = 0; i < TransformCards.Count; i++)
      {
        CurrentHandBlueFX[i].SetActive(true);
      }
    }
  }
  public void Hide()
  {
    for (int i = 0; i < TransformCards.Count; i++)
    {
      CurrentHandBlueFX[i].SetActive(false);
    }
  }
}
