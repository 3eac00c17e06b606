/*
 * Mirrors a placed prop to and from its PropSpawnInfo. DeSerialize copies the id, show rate and
 * local transform onto the object, and Serialize reads them back into a new info.
 */
using UnityEngine;

/// <summary>A prop spawned on a road section, placed by its PropSpawnInfo.</summary>
public class PropSpawn : MonoBehaviour
{
    public int spawnID;
    public float showRate = 1f;

    /// <summary>
    /// Local values are relative to the parent, so the prop should be parented to its section
    /// before this runs.
    /// </summary>
    public void DeSerialize(PropSpawnInfo info)
    {
        spawnID = info.spawnID;
        showRate = info.showRate;
        transform.localPosition = info.localPosition;
        transform.localRotation = info.localRotation;
        transform.localScale = info.localScale;
    }

    public PropSpawnInfo Serialize()
    {
        PropSpawnInfo info = new PropSpawnInfo();
        info.spawnID = spawnID;
        info.showRate = showRate;
        info.localPosition = transform.localPosition;
        info.localRotation = transform.localRotation;
        info.localScale = transform.localScale;
        return info;
    }
}
