/*
 * Gathers a road's track nodes from its children into paths, keeps one path current, and answers
 * where a position lies along that path. Collect groups the nodes by path and index, drops paths
 * with fewer than two nodes, and applies the default path. Reset makes a path current, and every
 * lookup works on that current trackNode. nextGround and preGround link neighbouring roads,
 * letting SetTrackInfo look at the next road's first segment. Update recycles an old road once the
 * runner is far past its end or behind its start.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A road of the new road system. Its tracks are chains of nodes, direct children named
/// "Track{path}_{index}" (path from 1) facing along the road; a road has one track per path
/// (a fork has several). The road system builds them from the road's segment data
/// (Resources/Segments/&lt;name&gt;); a Ground that finds none on its object builds them itself.
/// </summary>
public class Ground : MonoBehaviour
{
    [System.Serializable]
    public class TrackNode
    {
        public Transform[] nodes;
    }

    public static int serchNum;

    public Transform StartPoint;
    public Transform EndPoint;
    public Transform DefaultStartPoint;
    public Transform DefaultEndPoint;
    [HideInInspector] public Ground nextGround;
    [HideInInspector] public Ground preGround;
    public TrackNode[] trackNodes;
    /// <summary>
    /// The current path's nodes, set by Reset and indexed by every lookup below.
    /// </summary>
    [HideInInspector] public Transform[] trackNode;
    /// <summary>Guide-line stretches, three ints each: path, first node, last node.</summary>
    public int[] splineRanges;
    /// <summary>
    /// Also the largest sideways distance FindSegment accepts; a point farther than this from every
    /// segment counts as lying beside none of them.
    /// </summary>
    public float roadWidth = 60;

    public int roadID = 1;
    public int curRoadID = 1;
    public int sceneID;
    public int SceneID;
    public int SceneMapId;
    public int obstacleID;
    public int buildID;
    public BuildLoadType buildLoadType;
    public float moveSpeed;
    public bool isOld;
    public bool isStartPos;
    /// <summary>
    /// A 1-based path number used when Reset is given 0 or less; SetDefaultTrackNode keeps it
    /// within the path count.
    /// </summary>
    private int defaultRoadID = 1;

    void Awake()
    {
        Collect();
        // Pooled copies carry "(Clone)"; stripping it gives the name used to find the segment
        // file.
        string road = name.Replace("(Clone)", "");
        TextAsset data = Resources.Load("Segments/" + road, typeof(TextAsset)) as TextAsset;
        // Segment data is used only when no Track children were collected and the file is
        // non-empty, so a road with placed nodes ignores it.
        if (trackNodes.Length == 0 && data != null && data.bytes.Length > 0)
        {
            Segment segment = AssetManager.LoadRoadSystemSegment(road);
            if (segment != null)
            {
                RoadSystemDll.RoadModelConfig.CreateChunkFromSegmentGenerators(segment, transform, null);
                GetComponent<RoadModelGenerator>().CreateRoadModel();
            }
        }
    }

    /// <summary>Gathers the track nodes from the children and puts the ground on its default path.</summary>
    public void Collect()
    {
        SortedDictionary<int, SortedDictionary<int, Transform>> paths = new SortedDictionary<int, SortedDictionary<int, Transform>>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform c = transform.GetChild(i);
            if (!c.name.StartsWith("Track")) continue;
            // Substring(5) drops "Track", so "Track2_07" gives path 2 and index 7. Names that do
            // not split into exactly two integers are skipped.
            string[] parts = c.name.Substring(5).Split('_');
            int p, n;
            if (parts.Length != 2 || !int.TryParse(parts[0], out p) || !int.TryParse(parts[1], out n)) continue;
            if (!paths.ContainsKey(p)) paths.Add(p, new SortedDictionary<int, Transform>());
            // A repeated path and index keeps the child found later.
            paths[p][n] = c;
        }
        List<TrackNode> list = new List<TrackNode>();
        // SortedDictionary keeps paths and nodes in ascending order, and the list index becomes
        // the path number: if paths 1 and 3 exist, path 3 is then roadID 2.
        foreach (var p in paths.Values)
        {
            TrackNode t = new TrackNode();
            t.nodes = new List<Transform>(p.Values).ToArray();
            // A one-node path has no segment and is dropped, which also shifts the numbers of
            // later paths down by one.
            if (t.nodes.Length > 1) list.Add(t);
        }
        trackNodes = list.ToArray();
        if (trackNodes.Length > 0)
        {
            SetDefaultTrackNode(defaultRoadID);
            Reset(defaultRoadID);
        }
    }

    void Update()
    {
        if (!isOld || PlayerControl.self == null || EndPoint == null) return;
        // The runner's signed distance past the end node along the end node's forward; it is
        // negative while the runner has not reached the end.
        float behind = Vector3.Dot(EndPoint.forward, PlayerControl.self.tr.position - EndPoint.position);
        // Left far behind, or an ended run's road once the next run starts before it.
        bool before = StartPoint != null && Vector3.Dot(StartPoint.forward, PlayerControl.self.tr.position - StartPoint.position) < 0;
        if (behind > MapManager.Instance.hideObstacleDistance || before) Recycle();
    }

    /// <summary>Hands a road the runner has left far behind back to the pool.</summary>
    void Recycle()
    {
        // A link is cleared only where the neighbour still points back here, so a neighbour
        // already linked to another road keeps that link.
        if (nextGround != null && nextGround.preGround == this) nextGround.preGround = null;
        if (preGround != null && preGround.nextGround == this) preGround.nextGround = null;
        nextGround = preGround = null;
        string[] parts = name.Split('_');
        // Names with more than three underscore-separated parts are cut back to the first three,
        // so "a_b_c_d" becomes "a_b_c".
        if (parts.Length > 3) name = parts[0] + "_" + parts[1] + "_" + parts[2];
        Obstacles obs = GetComponent<Obstacles>();
        // startScene roads are destroyed, roads with Obstacles go through OnDisableObstacle, and
        // others go to AssetManager's pool; all of them are deactivated.
        if (name.StartsWith("startScene")) Destroy(gameObject);
        else if (obs != null) obs.OnDisableObstacle();
        else AssetManager.self.addObject(gameObject);
        gameObject.SetActive(false);
    }

    public void SetOldFlag(bool old)
    {
        isOld = old;
    }

    public void SetDefaultTrackNode(int pathID)
    {
        if (trackNodes == null || trackNodes.Length == 0) return;
        // Values of 0 or less mean path 1, and larger values clamp to the path count: with 2
        // paths, 5 gives 2.
        defaultRoadID = Mathf.Clamp(pathID <= 0 ? 1 : pathID, 1, trackNodes.Length);
        Transform[] nodes = trackNodes[defaultRoadID - 1].nodes;
        DefaultStartPoint = nodes[0];
        DefaultEndPoint = nodes[nodes.Length - 1];
    }

    /// <summary>Puts the runner's track on path pathId (0: the default path) and marks the road new.</summary>
    public void Reset(int pathId)
    {
        if (trackNodes == null || trackNodes.Length == 0) return;
        // A pathId of 0 or less takes the default path; roadID and curRoadID both get the clamped
        // result.
        roadID = curRoadID = Mathf.Clamp(pathId <= 0 ? defaultRoadID : pathId, 1, trackNodes.Length);
        trackNode = trackNodes[roadID - 1].nodes;
        StartPoint = trackNode[0];
        EndPoint = trackNode[trackNode.Length - 1];
        // A reset road counts as new again and starts on its first segment. It also copies the
        // runner's current speed when a runner exists.
        isOld = false;
        isStartPos = true;
        if (PlayerControl.self != null) moveSpeed = PlayerControl.self.curSpeed;
    }

    public float TrackLength()
    {
        float d = 0;
        // Sums the 3D distances between nodes, so height changes add length, unlike FindSegment's
        // flat test.
        for (int i = 0; i + 1 < trackNode.Length; i++) d += Vector3.Distance(trackNode[i].position, trackNode[i + 1].position);
        return d;
    }

    /// <summary>Segment of the current track whose stretch holds position, or -1.</summary>
    public int GetWaypointIndex(Vector3 position)
    {
        return FindSegment(trackNode, position);
    }

    int FindSegment(Transform[] nodes, Vector3 position)
    {
        int best = -1;
        float bestSide = roadWidth;
        // Each segment is flattened to the ground plane. The point must fall between the segment's
        // ends along it, and among such segments the smallest sideways distance, up to roadWidth,
        // wins.
        for (int i = 0; nodes != null && i + 1 < nodes.Length; i++)
        {
            Vector3 seg = nodes[i + 1].position - nodes[i].position;
            Vector3 flat = new Vector3(seg.x, 0, seg.z);
            Vector3 rel = position - nodes[i].position;
            rel.y = 0;
            float len = flat.magnitude;
            // A zero-length or vertical segment has no flat direction and is skipped.
            if (len < 0.001f) continue;
            float along = Vector3.Dot(rel, flat / len);
            if (along < 0 || along > len) continue;
            float side = (rel - flat / len * along).magnitude;
            // Using <= lets a later segment win a tie: a point exactly on a shared node matches
            // segment i at its end and segment i+1 at its start, and i+1 is chosen.
            if (side <= bestSide)
            {
                bestSide = side;
                best = i;
            }
        }
        return best;
    }

    public bool MoveDirection(Vector3 position, ref TrackInfo info, bool changeCurGround)
    {
        serchNum++;
        // Returns false when the position lies beside no segment of the current path. This is the
        // runner's lookup, so it also updates isStartPos.
        int index = FindSegment(trackNode, position);
        if (index < 0) return false;
        SetTrackInfo(index, position, info, true);
        return true;
    }

    public bool MoveDirectionBehindPlayer(Vector3 position, ref TrackInfo info)
    {
        serchNum++;
        // The same lookup as MoveDirection, but it leaves isStartPos untouched.
        int index = FindSegment(trackNode, position);
        if (index < 0) return false;
        SetTrackInfo(index, position, info, false);
        return true;
    }

    /// <summary>Fills info with segment index of the current track at the point nearest position.</summary>
    public void SetTrackInfo(int index, Vector3 position, TrackInfo info, bool isRunner)
    {
        // The clamp keeps index+1 a valid node, so an index past the end maps to the last segment;
        // the path needs at least two nodes.
        index = Mathf.Clamp(index, 0, trackNode.Length - 2);
        info.ground = this;
        info.id = index;
        info.start = trackNode[index].position;
        info.direct = trackNode[index + 1].position - info.start;
        // The next direction comes from the following segment, else from the next road's first
        // segment, else repeats this segment's direction.
        if (index + 2 < trackNode.Length) info.nextDirect = trackNode[index + 2].position - trackNode[index + 1].position;
        else if (nextGround != null && nextGround.trackNode != null && nextGround.trackNode.Length > 1)
            info.nextDirect = nextGround.trackNode[1].position - nextGround.trackNode[0].position;
        else info.nextDirect = info.direct;
        float len = info.direct.magnitude;
        // The distance along the segment is the projection clamped to [0, len]. For a segment 10
        // long, a point projecting 12 along gives deltaDistance 10 and percent 1.
        info.deltaDistance = Mathf.Clamp(Vector3.Dot(position - info.start, info.direct / len), 0, len);
        info.percent = info.deltaDistance / len;
        // Only the runner's lookup records whether it is still on the first segment.
        if (isRunner) isStartPos = index == 0;
    }

    public void SetTrackInfoAtDistance(float along, TrackInfo info)
    {
        for (int i = 0; i + 1 < trackNode.Length; i++)
        {
            float len = Vector3.Distance(trackNode[i].position, trackNode[i + 1].position);
            // Walks the segments, subtracting each length until the distance fits; the last
            // segment takes any remainder, capped at its end. With lengths 10 and 5, a distance of
            // 12 lands 2 into the second segment, and 20 lands at its end.
            if (along <= len || i + 2 == trackNode.Length)
            {
                Vector3 dir = (trackNode[i + 1].position - trackNode[i].position).normalized;
                SetTrackInfo(i, trackNode[i].position + dir * Mathf.Min(along, len), info, false);
                return;
            }
            along -= len;
        }
    }

    /// <summary>The runner follows the nearest path of a fork: a switch of path refits info.</summary>
    public void ResetTrackID(Vector3 position, TrackInfo info)
    {
        // A road with a single path has nothing to switch to.
        if (trackNodes.Length < 2) return;
        int best = roadID;
        float bestDist = float.MaxValue;
        for (int p = 0; p < trackNodes.Length; p++)
        {
            Transform[] nodes = trackNodes[p].nodes;
            // Each path uses the same roadWidth test, and a path the position lies beside none of
            // is skipped.
            int i = FindSegment(nodes, position);
            if (i < 0) continue;
            Vector3 dir = (nodes[i + 1].position - nodes[i].position).normalized;
            Vector3 rel = position - nodes[i].position;
            // Sideways distance is measured here in 3D and squared, so height differences count
            // when paths are compared, unlike FindSegment's flat measure.
            float side = (rel - dir * Vector3.Dot(rel, dir)).sqrMagnitude;
            if (side < bestDist)
            {
                bestDist = side;
                best = p + 1;
            }
        }
        if (best != roadID)
        {
            // Reset also clears isOld and refreshes moveSpeed; the refit that follows sets
            // isStartPos from the segment on the new path.
            Reset(best);
            int index = FindSegment(trackNode, position);
            if (index >= 0) SetTrackInfo(index, position, info, true);
        }
    }

    /// <summary>First and last node of the guide-line stretch of the current path holding waypointIndex, or null.</summary>
    public int[] GetSplineNodesInfo(int waypointIndex)
    {
        // Entries are read in groups of three, and a trailing group of fewer than three is
        // ignored. The first node is inclusive and the last exclusive: with 2, 4, 9, path 2
        // matches waypoints 4 through 8.
        for (int i = 0; splineRanges != null && i + 2 < splineRanges.Length; i += 3)
        {
            if (splineRanges[i] == roadID && waypointIndex >= splineRanges[i + 1] && waypointIndex < splineRanges[i + 2])
                return new int[] { splineRanges[i + 1], splineRanges[i + 2] };
        }
        return null;
    }
}
