/*
 * Holds a prop spawn point as plain data and converts it to and from PropSpawnInfoData field by
 * field.
 */
using UnityEngine;

/// <summary>Where a prop (power-up) may appear on a road section, and how likely.</summary>
[System.Serializable]
public class PropSpawnInfo
{
    public int spawnID;
    public float showRate = 1f;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public PropSpawnInfoData Serialize()
    {
        PropSpawnInfoData data = new PropSpawnInfoData();
        data.spawnID = spawnID;
        data.showRate = showRate;
        data.localPosition = localPosition;
        data.localRotation = localRotation;
        data.localScale = localScale;
        return data;
    }

    public void Deserialize(PropSpawnInfoData data)
    {
        spawnID = data.spawnID;
        showRate = data.showRate;
        localPosition = data.localPosition;
        localRotation = data.localRotation;
        // A zero scale, as in data that never set one, reads as one so the prop keeps its size.
        localScale = data.localScale == Vector3.zero ? Vector3.one : data.localScale;
    }
}
