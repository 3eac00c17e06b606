using System.Collections.Generic;
using UnityEngine;

/// <summary>A guide line over a stretch of a Ground's track nodes, walked by distance.</summary>
public class Spline : MonoBehaviour
{
    public struct Point
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    [System.NonSerialized] public Transform[] nodes;
    [System.NonSerialized] public int startIndex;
    private SpawnSplineInterpolator interp = new SpawnSplineInterpolator();

    /// <summary>Lays the line through the nodes, timed by the distance between them.</summary>
    public void Init()
    {
        interp.Reset();
        if (nodes == null || nodes.Length == 0) return;
        float d = 0;
        for (int i = 0; i < nodes.Length; i++)
        {
            if (i > 0) d += Vector3.Distance(nodes[i - 1].position, nodes[i].position);
            interp.AddPoint(nodes[i].position, nodes[i].rotation, d, Vector2.zero);
        }
    }

    public float Length { get { return interp.Duration; } }

    public Point GetPointAtDistance(float distance)
    {
        Point p = new Point();
        p.position = interp.GetHermiteAtTime(distance);
        p.rotation = interp.GetQuaternionAtTime(distance);
        return p;
    }

    public Quaternion GetQuaternionAtDistance(float distance)
    {
        return interp.GetQuaternionAtTime(distance);
    }
}
