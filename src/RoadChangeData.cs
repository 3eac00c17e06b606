/*
 * Saved local transform, collider box and swipe direction for a road change.
 */
using UnityEngine;

[System.Serializable]
public class RoadChangeData
{
    public int swipeDir;
    public Vector3 localPosition, localScale, colliderCenter, colliderSize;
    public Quaternion localRotation;
}
