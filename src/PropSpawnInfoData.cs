/*
 * Flat saved form of a prop spawn point, filled by PropSpawnInfo.Serialize.
 */
using UnityEngine;

[System.Serializable]
public class PropSpawnInfoData
{
    public int spawnID;
    public float showRate;
    public Vector3 localPosition, localScale;
    public Quaternion localRotation;
}
