using UnityEngine;

/// <summary>
/// One spawned pickup of a PickupSpawnGroup. The runner meets it through a trigger; a troublemaker
/// (an obstacle that carries pickups off) may take it first.
/// </summary>
public class PickupSpawn : MonoBehaviour
{
    public int spawnID;
    public float radius = 0.4f;
    private bool canContact = true;

    /// <summary>Shows the pickup ready to be met; canContact false for one a troublemaker carries.</summary>
    public void Init(bool canContact)
    {
        this.canContact = canContact;
        Collider col = GetComponent<Collider>();
        if (col == null)
        {
            SphereCollider sphere = gameObject.AddComponent<SphereCollider>();
            sphere.radius = radius;
            col = sphere;
        }
        col.isTrigger = true;
        col.enabled = true;
        gameObject.SetActive(true);
    }

    /// <summary>A troublemaker touched it: true if it took the pickup, which then leaves the road.</summary>
    public bool OnContackTroublemaker()
    {
        if (!canContact || !gameObject.activeSelf) return false;
        canContact = false;
        gameObject.SetActive(false);
        return true;
    }

    public void DestroySelf()
    {
        if (SpawnManager.Instance != null) SpawnManager.Instance.PutbackSpawnObject(gameObject);
        else Destroy(gameObject);
    }
}
