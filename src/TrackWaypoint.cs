using UnityEngine;

/// <summary>A point of a track chunk: position in the chunk, ModelPosition in the road.</summary>
public class TrackWaypoint
{
    public Vector3 position;
    public Vector3 ModelPosition;

    public TrackWaypoint(Vector3 position)
    {
        this.position = position;
    }
}
