/*
 * Loads the spawn table once, caches prefabs by kind and reuses instances through one stack per
 * prefab. Create records each instance's prefab in prefabOf, which is how PutbackSpawnObject finds
 * the right pool. Preload fills every pool to preloadCount over several frames. The InEdit methods
 * bypass pooling and return plain copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The pools of everything a road spawns as the runner nears it: obstacles by obstacle id, props,
/// pickups (coins) and builds. The spawn table Resources/SpawnConfig names each one's prefab
/// (loaded from Resources/Spawn/), and a pickup's value.
/// </summary>
public class SpawnManager : MonoBehaviour
{
    public static SpawnManager Instance;

    public GameObject[] pickups;
    public int preloadCount = 3;

    private Dictionary<int, GameObject> obstaclePrefabs = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> propPrefabs = new Dictionary<int, GameObject>();
    private Dictionary<string, GameObject> buildPrefabs = new Dictionary<string, GameObject>();
    private Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
    private Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    private Transform poolRoot;
    private bool loaded;

    void Awake()
    {
        Instance = this;
        // Pooled objects wait under this child, so they are destroyed along with the manager.
        poolRoot = new GameObject("SpawnPool").transform;
        poolRoot.parent = transform;
    }

    /// <summary>Loads the spawn table and fills the pools over a few frames, then calls back.</summary>
    public void Init(Action onLoaded)
    {
        StartCoroutine(Load(onLoaded));
    }

    IEnumerator Load(Action onLoaded)
    {
        LoadTable();
        yield return StartCoroutine(Preload());
        // Called only after every pool has been filled.
        if (onLoaded != null) onLoaded();
    }

    /// <summary>Fills the pools for the scene about to be played.</summary>
    public Coroutine LoadPreloadingData(int sceneID)
    {
        LoadTable();
        return StartCoroutine(Preload());
    }

    void LoadTable()
    {
        if (loaded) return;
        // Set before reading, so a missing or empty table is not retried and later calls reuse
        // what was loaded.
        loaded = true;
        TextAsset ta = Resources.Load("SpawnConfig", typeof(TextAsset)) as TextAsset;
        if (ta == null || string.IsNullOrEmpty(ta.text) || ta.text.Trim().Length == 0) return;
        JsonData table = JsonMapper.ToObject(ta.text);
        // Each row needs an integer id and a prefab name; a repeated id replaces the earlier
        // prefab, and a prefab that fails to load is stored as null.
        if (table.ContainsKey("obstacles"))
            foreach (JsonData r in table["obstacles"]) obstaclePrefabs[(int)r["id"]] = LoadPrefab((string)r["prefab"]);
        if (table.ContainsKey("props"))
            foreach (JsonData r in table["props"]) propPrefabs[(int)r["id"]] = LoadPrefab((string)r["prefab"]);
        if (table.ContainsKey("pickups"))
        {
            List<GameObject> list = new List<GameObject>();
            foreach (JsonData r in table["pickups"])
            {
                GameObject prefab = LoadPrefab((string)r["prefab"]);
                Coins coin = prefab != null ? prefab.GetComponent<Coins>() : null;
                // The value is written onto the prefab asset's Coins, so every instance made from
                // it carries that value.
                if (coin != null && r.ContainsKey("value")) coin.coinValue = (int)r["value"];
                list.Add(prefab);
            }
            // Replaces any pickups set in the Inspector whenever the table lists pickups.
            pickups = list.ToArray();
        }
    }

    GameObject LoadPrefab(string prefabName)
    {
        return Resources.Load("Spawn/" + prefabName, typeof(GameObject)) as GameObject;
    }

    IEnumerator Preload()
    {
        List<GameObject> prefabs = new List<GameObject>(obstaclePrefabs.Values);
        prefabs.AddRange(propPrefabs.Values);
        if (pickups != null) prefabs.AddRange(pickups);
        // A prefab listed twice shares one pool, so the second pass finds it already full.
        foreach (GameObject prefab in prefabs)
        {
            if (prefab == null) continue;
            // Creates copies and puts them back until the pool holds preloadCount, then waits a
            // frame per prefab. For example, 10 prefabs with preloadCount 3 take 10 frames and at
            // most 30 copies.
            Stack<GameObject> pool = Pool(prefab);
            while (pool.Count < preloadCount) PutbackSpawnObject(Create(prefab));
            yield return null;
        }
    }

    Stack<GameObject> Pool(GameObject prefab)
    {
        Stack<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool)) pools.Add(prefab, pool = new Stack<GameObject>());
        return pool;
    }

    GameObject Create(GameObject prefab)
    {
        GameObject obj = (GameObject)Instantiate(prefab);
        obj.name = prefab.name;
        prefabOf[obj] = prefab;
        return obj;
    }

    public GameObject GetSpawnObjectByPrefab(GameObject prefab, bool active)
    {
        if (prefab == null) return null;
        Stack<GameObject> pool = Pool(prefab);
        // Destroyed pooled objects compare equal to null in Unity, so popping skips them until a
        // live one appears or the pool empties.
        GameObject obj = null;
        while (pool.Count > 0 && obj == null) obj = pool.Pop();
        if (obj == null) obj = Create(prefab);
        // Detached from the pool root; the caller places it.
        obj.transform.parent = null;
        obj.SetActive(active);
        return obj;
    }

    public GameObject GetSpawnObject(int obstacleID)
    {
        GameObject prefab;
        return obstaclePrefabs.TryGetValue(obstacleID, out prefab) ? GetSpawnObjectByPrefab(prefab, false) : null;
    }

    public GameObject GetSpawnObject(SpawnType type, int id)
    {
        GameObject prefab = Prefab(type, id);
        return prefab != null ? GetSpawnObjectByPrefab(prefab, false) : null;
    }

    GameObject Prefab(SpawnType type, int id)
    {
        GameObject prefab = null;
        // 障碍物 reads obstacles and 道具 reads props. Any other type reads pickups by 1-based id, so
        // id 1 gives pickups[0], and 0 or an id past the end gives null.
        if (type == SpawnType.障碍物) obstaclePrefabs.TryGetValue(id, out prefab);
        else if (type == SpawnType.道具) propPrefabs.TryGetValue(id, out prefab);
        else if (pickups != null && id >= 1 && id <= pickups.Length) prefab = pickups[id - 1];
        return prefab;
    }

    /// <summary>Back to its pool, hidden; an object that came from no pool is destroyed.</summary>
    public void PutbackSpawnObject(GameObject obj)
    {
        if (obj == null) return;
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab))
        {
            Destroy(obj);
            return;
        }
        obj.SetActive(false);
        obj.transform.parent = poolRoot;
        Stack<GameObject> pool = Pool(prefab);
        // The Contains check stops a double putback from pushing one object twice.
        if (!pool.Contains(obj)) pool.Push(obj);
    }

    public GameObject GetBuildPrefab(string buildName)
    {
        GameObject prefab;
        if (!buildPrefabs.TryGetValue(buildName, out prefab))
        {
            prefab = Resources.Load("Build/" + buildName, typeof(GameObject)) as GameObject;
            // Null results are cached too, so a missing build is loaded only once.
            buildPrefabs.Add(buildName, prefab);
        }
        return prefab;
    }

    public GameObject GetSpawnObjectInEdit(int obstacleID)
    {
        return GetSpawnObjectInEdit(SpawnType.障碍物, obstacleID);
    }

    public GameObject GetSpawnObjectInEdit(SpawnType type, int id)
    {
        LoadTable();
        GameObject prefab = Prefab(type, id);
        // Not recorded in prefabOf, so PutbackSpawnObject destroys these copies instead of pooling
        // them.
        return prefab != null ? (GameObject)Instantiate(prefab) : null;
    }

    public GameObject GetBuildObjectInEdit(string buildName)
    {
        GameObject prefab = GetBuildPrefab(buildName);
        return prefab != null ? (GameObject)Instantiate(prefab) : null;
    }
}
