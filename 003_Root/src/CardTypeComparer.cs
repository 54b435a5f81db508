/*
 * Ranks card types in reverse order of their position in arrayOrder: type 5 sorts first and type 7
 * last, and a type missing from the array (index -1) sorts after all of them.
 */
using System.Collections.Generic;

public class CardTypeComparer : IComparer<e_CardType>
{
    private int[] arrayOrder = new int[] { 7, 6, 1, 0, 2, 4, 3, 5 };

    public int Compare(e_CardType a, e_CardType b)
    {
        int ia = System.Array.IndexOf(arrayOrder, (int)a);
        int ib = System.Array.IndexOf(arrayOrder, (int)b);

        if (ia < ib)
        {
            return 1;
        }
        if (ib < ia)
        {
            return -1;
        }

        return 0;
    }
}
