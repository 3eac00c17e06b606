/*
 * Builds collider-only floor objects along a road's track nodes, one BoxCollider object under
 * model for each pair of neighbouring nodes on every path. Nothing is built until CreateRoadModel
 * is called, and isCreated is set once it finishes.
 */
using UnityEngine;

/// <summary>Makes a road's floor: a box on the Ground layer under each stretch of every track.</summary>
public class RoadModelGenerator : MonoBehaviour
{
    public Transform model;
    public float width = 4;
    public float thickness = 1;
    [System.NonSerialized] public bool isCreated;

    public void CreateRoadModel()
    {
        Ground ground = GetComponent<Ground>();
        if (ground == null || ground.trackNodes == null) return;
        if (model == null) model = transform;
        int layer = LayerMask.NameToLayer("Ground");
        for (int p = 0; p < ground.trackNodes.Length; p++)
        {
            Transform[] nodes = ground.trackNodes[p].nodes;
            for (int i = 0; i + 1 < nodes.Length; i++)
            {
                Vector3 a = nodes[i].position, b = nodes[i + 1].position;
                GameObject floor = new GameObject("Floor" + (p + 1) + "_" + i);
                floor.layer = layer;
                floor.transform.parent = model;
                // The centre is the midpoint lowered by half the thickness, so the top face sits
                // at node height. For example, a=(0,0,0), b=(0,0,10) and thickness 1 give position
                // (0,-0.5,5) and a 4x1x10 box.
                floor.transform.position = (a + b) * 0.5f - Vector3.up * thickness * 0.5f;
                floor.transform.rotation = Quaternion.LookRotation(b - a, Vector3.up);
                BoxCollider box = floor.AddComponent<BoxCollider>();
                box.size = new Vector3(width, thickness, Vector3.Distance(a, b));
            }
        }
        isCreated = true;
    }
}
