/*
 * Turns a Segment into a road hierarchy under road. Track nodes are generated first. The model
 * root, editor behaviour, Spline, Ground and floor generator are added next, and the inactive
 * obstacle group comes last. The floor boxes are not built here;
 * RoadModelGenerator.CreateRoadModel has to run afterwards.
 */
using UnityEngine;

/// <summary>The road system: builds a road object from its segment data.</summary>
public static class RoadSystemDll
{
    public static class RoadModelConfig
    {
        /// <summary>
        /// Lays out the road under road: track nodes "Track{path}_{i}" from the segment's chunks, the
        /// Ground that runs on them, a Spline for guide lines, the RoadModelGenerator that makes the
        /// floor under model, and the section's obstacles, props and pickups (Obstacles with one ObstacleGroup).
        /// </summary>
        public static void CreateChunkFromSegmentGenerators(Segment segment, Transform road, Transform model)
        {
            SegmentSequence seq = segment.generator;
            for (int p = 0; p < seq.chunks.Length; p++)
            {
                System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3>();
                foreach (TrackChunk chunk in seq.chunks[p])
                {
                    // Each chunk is initialised with its track material's interpolation resolution
                    // before its interpolatedWaypoints are read.
                    chunk.Init(TrackMaterialFactory.Instance.GetMaterial(chunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION, seq.isForceVerticalY);
                    // Drops the last point collected so far before appending the next chunk, so
                    // each junction yields one node, taken from the later chunk's first waypoint.
                    if (points.Count > 0) points.RemoveAt(points.Count - 1);
                    foreach (TrackWaypoint w in chunk.interpolatedWaypoints) points.Add(w.ModelPosition);
                }
                for (int i = 0; i < points.Count; i++)
                {
                    Transform node = new GameObject("Track" + (p + 1) + "_" + i).transform;
                    node.parent = road;
                    node.localPosition = points[i];
                    // Each node faces the next point; the last node keeps the direction of the
                    // stretch leading into it.
                    Vector3 dir = i + 1 < points.Count ? points[i + 1] - points[i] : points[i] - points[i - 1];
                    node.localRotation = Quaternion.LookRotation(dir, Vector3.up);
                }
            }
            // Without a given model, an empty child at the road's origin takes its place, so the
            // floor objects always get a parent.
            if (model == null)
            {
                model = new GameObject("model").transform;
                model.parent = road;
                model.localPosition = Vector3.zero;
                model.localRotation = Quaternion.identity;
            }
            SegmentGeneratorEditorBehavior editor = road.gameObject.AddComponent<SegmentGeneratorEditorBehavior>();
            editor.segmentGenerator = seq;
            if (road.GetComponent<Spline>() == null) road.gameObject.AddComponent<Spline>();

            Ground ground = road.GetComponent<Ground>();
            if (ground == null) ground = road.gameObject.AddComponent<Ground>();
            // Collect runs only after splineRanges are set and the Track nodes exist under road.
            ground.splineRanges = segment.splineRanges;
            ground.Collect();

            RoadModelGenerator generator = road.gameObject.AddComponent<RoadModelGenerator>();
            generator.model = model;
            // Floor width comes from the segment; thickness keeps the generator's default.
            generator.width = segment.width;

            // A road with no obstacles, props or pickups gets neither a group nor an Obstacles
            // component.
            if (segment.obstacles.Length > 0 || segment.props.Length > 0 || segment.pickups.Length > 0)
            {
                GameObject groupObj = new GameObject("Obstacle1");
                groupObj.transform.parent = road;
                groupObj.transform.localPosition = Vector3.zero;
                groupObj.transform.localRotation = Quaternion.identity;
                // Created inactive, so its contents stay off until the group is enabled.
                groupObj.SetActive(false);
                ObstacleGroup group = groupObj.AddComponent<ObstacleGroup>();
                group.obstacleInfoList = segment.obstacles;
                group.propSpawnInfos = segment.props;
                group.pickupGroups = new PickupSpawnGroup[segment.pickups.Length];
                for (int i = 0; i < segment.pickups.Length; i++)
                {
                    GameObject pickupObj = new GameObject(segment.pickups[i].name);
                    pickupObj.transform.parent = groupObj.transform;
                    group.pickupGroups[i] = pickupObj.AddComponent<PickupSpawnGroup>();
                    // Each pickup group gets its own child under the group and is filled from the
                    // segment's pickup data.
                    group.pickupGroups[i].Deserialize(segment.pickups[i], true);
                }
                Obstacles obstacles = road.gameObject.AddComponent<Obstacles>();
                obstacles.obstacle = new GameObject[] { groupObj };
                obstacles.build = new GameObject[0];
            }
        }
    }
}
