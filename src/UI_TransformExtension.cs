/*
 * Extension helpers: one destroys every child of a transform, and the other resets its local
 * position, rotation and scale to the identity.
 */
using UnityEngine;

/// <summary>Transform helpers of the panels.</summary>
public static class UI_TransformExtension
{
    public static void DeleteAllChild(this Transform trans)
    {
        for (int i = trans.childCount - 1; i >= 0; i--)
            Object.Destroy(trans.GetChild(i).gameObject);
    }

    public static void ResetTransform(this Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }
}
