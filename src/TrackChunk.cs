using UnityEngine;

/// <summary>A stretch of one track: control waypoints placed by position and rotation in the road.</summary>
public class TrackChunk
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public int trackType;
    public Vector3[] waypoints = new Vector3[0];
    public TrackWaypoint[] interpolatedWaypoints = new TrackWaypoint[0];

    /// <summary>Splits each stretch between control waypoints into resolution parts; forceVerticalY keeps the height of the first point.</summary>
    public void Init(int resolution, bool forceVerticalY)
    {
        resolution = Mathf.Max(1, resolution);
        if (waypoints.Length < 2)
        {
            interpolatedWaypoints = new TrackWaypoint[waypoints.Length];
            for (int i = 0; i < waypoints.Length; i++) interpolatedWaypoints[i] = new TrackWaypoint(waypoints[i]);
            return;
        }
        interpolatedWaypoints = new TrackWaypoint[(waypoints.Length - 1) * resolution + 1];
        for (int i = 0; i < interpolatedWaypoints.Length; i++)
        {
            int s = Mathf.Min(i / resolution, waypoints.Length - 2);
            Vector3 p = Vector3.Lerp(waypoints[s], waypoints[s + 1], (i - s * resolution) / (float)resolution);
            if (forceVerticalY) p.y = waypoints[0].y;
            interpolatedWaypoints[i] = new TrackWaypoint(p);
            interpolatedWaypoints[i].ModelPosition = rotation * p + position;
        }
    }
}
