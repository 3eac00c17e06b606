/*
 * Serializable copy of PickupSpawnGroup's settings and transform, with spawnGroupTriggerType held
 * as an int.
 */
using UnityEngine;

[System.Serializable]
public class PickupSpawnGroupData
{
    public string name;
    public int containerId, spawnID, spawnGroupTriggerType;
    public float distance;
    public bool isTriggerCreate;
    public Vector3 localPosition, localScale;
    public Quaternion localRotation;
    public Vector3[] position, splinePointsPos;
}
