using UnityEngine;

/// <summary>
/// A place on a Ground's current track: segment id (between trackNode[id] and trackNode[id + 1]),
/// the segment's start and direction, the next segment's direction, and the distance
/// (deltaDistance) and fraction (percent) along the segment. id -1 means the place lies beyond
/// the ground's ends; deltaDistance then holds how far beyond.
/// </summary>
public class TrackInfo
{
    public Ground ground;
    public int id = -1;
    public Vector3 start;
    public Vector3 direct = Vector3.forward;
    public Vector3 nextDirect = Vector3.forward;
    public float percent;
    public float deltaDistance;

    public TrackInfo Clone()
    {
        return (TrackInfo)MemberwiseClone();
    }

    public void CopyFrom(TrackInfo other)
    {
        ground = other.ground;
        id = other.id;
        start = other.start;
        direct = other.direct;
        nextDirect = other.nextDirect;
        percent = other.percent;
        deltaDistance = other.deltaDistance;
    }

    public Vector3 GetCurrentTrackPosition()
    {
        return start + direct.normalized * deltaDistance;
    }

    public Quaternion GetCurrentTrackRotation()
    {
        return Quaternion.LookRotation(Vector3.Lerp(direct, nextDirect, percent), Vector3.up);
    }

    public float GetDistanceFromStart()
    {
        if (ground == null || id < 0) return deltaDistance;
        Transform[] nodes = ground.trackNode;
        float d = deltaDistance;
        for (int i = 0; i < id && i + 1 < nodes.Length; i++)
            d += Vector3.Distance(nodes[i].position, nodes[i + 1].position);
        return d;
    }

    public float GetDistanceToEnd()
    {
        if (ground == null) return 0;
        return ground.TrackLength() - GetDistanceFromStart();
    }

    public TrackInfo MoveToStart()
    {
        TrackInfo t = Clone();
        ground.SetTrackInfo(0, ground.trackNode[0].position, t, false);
        return t;
    }

    /// <summary>Moves the place back along the track by distance (forward when negative).</summary>
    public static TrackInfo operator -(TrackInfo info, float distance)
    {
        TrackInfo t = info.Clone();
        if (t.ground == null || t.id < 0) return t;
        float along = t.GetDistanceFromStart() - distance;
        float length = t.ground.TrackLength();
        if (along < 0)
        {
            t.id = -1;
            t.deltaDistance = -along;
            return t;
        }
        if (along > length)
        {
            t.id = -1;
            t.deltaDistance = along - length;
            return t;
        }
        t.ground.SetTrackInfoAtDistance(along, t);
        return t;
    }

    /// <summary>Track distance from b forward to a, across neighbouring grounds.</summary>
    public static float operator -(TrackInfo a, TrackInfo b)
    {
        if (a.ground == b.ground || a.ground == null || b.ground == null)
            return a.GetDistanceFromStart() - b.GetDistanceFromStart();
        float d = a.GetDistanceFromStart() + b.GetDistanceToEnd();
        for (Ground g = b.ground.nextGround; g != null && g != a.ground; g = g.nextGround)
            d += g.TrackLength();
        for (Ground g = b.ground.nextGround; g != null; g = g.nextGround)
            if (g == a.ground) return d;
        return -(b.GetDistanceFromStart() + a.GetDistanceToEnd());
    }
}
