using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Reads the map table Resources/Map/&lt;name&gt; (name is mapName, or this object's name) and hands
/// out its rows in order, scene by scene. A scene's list is finished when every row of it has
/// been drawn and a later scene follows; the last scene repeats, counting its loops.
/// </summary>
public class MapRandom : MonoBehaviour
{
    public string mapName = "";
    public int SceneID = 1;
    public int SceneMapId;

    private SortedDictionary<int, List<MapConfig>> scenes;
    private int loop;

    SortedDictionary<int, List<MapConfig>> Scenes
    {
        get
        {
            if (scenes == null) Load();
            return scenes;
        }
    }

    void Load()
    {
        scenes = new SortedDictionary<int, List<MapConfig>>();
        TextAsset ta = Resources.Load("Map/" + (string.IsNullOrEmpty(mapName) ? name : mapName), typeof(TextAsset)) as TextAsset;
        if (ta == null || string.IsNullOrEmpty(ta.text) || ta.text.Trim().Length == 0) return;
        JsonData root = JsonMapper.ToObject(ta.text);
        for (int i = 0; i < root.Count; i++)
        {
            JsonData r = root[i];
            MapConfig c = new MapConfig();
            c.sceneID = (int)r["sceneID"];
            c.mapID = (int)r["mapID"];
            c.obstacleID = Int(r, "obstacleID");
            c.decorationID = Int(r, "decorationID");
            c.pathID = Int(r, "pathID");
            c.speed = r.ContainsKey("speed") ? (float)ToDouble(r["speed"]) : 0;
            c.type = Int(r, "type") == 1 ? MapType.Special : MapType.Normal;
            c.info = r.ContainsKey("info") ? (string)r["info"] : "";
            List<MapConfig> list;
            if (!scenes.TryGetValue(c.sceneID, out list)) scenes.Add(c.sceneID, list = new List<MapConfig>());
            list.Add(c);
        }
        if (scenes.Count > 0 && !scenes.ContainsKey(SceneID))
            foreach (int id in scenes.Keys) { SceneID = id; break; }
    }

    static int Int(JsonData r, string key)
    {
        return r.ContainsKey(key) ? (int)r[key] : 0;
    }

    static double ToDouble(JsonData d)
    {
        return d.IsDouble ? (double)d : d.IsLong ? (long)d : (int)d;
    }

    List<MapConfig> CurrentList
    {
        get
        {
            List<MapConfig> list;
            return Scenes.TryGetValue(SceneID, out list) ? list : new List<MapConfig>();
        }
    }

    bool IsLastScene
    {
        get
        {
            foreach (int id in Scenes.Keys) if (id > SceneID) return false;
            return true;
        }
    }

    /// <summary>Fills maps with every scene's roads and the copies each needs; only the given scenes when sceneIDs is set.</summary>
    public void GetAllMapID(Dictionary<int, Dictionary<int, LoadMapInfo>> maps, List<int> sceneIDs)
    {
        foreach (int id in Scenes.Keys)
            if (sceneIDs == null || sceneIDs.Contains(id)) AddSceneMaps(maps, id);
    }

    public void GetCurrentSceneMapID(Dictionary<int, Dictionary<int, LoadMapInfo>> maps)
    {
        AddSceneMaps(maps, SceneID);
    }

    public Dictionary<int, Dictionary<int, LoadMapInfo>> GetSceneMapID(int sceneID)
    {
        Dictionary<int, Dictionary<int, LoadMapInfo>> maps = new Dictionary<int, Dictionary<int, LoadMapInfo>>();
        AddSceneMaps(maps, sceneID);
        return maps;
    }

    // A road is pooled once per use in the list, at most three times (previous, current and next road).
    void AddSceneMaps(Dictionary<int, Dictionary<int, LoadMapInfo>> maps, int sceneID)
    {
        List<MapConfig> list;
        if (!Scenes.TryGetValue(sceneID, out list)) return;
        foreach (MapConfig c in list)
        {
            if (c.type == MapType.Special) continue;
            Dictionary<int, LoadMapInfo> scene;
            if (!maps.TryGetValue(c.sceneID, out scene)) maps.Add(c.sceneID, scene = new Dictionary<int, LoadMapInfo>());
            LoadMapInfo info;
            if (scene.TryGetValue(c.mapID, out info)) info.num = Mathf.Min(info.num + 1, 3);
            else scene.Add(c.mapID, new LoadMapInfo(1));
        }
    }

    public bool IsSceneMapFinished()
    {
        return SceneMapId >= CurrentList.Count && !IsLastScene;
    }

    public void ResetMapRandom()
    {
        foreach (int id in Scenes.Keys) { SceneID = id; break; }
        SceneMapId = 0;
        loop = 0;
    }

    public MapConfig GetNextMapContent()
    {
        List<MapConfig> list = CurrentList;
        if (list.Count == 0) return null;
        if (SceneMapId >= list.Count)
        {
            SceneMapId = 0;
            loop++;
        }
        MapConfig c = list[SceneMapId++].Clone();
        c.loop = loop;
        return c;
    }

    /// <summary>Passes over count rows and returns the one after them.</summary>
    public MapConfig SkipMap(int count)
    {
        List<MapConfig> list = CurrentList;
        if (list.Count == 0) return null;
        for (int i = 0; i < count; i++)
        {
            if (SceneMapId >= list.Count) { SceneMapId = 0; loop++; }
            SceneMapId++;
        }
        return GetNextMapContent();
    }

    public void SetMapContentToFirst(int sceneID)
    {
        SceneID = sceneID;
        SceneMapId = 0;
        loop = 0;
    }
}
