using System.Collections.Generic;
using UnityEngine;

public class ListFunctions
{
    public static List<T> Shuffle<T>(List<T> list, int nTimes)
    {
        for (int i = 0; i < nTimes; i++)
        {
            // The comparer returns random results, so the order depends on the sort and is not a
            // uniform shuffle; the list is sorted in place and returned.
            list.Sort((x, y) => Random.value.CompareTo(Random.value));
        }

        return list;
    }
}
