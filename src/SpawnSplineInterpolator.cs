/*
 * Keeps timed nodes in the order they are added and evaluates them. Segment wraps or clamps a time
 * and finds the node pair that holds it. Param turns that time into a 0–1 fraction within the
 * pair. The public getters then blend position by cubic Hermite and rotation by slerp. Times must
 * be added in rising order, because Segment scans from the start and Duration is the last node's
 * time. SetAutoCloseMode appends a copy of the first node and switches to looping.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hermite interpolation through timed points (Catmull-Rom tangents), with optional ease in/out
/// per point and a closing point back to the start. The maths under every spline of the game.
/// </summary>
public class SpawnSplineInterpolator
{
    struct Node
    {
        public Vector3 point;
        public Quaternion rot;
        public float time;
        public Vector2 easeIO;
    }

    private List<Node> nodes = new List<Node>();
    public ObstacleWrapMode wrapMode = ObstacleWrapMode.ONCE;

    public int Count { get { return nodes.Count; } }

    public float Duration { get { return nodes.Count > 0 ? nodes[nodes.Count - 1].time : 0; } }

    public void Reset()
    {
        nodes.Clear();
    }

    public void AddPoint(Vector3 pos, Quaternion quat, float timeInSeconds, Vector2 easeInOut)
    {
        nodes.Add(new Node { point = pos, rot = quat, time = timeInSeconds, easeIO = easeInOut });
    }

    /// <summary>Closes the curve: the first point again at closeTime.</summary>
    public void SetAutoCloseMode(float closeTime)
    {
        if (nodes.Count == 0) return;
        Node first = nodes[0];
        // Node is a struct, so only the appended copy gets the new time and the first node keeps
        // its own.
        first.time = closeTime;
        nodes.Add(first);
        wrapMode = ObstacleWrapMode.LOOP;
    }

    int Segment(ref float t)
    {
        float duration = Duration;
        // Looping wraps t into [0, duration), so with duration 10 a time of 23 becomes 3;
        // otherwise t is clamped, so later times hold the last point.
        if (wrapMode == ObstacleWrapMode.LOOP && duration > 0) t = Mathf.Repeat(t, duration);
        else t = Mathf.Clamp(t, 0, duration);
        for (int i = 0; i < nodes.Count - 1; i++)
            if (t <= nodes[i + 1].time) return i;
        return nodes.Count - 2;
    }

    float Param(int i, float t)
    {
        float span = nodes[i + 1].time - nodes[i].time;
        // Two nodes with the same time form a zero-length segment, which counts as finished
        // (fraction 1).
        float p = span > 0 ? (t - nodes[i].time) / span : 1;
        Vector2 e = nodes[i].easeIO;
        // Any non-zero ease vector gives the same smoothstep, because its two values are never
        // read separately.
        return e == Vector2.zero ? p : Mathf.SmoothStep(0, 1, p);
    }

    public Vector3 GetHermiteAtTime(float t)
    {
        if (nodes.Count == 0) return Vector3.zero;
        if (nodes.Count == 1) return nodes[0].point;
        int i = Segment(ref t);
        float u = Param(i, t);
        Vector3 p0 = nodes[i].point, p1 = nodes[i + 1].point;
        // These are Catmull-Rom tangents, half the chord between the neighbours; at either end the
        // node itself stands in for the missing neighbour.
        Vector3 m0 = 0.5f * (p1 - (i > 0 ? nodes[i - 1].point : p0));
        Vector3 m1 = 0.5f * ((i + 2 < nodes.Count ? nodes[i + 2].point : p1) - p0);
        float u2 = u * u, u3 = u2 * u;
        return (2 * u3 - 3 * u2 + 1) * p0 + (u3 - 2 * u2 + u) * m0 + (-2 * u3 + 3 * u2) * p1 + (u3 - u2) * m1;
    }

    public Quaternion GetQuaternionAtTime(float t)
    {
        if (nodes.Count == 0) return Quaternion.identity;
        if (nodes.Count == 1) return nodes[0].rot;
        int i = Segment(ref t);
        return Quaternion.Slerp(nodes[i].rot, nodes[i + 1].rot, Param(i, t));
    }
}
