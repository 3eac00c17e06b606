/*
 * At play time ShowPickup takes one pooled object per stored local position from SpawnManager,
 * parents it here and initialises its PickupSpawn. HidePickup returns a single pickup to the pool
 * by index. In the editor the same positions live as child objects: SerializeEditor reads them
 * into position and deletes the children, and DeserializeEditor lays them out again. Serialize and
 * Deserialize copy the settings and transform to and from PickupSpawnGroupData.
 */
using UnityEngine;

/// <summary>
/// A row of pickups (coins) on a road section: local positions, the pickup kind (spawnID, 1-based
/// into SpawnManager.pickups) and when it appears (ObstacleGroup's show distance, its own
/// distance, or a trigger).
/// </summary>
public class PickupSpawnGroup : MonoBehaviour
{
    public int containerId;
    /// <summary>
    /// 1-based, so the default of 1 selects pickups[0].
    /// </summary>
    public int spawnID = 1;
    public SpawnGroupTriggerType spawnGroupTriggerType;
    public float distance;
    public bool isTriggerCreate;
    public Vector3[] position;
    public Vector3[] splinePointsPos;
    /// <summary>
    /// Runtime-only state, kept out of Unity serialization; Deserialize resets isSpawned to false.
    /// </summary>
    [System.NonSerialized] public bool isSpawned;
    /// <summary>
    /// Starts empty so that HidePickup's bounds check holds before ShowPickup has run.
    /// </summary>
    [System.NonSerialized] public GameObject[] pickupArr = new GameObject[0];

    public Vector3 StartPickupPosition()
    {
        // The first pickup's world position, or the group's own position when there are none.
        return position != null && position.Length > 0 ? transform.TransformPoint(position[0]) : transform.position;
    }

    public void ShowPickup()
    {
        // Returns silently, creating nothing, when positions, the manager or its pickup list are
        // missing.
        if (position == null || SpawnManager.Instance == null || SpawnManager.Instance.pickups == null) return;
        // For a list of 3, spawnID values 1 to 3 are accepted and 3 maps to pickups[2]; 0 and 4
        // are rejected.
        if (spawnID < 1 || spawnID > SpawnManager.Instance.pickups.Length) return;
        pickupArr = new GameObject[position.Length];
        for (int i = 0; i < position.Length; i++)
        {
            GameObject obj = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.pickups[spawnID - 1], false);
            // The parent is set before localPosition, so each position is taken relative to this
            // group.
            obj.transform.parent = transform;
            obj.transform.localPosition = position[i];
            obj.transform.localRotation = Quaternion.identity;
            PickupSpawn spawn = obj.GetComponent<PickupSpawn>();
            // A PickupSpawn is added when the pooled object lacks one, so Init can always be
            // called.
            if (spawn == null) spawn = obj.AddComponent<PickupSpawn>();
            spawn.spawnID = spawnID;
            spawn.Init(true);
            pickupArr[i] = obj;
        }
    }

    public void HidePickup(int index)
    {
        // An index out of range or an already hidden slot does nothing, so a second call for the
        // same index has no effect.
        if (index < 0 || index >= pickupArr.Length || pickupArr[index] == null) return;
        SpawnManager.Instance.PutbackSpawnObject(pickupArr[index]);
        pickupArr[index] = null;
    }

    /// <summary>Editor: takes the pickup positions from the children laid out in the scene.</summary>
    public void SerializeEditor()
    {
        // The true argument includes inactive children.
        PickupSpawn[] spawns = GetComponentsInChildren<PickupSpawn>(true);
        // With no children, position keeps its previous value.
        if (spawns.Length == 0) return;
        position = new Vector3[spawns.Length];
        for (int i = 0; i < spawns.Length; i++)
        {
            position[i] = spawns[i].transform.localPosition;
            // Each child is removed as it is read, leaving position as the only record of the
            // layout.
            DestroyImmediate(spawns[i].gameObject);
        }
    }

    /// <summary>Editor: lays the pickups out again as children.</summary>
    public void DeserializeEditor()
    {
        if (position == null || SpawnManager.Instance == null) return;
        for (int i = 0; i < position.Length; i++)
        {
            // Asks for an editor object of kind SpawnType.收集物; at the first null the loop stops,
            // leaving earlier pickups placed.
            GameObject obj = SpawnManager.Instance.GetSpawnObjectInEdit(SpawnType.收集物, spawnID);
            if (obj == null) return;
            obj.transform.parent = transform;
            obj.transform.localPosition = position[i];
        }
    }

    public PickupSpawnGroupData Serialize()
    {
        PickupSpawnGroupData data = new PickupSpawnGroupData();
        data.name = name;
        data.containerId = containerId;
        data.spawnID = spawnID;
        data.spawnGroupTriggerType = (int)spawnGroupTriggerType;
        data.distance = distance;
        data.isTriggerCreate = isTriggerCreate;
        data.localPosition = transform.localPosition;
        data.localRotation = transform.localRotation;
        data.localScale = transform.localScale;
        // The arrays are assigned, not copied, so the data record and this component share them.
        data.position = position;
        data.splinePointsPos = splinePointsPos;
        return data;
    }

    public void Deserialize(PickupSpawnGroupData data, bool isPlaying)
    {
        name = data.name;
        containerId = data.containerId;
        spawnID = data.spawnID;
        spawnGroupTriggerType = (SpawnGroupTriggerType)data.spawnGroupTriggerType;
        distance = data.distance;
        isTriggerCreate = data.isTriggerCreate;
        transform.localPosition = data.localPosition;
        transform.localRotation = data.localRotation;
        // A zero scale, as in a record that never set it, becomes one so the group is not
        // collapsed to a point.
        transform.localScale = data.localScale == Vector3.zero ? Vector3.one : data.localScale;
        position = data.position;
        splinePointsPos = data.splinePointsPos;
        // Cleared so the freshly loaded group can be spawned again.
        isSpawned = false;
        // Child pickups are laid out only in edit mode; during play ShowPickup builds them
        // instead.
        if (!isPlaying) DeserializeEditor();
    }
}
