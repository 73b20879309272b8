/*
 * Removes every child under a transform, deferred or immediately.
 */
using UnityEngine;

public class DeleteChildren
{
    public static void All(Transform parent)
    {
        for (int i = 0, iCount = parent.childCount; i < iCount; i++)
        {
            Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    public static void ImmediateAll(Transform parent)
    {
        for (int i = 0, iCount = parent.childCount; i < iCount; i++)
        {
            // Always index 0: immediate destruction removes each child at once, shifting the rest
            // down.
            Object.DestroyImmediate(parent.GetChild(0).gameObject);
        }
    }
}
