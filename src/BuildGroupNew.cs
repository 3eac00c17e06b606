/*
 * Lays out a group of building prefabs under a road piece and brings them back later, in the
 * editor and at runtime. In the editor, SerializeBuilds records each child building as a data
 * entry and deletes it, and DeserializeBulids respawns the children from those entries. At
 * runtime, CreateBuildGroup rebuilds the entries and trigger objects from a BuildGroupData, and
 * Init sizes the shared builds array. After that, either ShowBuild spawns everything at once, or
 * Update streams buildings in and out around the player. DestroyBuild returns every instance to
 * the SpawnManager pool and resets the spawn flags so the group can be shown again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Because of ExecuteInEditMode, Update also runs in the editor, which is why Update checks
/// Application.isPlaying before streaming. The builds array holds path-select instances first and
/// plain buildings after them. For example, with 2 buildPathSelect entries and 3 buildList entries,
/// builds has length 5 and buildList[1] lives in builds[3].
/// </summary>
[ExecuteInEditMode]
public class BuildGroupNew : MonoBehaviour
{
    /// <summary>
    /// Saved placement records for plain buildings; the runtime flags isSpawned, isHide and
    /// isStatic on each entry track streaming state.
    /// </summary>
    public NewBuildInfo[] buildList;
    /// <summary>
    /// Live instances indexed as described on the class; allocated by Init and filled by ShowBuild
    /// or the Update streaming methods.
    /// </summary>
    [HideInInspector]
    public GameObject[] builds;

    public DeadTrigger[] deadZone;
    public GameObject[] boxCollider;
    /// <summary>
    /// Reassigned from the children on every CheckBuild and TransBuildGroupData call, so anything
    /// assigned in the Inspector is overwritten.
    /// </summary>
    public RoadChangeTrigger[] roadChange;
    public RoadSplineTrigger[] roadSpline;
    public RoadBakingData roadBakingData;
    public BuildPathSelectData[] buildPathSelect;

    /// <summary>
    /// Destroyed and emptied by DestroyBuild.
    /// </summary>
    private List<GameObject> combines = new List<GameObject>();

    /// <summary>
    /// Keyed by instance name; each bool is the isStatic flag for one renderer, in
    /// GetComponentsInChildren&lt;Renderer&gt; order, restored by ResetStaticMode. ShowBuild clears
    /// it.
    /// </summary>
    private Dictionary<string, bool[]> buildStaticList = new Dictionary<string, bool[]>();


    /// <summary>
    /// Set only through Init; it decides whether Update streams buildings or leaves them alone.
    /// </summary>
    private BuildLoadType buildLoadType;

    [ContextMenu("SerializeBuilds")]
    public void SerializeBuilds()
    {
        // count is decremented alongside i whenever a child is destroyed, because DestroyImmediate
        // shifts the later children down one index.
        int count = transform.childCount;
        // Children are collected only when at least one child counts as a building under
        // CheckBuild; otherwise both arrays keep their previous contents.
        if (CheckBuilds())
        {

            List<BuildPathSelectData> buildPathSelectList = new List<BuildPathSelectData>();
            for (int i = 0; i < count; i++)
            {
                Transform child = transform.GetChild(i);
                // Any child that has a BuildPathSelect somewhere beneath it goes to
                // buildPathSelect, not buildList. Because this pass removes those children first,
                // the second pass never sees them.
                BuildPathSelect bps = child.GetComponentInChildren<BuildPathSelect>();
                if (bps != null)
                {
                    BuildPathSelectData bpsd = new BuildPathSelectData();
                    string buildname = child.name;
                    // Strips the suffix Unity adds to duplicated instances, so "Tree (3)" becomes
                    // "Tree" and the name matches the prefab lookup key. A name that starts with
                    // "(" gives index 0 and is left whole.
                    if (buildname.IndexOf("(") > 0)
                    {
                        buildname = buildname.Substring(0, buildname.IndexOf("(")).Trim();
                    }
                    bpsd.buildName = buildname;
                    bpsd.localPosition = child.localPosition;
                    bpsd.localRotation = child.localRotation.eulerAngles;
                    bpsd.localScale = child.localScale;
                    bpsd.pathId = bps.pathId;
                    buildPathSelectList.Add(bpsd);
                    DestroyImmediate(child.gameObject);
                    // Steps back so the next loop iteration reads the child that slid into this
                    // index.
                    i--;
                    count--;
                }
            }

            buildPathSelect = buildPathSelectList.ToArray();

            List<NewBuildInfo> list = new List<NewBuildInfo>();
            // This pass uses the count left after the first pass, so it covers only the children
            // that remain.
            for (int i = 0; i < count; i++)
            {
                Transform child = transform.GetChild(i);
                if (CheckBuild(child.gameObject))
                {
                    NewBuildInfo buildInfo = new NewBuildInfo();
                    string buildname = child.name;
                    if (buildname.IndexOf("(") > 0)
                    {
                        buildname = buildname.Substring(0, buildname.IndexOf("(")).Trim();
                    }
                    buildInfo.buildName = buildname;
                    buildInfo.localPosition = child.localPosition;
                    buildInfo.localRotation = child.localRotation.eulerAngles;
                    buildInfo.localScale = child.localScale;
                    BuildComponent bc = child.GetComponent<BuildComponent>();
                    if (bc != null)
                    {
                        buildInfo.buildCompInfo = new BuildComponentInfo();
                        // Component settings are captured into a fresh BuildComponentInfo only
                        // when the child has a BuildComponent; otherwise buildCompInfo stays null.
                        bc.Serialize(buildInfo.buildCompInfo);
                    }
                    list.Add(buildInfo);
                    DestroyImmediate(child.gameObject);
                    i--;
                    count--;
                }
            }
            buildList = list.ToArray();
        }
        // Runs even when nothing was collected, so the proxy's BuildGroupData always mirrors the
        // current arrays and trigger children.
        TransBuildGroupData(GetComponent<DataSerializableProxyBehavior>());
    }

    /// <summary>
    /// A child is a building unless it is one of the dead zones, box colliders, lane-change
    /// triggers or spline triggers. Null entries in deadZone would throw here.
    /// </summary>
    private bool CheckBuild(GameObject obj)
    {
        if (deadZone != null)
        {
            for (int k = 0; k < deadZone.Length; k++)
            {
                if (obj == deadZone[k].gameObject)
                    return false;
            }
        }

        if (boxCollider != null)
        {
            for (int k = 0; k < boxCollider.Length; k++)
            {
                if (obj == boxCollider[k])
                    return false;
            }
        }

        // Refreshes the roadChange field from the live hierarchy as a side effect of every check.
        roadChange = GetComponentsInChildren<RoadChangeTrigger>();
        if (roadChange != null)
        {
            for (int k = 0; k < roadChange.Length; k++)
            {
                if (obj == roadChange[k].gameObject)
                    return false;
            }
        }

        roadSpline = GetComponentsInChildren<RoadSplineTrigger>();
        if (roadSpline != null)
        {
            for (int k = 0; k < roadSpline.Length; k++)
            {
                if (obj == roadSpline[k].gameObject)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true as soon as one child passes CheckBuild, and false for a group with no children.
    /// </summary>
    private bool CheckBuilds()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (CheckBuild(child.gameObject))
            {
                return true;
            }
        }
        return false;
    }

    [ContextMenu("DeserializeBulids")]
    public void DeserializeBulids()
    {
        // Respawns only when there is saved data and no building children are present. This keeps
        // a repeated menu click from creating duplicates next to existing children.
        if ((buildList != null && buildList.Length>0||buildPathSelect!=null&&buildPathSelect.Length>0 )&& !CheckBuilds())
        {
            // The road root is the grandparent, falling back to the parent when there is no
            // grandparent. Both the baking lookup and the "model" search use it.
            var parent = transform.parent.parent;
            if(parent==null)
                parent = transform.parent;

            // Expects the group's name to start with a number before a dash, for example "3-left"
            // gives 3. int.Parse throws a FormatException when that prefix is not an integer.
            int index =int.Parse(transform.name.Split('-')[0]);

            if(RoadBakingReceiver.Instance!=null)
            {
                roadBakingData = RoadBakingReceiver.Instance.GetRoadBakingData(parent.name, index);
            }

            if(buildPathSelect!=null)
            {
                for (int i = 0; i < buildPathSelect.Length; i++)
                {
                    GameObject child = SpawnManager.Instance.GetBuildObjectInEdit(buildPathSelect[i].buildName);
                    if (child != null)
                    {
                        // Parenting comes before the local values are assigned, so they are taken
                        // relative to this group.
                        child.transform.parent = transform;
                        {
                            child.transform.localPosition = buildPathSelect[i].localPosition;
                            child.transform.localRotation = Quaternion.Euler(buildPathSelect[i].localRotation);
                            child.transform.localScale = buildPathSelect[i].localScale;
                            child.SetActive(true);
                            // Assumes the spawned prefab still contains a BuildPathSelect;
                            // GetComponentInChildren returns null otherwise and this line throws.
                            child.GetComponentInChildren<BuildPathSelect>().pathId = buildPathSelect[i].pathId;
                        }
                    }

                }
            }

            if (buildList != null)
            {
                for (int i = 0; i < buildList.Length; i++)
                {
                    GameObject child = SpawnManager.Instance.GetBuildObjectInEdit(buildList[i].buildName);
                    if (child != null)
                    {
                            child.transform.parent = transform;
                            child.transform.localPosition = buildList[i].localPosition;
                            child.transform.localRotation = Quaternion.Euler(buildList[i].localRotation);
                            child.transform.localScale = buildList[i].localScale;
                            child.SetActive(true);

                            BuildComponent bc = child.GetComponent<BuildComponent>();
                            if (bc != null)
                            {
                                // Passes the stored buildCompInfo, which can be null when the
                                // building was saved without a BuildComponent.
                                bc.Deserialize(buildList[i].buildCompInfo);
                            }
                    }
                }
            }


            var model = parent.Find("model");
            if (model)
            {
                // Renderer k takes baked entry k, so the renderer order under "model" must match
                // the order in which the baking data was recorded. A shorter baking array throws
                // IndexOutOfRangeException.
                MeshRenderer[] renderers = model.GetComponentsInChildren<MeshRenderer>();
                if (renderers != null)
                {
                    for (int k = 0; k < renderers.Length; k++)
                    {
                        if (roadBakingData != null && roadBakingData.roadBakingData != null)
                        {
                            renderers[k].lightmapIndex = roadBakingData.roadBakingData[k].lightmapIndex;
                            renderers[k].lightmapScaleOffset = roadBakingData.roadBakingData[k].lightmapTilingOffset;
                        }
                        else
                        {
                            renderers[k].lightmapIndex = -1;
                        }
                        // In the editor every model renderer is marked static, whether or not
                        // baking data was found.
                        renderers[k].gameObject.isStatic = true;
                    }
                }
            }

        }
    }

    /// <summary>
    /// True only when every child carries a DeadTrigger; a group with no children also returns
    /// true.
    /// </summary>
    private bool CheckBuildGroup()
    {
        var count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            if (transform.GetChild(i).GetComponent<DeadTrigger>() == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// true为静态加载，false为动态加载
    /// </summary>
    /// <returns></returns>
    public bool IsBuildLoadStatic()
    {
        return buildLoadType == BuildLoadType.Static;
    }

    void Update()
    {
        // Streaming is skipped in the editor and in static load mode, where ShowBuild has already
        // spawned everything.
        if (Application.isPlaying)
        {
            if (!IsBuildLoadStatic())
            {
                // Path-select entries go first because they occupy the low indices of builds.
                UpdateBuildPathSelectList();
                UpdateBuildList();
            }
        }
    }

    private void UpdateBuildList()
    {
        // Requires Init to have run, since builds must be allocated with buildPathSelect.Length +
        // buildList.Length slots.
        for (int i = 0; i < buildList.Length; i++)
        {
            Vector3 pos = transform.TransformPoint(buildList[i].localPosition);
            // An entry is spawned at most once per show cycle. After it is hidden, isSpawned stays
            // true, so it is not respawned until DestroyBuild clears the flag.
            if (!buildList[i].isSpawned)
            {
                if (ShowBuildInRunning(pos))
                {
                    buildList[i].isSpawned = true;
                    buildList[i].isHide = false;
                    // Fetches a pooled instance of the prefab registered under buildName; the
                    // result may be null, which the next check tolerates.
                    builds[buildPathSelect.Length + i] = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(buildList[i].buildName), false);
                    if (builds[buildPathSelect.Length + i] != null)
                    {
                        builds[buildPathSelect.Length + i].transform.parent = transform;
                        builds[buildPathSelect.Length + i].name = buildList[i].buildName;
                        builds[buildPathSelect.Length + i].transform.localPosition = buildList[i].localPosition;
                        builds[buildPathSelect.Length + i].transform.localRotation = Quaternion.Euler(buildList[i].localRotation);
                        builds[buildPathSelect.Length + i].transform.localScale = buildList[i].localScale;
                        builds[buildPathSelect.Length + i].SetActive(true);
                        BuildComponent bc = builds[buildPathSelect.Length + i].GetComponent<BuildComponent>();
                        if (bc != null)
                        {
                            bc.Deserialize(buildList[i].buildCompInfo);
                        }
                        // Instances tagged "Finish" are marked static and are skipped by the hide
                        // branch below, so they stay until DestroyBuild.
                        buildList[i].isStatic = builds[buildPathSelect.Length + i].CompareTag("Finish");
                    }
                }
            }
            else
            {
                if (!buildList[i].isHide && !buildList[i].isStatic)
                {
                    // Hiding uses the instance's current world position, not the saved local
                    // position, so moved instances are judged where they are.
                    if (builds[buildPathSelect.Length + i] != null && HideBuildInRunning(builds[buildPathSelect.Length + i].transform.position))
                    {
                        buildList[i].isHide = true;
                        SpawnManager.Instance.PutbackSpawnObject(builds[buildPathSelect.Length + i]);
                        builds[buildPathSelect.Length + i] = null;
                    }
                }
            }
        }
    }

    private bool ShowBuildInRunning(Vector3 buildPosition)
    {
        // Both sides are squared, which avoids a square root. With a far clip plane of 500 the
        // threshold is 600 units, compared as 360000.
        float dist = Vector3.SqrMagnitude(buildPosition - PlayerControl.self.tr.position);
        return Vector3.SqrMagnitude(buildPosition - PlayerControl.self.tr.position) < Mathf.Pow(CameraFollow.self.cam.farClipPlane + 100, 2);
    }

    private bool HideBuildInRunning(Vector3 buildPosition)
    {
        // Transform.forward is unit length, so this is the signed distance along the player's
        // heading. A building counts as behind once it is more than 50 units to the rear.
        return Vector3.Dot(PlayerControl.self.tr.forward, buildPosition - PlayerControl.self.tr.position) < -50;
    }

    private void UpdateBuildPathSelectList()
    {
        for (int i = 0; i < buildPathSelect.Length; i++)
        {
            Vector3 pos = transform.TransformPoint(buildPathSelect[i].localPosition);
            if (buildPathSelect[i].isSpawned == false)
            {
                // The squared distance is compared directly with sqrtBuildShowDistance, so that
                // value must already be squared.
                if (Vector3.SqrMagnitude(pos - PlayerControl.self.tr.position) < MapManager.Instance.sqrtBuildShowDistance)
                {
                    buildPathSelect[i].isSpawned = true;
                    buildPathSelect[i].isHide = false;
                    builds[i] = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(buildPathSelect[i].buildName), false);
                    if (builds[i] != null)
                    {
                        builds[i].transform.parent = transform;
                        builds[i].name = buildPathSelect[i].buildName;
                        builds[i].transform.localPosition = buildPathSelect[i].localPosition;
                        builds[i].transform.localRotation = Quaternion.Euler(buildPathSelect[i].localRotation);
                        builds[i].transform.localScale = buildPathSelect[i].localScale;
                        builds[i].SetActive(true);
                        // Restores the saved path id on the spawned instance's BuildPathSelect; a
                        // prefab without one throws here.
                        builds[i].GetComponentInChildren<BuildPathSelect>().pathId = buildPathSelect[i].pathId;
                    }
                }
            }
            else if (!buildPathSelect[i].isHide)
            {
                // Hides only when the instance is behind the player's facing plane and farther
                // away than the hide threshold. A nearby building that is just behind stays
                // visible.
                if (builds[i] != null && Vector3.Dot(builds[i].transform.position - PlayerControl.self.tr.position, PlayerControl.self.tr.forward) < 0)
                {
                    if (Vector3.SqrMagnitude(builds[i].transform.position - PlayerControl.self.tr.position) > MapManager.Instance.sqrtBuildHideDistance)
                    {
                        buildPathSelect[i].isHide = true;
                        SpawnManager.Instance.PutbackSpawnObject(builds[i]);
                        builds[i] = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Must be called before ShowBuild or Update. Both arrays must be non-null, which
    /// CreateBuildGroup guarantees by substituting empty arrays.
    /// </summary>
    public void Init(BuildLoadType buildLoadType)
    {
        builds = new GameObject[buildList.Length + buildPathSelect.Length];
        this.buildLoadType = buildLoadType;
    }

    /// <summary>
    /// Static-mode counterpart of the streaming methods: it spawns every entry at once and does not
    /// touch the isSpawned or isHide flags.
    /// </summary>
    public void ShowBuild()
    {
        buildStaticList.Clear();
        for (int i = 0; i < buildPathSelect.Length; i++)
        {
            builds[i] = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(buildPathSelect[i].buildName), false);
            if (builds[i] != null)
            {
                builds[i].name = buildPathSelect[i].buildName;
                builds[i].transform.parent = transform;
                builds[i].transform.localPosition = buildPathSelect[i].localPosition;
                builds[i].transform.localRotation = Quaternion.Euler(buildPathSelect[i].localRotation);
                builds[i].transform.localScale = buildPathSelect[i].localScale;
                builds[i].SetActive(true);
                builds[i].GetComponentInChildren<BuildPathSelect>().pathId = buildPathSelect[i].pathId;
            }
            else
            {
                // A missing prefab only logs an error naming the build and leaves its slot null;
                // the loop goes on with the rest.
                HowinLog.Error(new object[] { "建筑对象\"" + buildPathSelect[i].buildName + "\"不存在!" });
            }
        }

        // Plain buildings start after the path-select slots, as laid out on the class.
        int iStart = buildPathSelect.Length;
        for (int i = 0; i < buildList.Length; i++)
        {
            builds[iStart + i] = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(buildList[i].buildName), false);
            if (builds[iStart + i] != null)
            {
                builds[iStart + i].transform.parent = transform;
                builds[iStart + i].name = buildList[i].buildName;
                builds[iStart + i].transform.localPosition = buildList[i].localPosition;
                builds[iStart + i].transform.localRotation = Quaternion.Euler(buildList[i].localRotation);
                builds[iStart + i].transform.localScale = buildList[i].localScale;
                builds[iStart + i].SetActive(true);

                BuildComponent bc = builds[iStart+i].GetComponent<BuildComponent>();
                if (bc != null)
                {
                    bc.Deserialize(buildList[i].buildCompInfo);
                }
            }
            else
            {
                HowinLog.Error(new object[] { "建筑对象\"" + buildList[i].buildName + "\"不存在!" });
            }
        }

        // Unlike DeserializeBulids, this looks for "model" under the direct parent.
        var model = transform.parent.Find("model");
        if (model)
        {
            MeshRenderer[] renderers = model.GetComponentsInChildren<MeshRenderer>();
            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    if (roadBakingData != null && roadBakingData.roadBakingData != null)
                    {
                        renderers[i].lightmapIndex = roadBakingData.roadBakingData[i].lightmapIndex;
                        renderers[i].lightmapScaleOffset = roadBakingData.roadBakingData[i].lightmapTilingOffset;
                        // At runtime a renderer is marked static only when baking gave it a real
                        // lightmap. An index of -1 means no lightmap, so that renderer stays
                        // non-static.
                        if (renderers[i].lightmapIndex >= 0)
                            renderers[i].gameObject.isStatic = true;
                    }
                    else
                    {
                        renderers[i].lightmapIndex = -1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends any coroutines this behaviour started when it is disabled.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void SetRoadBakingData(RoadBakingData data)
    {
        roadBakingData = data;
    }

    /// <summary>
    /// Linear search that returns the first object whose name matches exactly, or null when none
    /// does; a null list entry throws.
    /// </summary>
    public GameObject GetGameObjectInList(List<GameObject> list, string name)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].name == name)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns every live instance to the pool and clears isSpawned for every slot, so a later
    /// Update or ShowBuild starts from scratch. isHide is not reset here, but spawning sets it back
    /// to false.
    /// </summary>
    public void DestroyBuild()
    {
        if (builds != null)
        {
            for (int i = 0; i < builds.Length; i++)
            {
                if (builds[i] != null)
                {
                    // Static flags are restored before pooling, so the instance goes back to the
                    // pool with its recorded flags rather than the runtime ones.
                    ResetStaticMode(builds[i]);
                    SpawnManager.Instance.PutbackSpawnObject(builds[i]);
                    builds[i] = null;
                }
                // Slot i maps back to its entry using the layout on the class. For example, with 2
                // path-select entries, slot 3 resets buildList[1].
                if (i < buildPathSelect.Length)
                {
                    buildPathSelect[i].isSpawned = false;
                }
                else
                {
                    buildList[i-buildPathSelect.Length].isSpawned = false;
                }
            }
        }
        // Removing from the front keeps combines[0] pointing at the next remaining object until
        // the list is empty.
        while (combines.Count > 0)
        {
            Destroy(combines[0]);
            combines.RemoveAt(0);
        }

        Transform model = transform.parent.Find("model");
        if (model)
        {
            MeshRenderer[] renderers = model.GetComponentsInChildren<MeshRenderer>();
            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    // Undoes the static marking that ShowBuild applied to the road model's
                    // renderers.
                    renderers[i].gameObject.isStatic = false;
                }
            }
        }
        // Deactivates the whole group as the last step, after pooling and cleanup.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing for names that were never recorded. Otherwise it applies the flags to the
    /// renderers in order, so the stored array must have at least as many entries as there are
    /// renderers.
    /// </summary>
    private void ResetStaticMode(GameObject gameObject)
    {
        if (!buildStaticList.ContainsKey(gameObject.name))
            return;

        var renderers = gameObject.GetComponentsInChildren<Renderer>();
        var array = buildStaticList[gameObject.name];
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].gameObject.isStatic = array[i];
        }
    }

    /// <summary>
    /// Editor helper that adds a trigger child at the group origin. It also appends the child to
    /// deadZone, so CheckBuild and TransBuildGroupData treat it as a dead zone.
    /// </summary>
    public void CreateDeadZone()
    {
        GameObject obj = new GameObject("死亡陷阱");
        obj.transform.parent = transform;
        obj.layer = LayerMask.NameToLayer("Obstacle");
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        DeadTrigger dead = obj.AddComponent<DeadTrigger>();
        BoxCollider collider = obj.AddComponent<BoxCollider>();
        collider.isTrigger = true;

        // The array is rebuilt by copying into a list, because C# arrays cannot grow in place.
        List<DeadTrigger> list = new List<DeadTrigger>();
        if (deadZone != null && deadZone.Length > 0)
        {
            list.AddRange(deadZone);
        }
        list.Add(dead);
        deadZone = list.ToArray();
    }

    /// <summary>
    /// Adds a solid, non-trigger collider on the "Ground" layer and registers it in boxCollider so
    /// it is excluded from the building list.
    /// </summary>
    public void CreateCollision()
    {
        GameObject obj = new GameObject("阻挡框");
        obj.transform.parent = transform;
        obj.layer = LayerMask.NameToLayer("Ground");
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        BoxCollider collider = obj.AddComponent<BoxCollider>();

        List<GameObject> list = new List<GameObject>();
        if (boxCollider != null && boxCollider.Length > 0)
        {
            list.AddRange(boxCollider);
        }
        list.Add(obj);
        boxCollider = list.ToArray();
    }

    /// <summary>
    /// Unlike the dead-zone helper, this does not register the new child in an array: roadChange is
    /// re-read from the children whenever it is needed.
    /// </summary>
    public void CreateRoadChangeTrigger()
    {
        GameObject obj = new GameObject("变道触发器");
        obj.transform.parent = transform;
        obj.layer = LayerMask.NameToLayer("Obstacle");
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        BoxCollider collider = obj.AddComponent<BoxCollider>();
        collider.isTrigger = true;
        obj.AddComponent<RoadChangeTrigger>();
    }

    /// <summary>
    /// Adds a spline interpolator next to the trigger. Like lane-change triggers, it is found again
    /// through GetComponentsInChildren rather than stored here.
    /// </summary>
    public void CreateRoadSplineTrigger()
    {
        GameObject obj = new GameObject("道路引导");
        obj.transform.parent = transform;
        obj.layer = LayerMask.NameToLayer("Obstacle");
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        BoxCollider collider = obj.AddComponent<BoxCollider>();
        collider.isTrigger = true;
        obj.AddComponent<SplineObstacleInterpolator>();
        obj.AddComponent<RoadSplineTrigger>();
    }

    /// <summary>
    /// Fills the proxy's BuildGroupData from this group. Dead zones and box colliders come from the
    /// stored arrays, while lane-change and spline triggers are gathered again from the children.
    /// </summary>
    public void TransBuildGroupData(DataSerializableProxyBehavior target)
    {
        if (target == null)
            return;
        BuildGroupData data = target.GetDataSerializable() as BuildGroupData;
        if (buildList != null)
        {
            // Each entry goes through NewBuildInfo.Serialize, which leaves out the runtime
            // streaming flags.
            data.buildList = new BuildInfoData[buildList.Length];
            for (int i = 0; i < buildList.Length; i++)
            {
                data.buildList[i] = buildList[i].Serialize();
            }
        }

        if (deadZone != null)
        {
            data.deadZone = new DeadTriggerData[deadZone.Length];
            for (int i = 0; i < deadZone.Length; i++)
            {
                data.deadZone[i] = deadZone[i].Serialize();
            }
        }

        if (boxCollider != null)
        {
            data.boxCollider = new BoxColliderData[boxCollider.Length];
            for (int i = 0; i < boxCollider.Length; i++)
            {
                data.boxCollider[i] = new BoxColliderData();
                data.boxCollider[i].name = boxCollider[i].name;
                data.boxCollider[i].localPosition = boxCollider[i].transform.localPosition;
                data.boxCollider[i].localRotation = boxCollider[i].transform.localRotation;
                data.boxCollider[i].localScale = boxCollider[i].transform.localScale;

                // Assumes each registered box-collider object still has a BoxCollider; a missing
                // one makes collider null and the next line throws.
                BoxCollider collider = boxCollider[i].GetComponent<BoxCollider>();
                data.boxCollider[i].colliderCenter = collider.center;
                data.boxCollider[i].colliderSize = collider.size;
            }
        }

        roadChange = GetComponentsInChildren<RoadChangeTrigger>();
        if (roadChange != null)
        {
            data.roadChange = new RoadChangeData[roadChange.Length];
            for (int i = 0; i < roadChange.Length; i++)
            {
                data.roadChange[i] = roadChange[i].Serialize();
            }
        }

        roadSpline = GetComponentsInChildren<RoadSplineTrigger>();
        if (roadSpline != null)
        {
            data.roadSpline = new RoadSplineData[roadSpline.Length];
            for (int i = 0; i < roadSpline.Length; i++)
            {
                data.roadSpline[i] = roadSpline[i].Serialize();
            }
        }

        if (buildPathSelect != null)
        {
            data.buildPathSelect = new BuildPathSelectData[buildPathSelect.Length];
            for (int i = 0; i < buildPathSelect.Length; i++)
            {
                // Copies into fresh objects field by field, so the saved data shares no instances
                // with the live array and carries no streaming state.
                data.buildPathSelect[i] = new BuildPathSelectData();
                data.buildPathSelect[i].buildName = buildPathSelect[i].buildName;
                data.buildPathSelect[i].localPosition = buildPathSelect[i].localPosition;
                data.buildPathSelect[i].localRotation = buildPathSelect[i].localRotation;
                data.buildPathSelect[i].localScale = buildPathSelect[i].localScale;
                data.buildPathSelect[i].pathId = buildPathSelect[i].pathId;
            }
        }
    }

    /// <summary>
    /// Inverse of TransBuildGroupData: reads the proxy's data and rebuilds the group from it.
    /// Nothing happens when the component is missing.
    /// </summary>
    public void TransBuildGroup()
    {
        DataSerializableProxyBehavior target = GetComponent<DataSerializableProxyBehavior>();
        if (target == null)
            return;
        BuildGroupData data = target.GetDataSerializable() as BuildGroupData;
        CreateBuildGroup(data);
    }

    /// <summary>
    /// Null data leaves every field unchanged. Otherwise each section with null data becomes an
    /// empty array, so later Init and Update calls can read lengths without null checks.
    /// </summary>
    public void CreateBuildGroup(BuildGroupData data)
    {
        if (data != null)
        {
            if (data.buildList != null)
            {
                buildList = new NewBuildInfo[data.buildList.Length];
                for (int i = 0; i < buildList.Length; i++)
                {
                    buildList[i] = new NewBuildInfo();
                    buildList[i].Deserialize(data.buildList[i]);
                }
            }
            else
                buildList = new NewBuildInfo[0];

            if (data.deadZone != null)
            {
                deadZone = new DeadTrigger[data.deadZone.Length];
                for (int i = 0; i < deadZone.Length; i++)
                {
                    GameObject dead = new GameObject(data.deadZone[i].name);
                    DeadTrigger dt = dead.AddComponent<DeadTrigger>();
                    dead.transform.parent = transform;
                    // The object is parented before Deserialize runs, so any transform values the
                    // trigger applies land relative to this group.
                    dt.Deserialize(data.deadZone[i]);
                    deadZone[i] = dt;
                }
            }
            else
                deadZone = new DeadTrigger[0];
            if (data.boxCollider != null)
            {
                boxCollider = new GameObject[data.boxCollider.Length];
                for (int i = 0; i < boxCollider.Length; i++)
                {
                    boxCollider[i] = new GameObject();
                    boxCollider[i].transform.parent = transform;
                    boxCollider[i].name = data.boxCollider[i].name;
                    boxCollider[i].transform.localPosition = data.boxCollider[i].localPosition;
                    boxCollider[i].transform.localRotation = data.boxCollider[i].localRotation;
                    boxCollider[i].transform.localScale = data.boxCollider[i].localScale;
                    BoxCollider collider = boxCollider[i].AddComponent<BoxCollider>();
                    // Recreated blockers go on the "Ground" layer and are left as solid colliders,
                    // matching CreateCollision.
                    collider.gameObject.layer = LayerMask.NameToLayer("Ground");
                    collider.center = data.boxCollider[i].colliderCenter;
                    collider.size = data.boxCollider[i].colliderSize;
                }
            }
            else
                boxCollider = new GameObject[0];

            if (data.roadChange != null)
            {
                roadChange = new RoadChangeTrigger[data.roadChange.Length];
                for (int i = 0; i < data.roadChange.Length; i++)
                {
                    GameObject rc = new GameObject("变道触发器");
                    rc.transform.parent = transform;
                    roadChange[i] = rc.AddComponent<RoadChangeTrigger>();
                    roadChange[i].Deserialize(data.roadChange[i]);
                }
            }

            else
                roadChange = new RoadChangeTrigger[0];

            if (data.roadSpline != null)
            {
                roadSpline = new RoadSplineTrigger[data.roadSpline.Length];
                for (int i = 0; i < data.roadSpline.Length; i++)
                {
                    GameObject rs = new GameObject("道路引导");
                    // This object is not parented here; the group transform is passed to
                    // Deserialize instead.
                    roadSpline[i] = rs.AddComponent<RoadSplineTrigger>();
                    roadSpline[i].Deserialize(data.roadSpline[i],transform);
                }
            }
            else
                roadSpline = new RoadSplineTrigger[0];

            if (data.buildPathSelect != null)
            {
                buildPathSelect = new BuildPathSelectData[data.buildPathSelect.Length];
                for (int i = 0; i < buildPathSelect.Length; i++)
                {
                    buildPathSelect[i] = new BuildPathSelectData();
                    buildPathSelect[i].buildName = data.buildPathSelect[i].buildName;
                    buildPathSelect[i].localPosition = data.buildPathSelect[i].localPosition;
                    buildPathSelect[i].localRotation = data.buildPathSelect[i].localRotation;
                    buildPathSelect[i].localScale = data.buildPathSelect[i].localScale;
                    buildPathSelect[i].pathId = data.buildPathSelect[i].pathId;
                }
            }
            else
                buildPathSelect = new BuildPathSelectData[0];
        }
    }
}

/// <summary>
/// One saved building placement, plus the per-session streaming flags used by BuildGroupNew.Update.
/// </summary>
[Serializable]
public class NewBuildInfo
{
    public string buildName;
    public Vector3 localPosition;
    public Vector3 localRotation;
    public Vector3 localScale;
    /// <summary>
    /// Stays null for buildings saved without a BuildComponent, but Deserialize always replaces it
    /// with an instance.
    /// </summary>
    public BuildComponentInfo buildCompInfo = null;
    public bool isSpawned;
    public bool isHide;
    public bool isStatic;

    /// <summary>
    /// Copies the persistent fields only, so isSpawned, isHide and isStatic always start false
    /// after a round trip. Component settings and the animation clip are copied only when present.
    /// </summary>
    public BuildInfoData Serialize()
    {
        BuildInfoData data = new BuildInfoData();
        data.buildName = buildName;
        data.localPosition = localPosition;
        data.localRotation = localRotation;
        data.localScale = localScale;

        if(buildCompInfo != null)
        {
            data.buildCompInfo = new BuildComponentInfoData();
            data.buildCompInfo.moveType = buildCompInfo.moveType;
            data.buildCompInfo.rotateType = buildCompInfo.rotateType;
            data.buildCompInfo.cameraParamType = buildCompInfo.cameraParamType;
            data.buildCompInfo.target = buildCompInfo.target;
            data.buildCompInfo.speed = buildCompInfo.speed;
            data.buildCompInfo.acceration = buildCompInfo.acceration;
            data.buildCompInfo.activeDis = buildCompInfo.activeDis;

            if (buildCompInfo.animClip != null)
            {
                data.buildCompInfo.animClip = new ObstacleAnimClipData();
                data.buildCompInfo.animClip.name = buildCompInfo.animClip.name;
                data.buildCompInfo.animClip.speed = buildCompInfo.animClip.speed;
                // The WrapMode enum is stored as its integer value and cast back in Deserialize.
                data.buildCompInfo.animClip.wrapMode = (Int32)buildCompInfo.animClip.wrapMode;
            }
        }

        return data;
    }

    /// <summary>
    /// Always creates buildCompInfo, so after loading, a building saved without component data gets
    /// default settings rather than null. Its animClip is created only when component data exists,
    /// even if that data has no clip.
    /// </summary>
    public void Deserialize(BuildInfoData data)
    {
        buildName = data.buildName;
        localPosition = data.localPosition;
        localRotation = data.localRotation;
        localScale = data.localScale;
        buildCompInfo = new BuildComponentInfo();

        if(data.buildCompInfo != null)
        {
            buildCompInfo.moveType = data.buildCompInfo.moveType;
            buildCompInfo.rotateType = data.buildCompInfo.rotateType;
            buildCompInfo.cameraParamType = data.buildCompInfo.cameraParamType;
            buildCompInfo.target = data.buildCompInfo.target;
            buildCompInfo.speed = data.buildCompInfo.speed;
            buildCompInfo.acceration = data.buildCompInfo.acceration;
            buildCompInfo.activeDis = data.buildCompInfo.activeDis;

            buildCompInfo.animClip = new ObstacleAnimClip();
            if (data.buildCompInfo.animClip != null)
            {
                buildCompInfo.animClip.name = data.buildCompInfo.animClip.name;
                buildCompInfo.animClip.speed = data.buildCompInfo.animClip.speed;
                buildCompInfo.animClip.wrapMode = (WrapMode)data.buildCompInfo.animClip.wrapMode;
            }
        }
    }
}
