/*
 * A serializable set of local position, rotation and scale, plus a center and a size.
 */
using UnityEngine;

[System.Serializable]
public class TriggerTargetData
{
    public Vector3 localPosition, localScale, center, size;
    public Quaternion localRotation;
}
