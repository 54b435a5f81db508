/*
 * Orders hand card transforms by the index of their CardView's card type in arrayOrder: type 7
 * first and type 5 last, with types missing from the array first of all.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandCardComparer : IComparer<Transform>
{
    private int[] arrayOrder = new int[] { 7, 6, 1, 0, 2, 4, 3, 5 };

    public int Compare(Transform a, Transform b)
    {
        // Each transform must carry a CardView with a Card, or the comparison throws.
        int ia = System.Array.IndexOf(arrayOrder, (int)a.GetComponent<CardView>().Card.CardType);
        int ib = System.Array.IndexOf(arrayOrder, (int)b.GetComponent<CardView>().Card.CardType);

        if (ia < ib)
        {
            return -1;
        }
        if (ib < ia)
        {
            return 1;
        }

        return 0;
    }
}
