/*
 * Turns a segment's UTF-8 JSON bytes into a Segment created by the given factory, returning null
 * for null or empty input. Each top-level section is optional; when present it fills the matching
 * Segment field. Tracks become a jagged array of TrackChunks, splines a flat int array, and
 * obstacles, props and pickups their own records. Numbers go through Float, so integer and
 * floating JSON values both read, and vectors are read by Vec from three-element arrays.
 */
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Reads a segment file (JSON): {"width", "tracks": [[{"position","rotation","type","waypoints"}]],
/// "splines": [path, first, last, ...], "obstacles": [{"id","position","size","center","type"}],
/// "props": [{"spawnID","position","showRate"}], "pickups": [{"spawnID","distance","positions"}]};
/// vectors are [x, y, z].
/// </summary>
public static class DataSerializer
{
    public static object Deserialize(byte[] bytes, SegmentFactory factory)
    {
        if (bytes == null || bytes.Length == 0) return null;
        // Invalid JSON makes JsonMapper.ToObject throw before the factory is asked for a segment.
        JsonData root = JsonMapper.ToObject(Encoding.UTF8.GetString(bytes));
        Segment segment = factory.CreateSegment();
        if (root.ContainsKey("width")) segment.width = Float(root["width"]);
        if (root.ContainsKey("tracks"))
        {
            List<TrackChunk[]> tracks = new List<TrackChunk[]>();
            // Each inner array is one path's chain of chunks; the outer order becomes the order of
            // generator.chunks.
            foreach (JsonData track in root["tracks"])
            {
                List<TrackChunk> chunks = new List<TrackChunk>();
                foreach (JsonData c in track)
                {
                    TrackChunk chunk = factory.CreateChunk();
                    if (c.ContainsKey("position")) chunk.position = Vec(c["position"]);
                    // Rotation is stored as Euler angles in degrees and converted to a quaternion
                    // here.
                    if (c.ContainsKey("rotation")) chunk.rotation = Quaternion.Euler(Vec(c["rotation"]));
                    if (c.ContainsKey("type")) chunk.trackType = (int)c["type"];
                    List<Vector3> points = new List<Vector3>();
                    // Unlike position, rotation and type, waypoints is read without a ContainsKey
                    // check, so every chunk must carry it.
                    foreach (JsonData p in c["waypoints"]) points.Add(Vec(p));
                    chunk.waypoints = points.ToArray();
                    chunks.Add(chunk);
                }
                tracks.Add(chunks.ToArray());
            }
            segment.generator.chunks = tracks.ToArray();
        }
        if (root.ContainsKey("splines"))
        {
            List<int> ranges = new List<int>();
            // Values are copied in order with no grouping or validation, so a count not divisible
            // by three is kept as it is.
            foreach (JsonData v in root["splines"]) ranges.Add((int)v);
            segment.splineRanges = ranges.ToArray();
        }
        if (root.ContainsKey("obstacles"))
        {
            List<ObstacleComponentFieldInfo> list = new List<ObstacleComponentFieldInfo>();
            foreach (JsonData o in root["obstacles"])
            {
                ObstacleComponentFieldInfo info = new ObstacleComponentFieldInfo();
                // id and position are required for each obstacle. Rotation and scale are fixed at
                // identity and one, because the format carries neither.
                info.obstacleID = (int)o["id"];
                info.localPosition = Vec(o["position"]);
                info.localRotation = Quaternion.identity;
                info.localScale = Vector3.one;
                // Size and center stay at Vector3's default of zero when absent.
                if (o.ContainsKey("size")) info.colliderSize = Vec(o["size"]);
                if (o.ContainsKey("center")) info.colliderCenter = Vec(o["center"]);
                list.Add(info);
            }
            segment.obstacles = list.ToArray();
        }
        if (root.ContainsKey("props"))
        {
            List<PropSpawnInfo> list = new List<PropSpawnInfo>();
            foreach (JsonData o in root["props"])
            {
                PropSpawnInfo info = new PropSpawnInfo();
                info.spawnID = (int)o["spawnID"];
                info.localPosition = Vec(o["position"]);
                // When missing, showRate keeps whatever PropSpawnInfo starts it with.
                if (o.ContainsKey("showRate")) info.showRate = Float(o["showRate"]);
                list.Add(info);
            }
            segment.props = list.ToArray();
        }
        if (root.ContainsKey("pickups"))
        {
            List<PickupSpawnGroupData> list = new List<PickupSpawnGroupData>();
            foreach (JsonData g in root["pickups"])
            {
                PickupSpawnGroupData data = new PickupSpawnGroupData();
                // Names run Pickup1, Pickup2 and so on, because list.Count is the number of groups
                // already added.
                data.name = "Pickup" + (list.Count + 1);
                // A group without spawnID gets spawn id 1.
                data.spawnID = g.ContainsKey("spawnID") ? (int)g["spawnID"] : 1;
                data.localRotation = Quaternion.identity;
                data.localScale = Vector3.one;
                if (g.ContainsKey("distance"))
                {
                    data.distance = Float(g["distance"]);
                    // Only a group with an explicit distance gets the
                    // SpawnGroupTriggerType.自定义距离激活 trigger; other groups keep the field's
                    // starting value.
                    data.spawnGroupTriggerType = (int)SpawnGroupTriggerType.自定义距离激活;
                }
                List<Vector3> points = new List<Vector3>();
                // positions is required; each entry becomes one spawn point of the group.
                foreach (JsonData p in g["positions"]) points.Add(Vec(p));
                data.position = points.ToArray();
                list.Add(data);
            }
            segment.pickups = list.ToArray();
        }
        return segment;
    }

    static float Float(JsonData d)
    {
        // LitJson types a number by its text: 2.5 is a double, 3 is an int, and a value beyond int
        // range is a long. Each is converted to float.
        return d.IsDouble ? (float)(double)d : d.IsLong ? (long)d : (int)d;
    }

    static Vector3 Vec(JsonData d)
    {
        // Elements past the third are ignored; an array with fewer than three fails when indexed.
        return new Vector3(Float(d[0]), Float(d[1]), Float(d[2]));
    }
}
