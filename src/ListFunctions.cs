using System.Collections.Generic;
using UnityEngine;

public class ListFunctions
{
    public static List<T> Shuffle<T>(List<T> list, int nTimes)
    {
        for (int i = 0; i < nTimes; i++)
        {
            // Swaps each item with a random one at or before it; the list is shuffled in place and
            // returned.
            for (int j = list.Count - 1; j > 0; j--)
            {
                int k = Random.Range(0, j + 1);
                T item = list[j];
                list[j] = list[k];
                list[k] = item;
            }
        }

        return list;
    }
}
