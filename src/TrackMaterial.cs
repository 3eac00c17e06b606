/// <summary>The surface of a track chunk: how finely its waypoints are interpolated.</summary>
public class TrackMaterial
{
    public int WAYPOINT_INTERPOLATION_RESOLUTION = 1;
}
