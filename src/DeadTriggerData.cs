/*
 * A serializable named trigger box: its local transform, collider bounds and a resurrectPosition.
 */
using UnityEngine;

[System.Serializable]
public class DeadTriggerData
{
    public string name;
    public Vector3 localPosition, localScale, colliderCenter, colliderSize, resurrectPosition;
    public Quaternion localRotation;
}
