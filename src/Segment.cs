using UnityEngine;

/// <summary>
/// A road as data (Resources/Segments/&lt;road&gt;): its tracks, floor width, guide-line stretches and
/// the obstacle, prop and pickup layout of its section.
/// </summary>
public class Segment
{
    public string id;
    public SegmentSequence generator = new SegmentSequence();
    public float width = 4;
    public int[] splineRanges = new int[0];
    public ObstacleComponentFieldInfo[] obstacles = new ObstacleComponentFieldInfo[0];
    public PropSpawnInfo[] props = new PropSpawnInfo[0];
    public PickupSpawnGroupData[] pickups = new PickupSpawnGroupData[0];
}
