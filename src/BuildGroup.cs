/*
 * Keeps lists of decoration placements for a track segment. At run time it takes a decoration from
 * SpawnManager when the player comes near and hands it back once it falls far behind. Each
 * BuildConfig names a child root and holds BuildInfo entries with a prefab name, a local pose and
 * spawn flags that Update and HideBuilds share. In the editor, CreateBuildInfos turns placed
 * children into entries and deletes them, and CreateBuilds places them back. HideBuilds stops the
 * loop, returns every decoration and calls RecycleChild on the moving-object controllers, while
 * Reset restarts those controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/***************************************************
	文件: BuildGroup.cs
	功能: 装饰物配置类，在引导非正常情况下，自动生成和回收
***************************************************/
[Serializable]
public class BuildConfig
{
    /// <summary>
    /// Looked up with transform.Find under the BuildGroup object. A name that finds nothing makes
    /// the editor tools, Update and HideBuilds skip this config.
    /// </summary>
    [HowinInspectorLabel("父对象节点名字")]
    public string rootName;
    /// <summary>
    /// Set by CreateBuildInfos, CreateBuilds and, when still null, by HideBuilds. Update reads it
    /// as is and skips the config while it is null.
    /// </summary>
    [HideInInspector]
    public Transform rootTrans;
    /// <summary>
    /// Rebuilt as a whole by CreateBuildInfos, in the root's child order at that moment.
    /// </summary>
    public BuildInfo[] infos;

    /// <summary>
    /// When true, Update spawns each entry without the distance check and never returns it by
    /// itself, so only HideBuilds puts these back.
    /// </summary>
    [HowinInspectorLabel("静态路段(不动态生成和回收)")]
    public bool isStatic;
}

/// <summary>
/// 装饰物信息类
/// </summary>
[Serializable]
public class BuildInfo
{
    /// <summary>
    /// Key passed to SpawnManager. CreateBuildInfos stores the child name with everything from the
    /// first '(' on removed.
    /// </summary>
    public string buildName;
    // 装饰物布局信息
    public Vector3 localPos;
    public Vector3 localRot;
    public Vector3 localScale;

    /// <summary>
    /// Set when Update handles this entry and cleared only by HideBuilds, so an entry is spawned at
    /// most once per show cycle.
    /// </summary>
    [HideInInspector]
    public bool isSpawned;
    /// <summary>
    /// Once true while isSpawned is also true, the entry stays idle until HideBuilds clears
    /// isSpawned and the next spawn clears this flag.
    /// </summary>
    [HideInInspector]
    public bool isHide;
    /// <summary>
    /// The live instance, or null when none was obtained or it has been returned.
    /// </summary>
    [HideInInspector]
    public GameObject build;

    /// <summary>
    /// Moves localPos from parent space into root space through world space. For example, with
    /// parent offset (0,0,10) from an unrotated, unscaled root, a localPos of (1,0,0) becomes
    /// (1,0,10). Rotation and scale are copied as stored.
    /// </summary>
    public BuildInfoData Serialize(Transform root, Transform parent)
    {
        return new BuildInfoData()
        {
            buildName = this.buildName,
            localPosition = root.InverseTransformPoint(parent.TransformPoint(this.localPos)),
            localRotation = this.localRot,
            localScale = localScale,
        };
    }
}


/// <summary>
/// The controller arrays are filled by MatchControl and walked by HideBuilds and Reset, which skip
/// null slots.
/// </summary>
public class BuildGroup : MonoBehaviour
{
    public BuildConfig[] buildCfgs;
    private Transform trans;
    public SongshukickCtrol[] songshukickCtrlList;

    public MonkeyWalkControl[] monkeyWalkControlList;
    public TuitujiControl[] tuitujiCtrlList;

    public TigerControl[] tigerCtrlList;
    public TigerControl1[] tigerCtrl1List;
    public MoveObstacleCtrol[] moveObstacleCtrlList;
    public BirdControl[] birdCtrlList;
    public BallControl[] ballCtrlList;

    /// <summary>
    /// Editor menu action. Each GetComponentsInChildren call replaces its array and skips inactive
    /// children, so controllers added later are picked up only by running it again.
    /// </summary>
    [ContextMenu("自动关联动态物脚本")]
    public void MatchControl()
    {
        songshukickCtrlList = transform.GetComponentsInChildren<SongshukickCtrol>();

        monkeyWalkControlList = transform.GetComponentsInChildren<MonkeyWalkControl>();
        tuitujiCtrlList = transform.GetComponentsInChildren<TuitujiControl>();

        tigerCtrlList = transform.GetComponentsInChildren<TigerControl>();
        tigerCtrl1List = transform.GetComponentsInChildren<TigerControl1>();
        moveObstacleCtrlList = transform.GetComponentsInChildren<MoveObstacleCtrol>();
        birdCtrlList = transform.GetComponentsInChildren<BirdControl>();
        ballCtrlList = transform.GetComponentsInChildren<BallControl>();
    }

    /// <summary>
    /// Awake runs before the first OnEnable, so the flag cleared here is turned on by OnEnable
    /// right after, in play mode.
    /// </summary>
    private void Awake()
    {
        StartShowBuild = false;//在唤醒时才开始生成装饰物，避免赛道还未创建完毕

        trans = transform;
    }

    /// <summary>
    /// Scratch lists for CreateBuildInfos, made fresh for each config. childList keeps the first
    /// child of each distinct name and pose, and deleteList collects the later copies.
    /// </summary>
    private List<Transform> childList;
    private List<Transform> deleteList;

    #region 引导配置调试工具
    /// <summary>
    /// 生成装饰物信息，用于配置
    /// </summary>
    [ContextMenu("生成装饰物信息并删除装饰物")]
    public void CreateBuildInfos()
    {
        for (int i = 0; i < buildCfgs.Length; i++)
        {
            buildCfgs[i].rootTrans = transform.Find(buildCfgs[i].rootName);
            if (buildCfgs[i].rootTrans == null) continue;
            childList = new List<Transform>();
            deleteList = new List<Transform>();

            // Two children count as duplicates only when name, local position, local Euler angles
            // and local scale all match, using Unity's tolerant Vector3 equality.
            foreach (Transform item in buildCfgs[i].rootTrans)
            {
                bool isNew = true;
                for (int j = 0; j < childList.Count; j++)
                {
                    if (childList[j].name == item.name
                        && childList[j].localPosition == item.localPosition
                        && childList[j].localEulerAngles == item.localEulerAngles
                        && childList[j].localScale == item.localScale)
                    {
                        isNew = false;
                        deleteList.Add(item);
                        break;
                    }
                }
                if (isNew) childList.Add(item);
            }
            // Copies are destroyed after the foreach so that the root's children do not change
            // while they are being enumerated.
            int deleteCount = deleteList.Count;
            for (int j = 0; j < deleteCount; j++)
            {
                Debug.Log("去除重复的装饰物：" + deleteList[j].name);
                DestroyImmediate(deleteList[j].gameObject);
            }

            // Counted after duplicates are gone, so there is one slot per remaining child.
            int count = buildCfgs[i].rootTrans.childCount;
            buildCfgs[i].infos = new BuildInfo[count];
            for (int j = 0; j < count; j++)
            {
                buildCfgs[i].infos[j] = new BuildInfo();
                // Always child 0: each pass destroys that child, so the next one moves into index
                // 0, and after count passes the root is empty.
                Transform trans = buildCfgs[i].rootTrans.GetChild(0);
                string name = trans.name;
                // Only a '(' after the first character cuts the name, so 'Rock (2)' becomes
                // 'Rock'. A name that starts with '(' or has none is kept whole.
                if (name.IndexOf("(") > 0)
                    name = name.Substring(0, name.IndexOf("(")).Trim();

                buildCfgs[i].infos[j].buildName = name;
                buildCfgs[i].infos[j].localPos = trans.localPosition;
                buildCfgs[i].infos[j].localRot = trans.localEulerAngles;
                buildCfgs[i].infos[j].localScale = trans.localScale;

                DestroyImmediate(trans.gameObject);
            }
        }
    }


    /// <summary>
    /// 生成装饰物
    /// </summary>
    [ContextMenu("恢复装饰物")]
    public void CreateBuilds()
    {
        // Editor restore of what CreateBuildInfos removed: each entry gets an object from
        // SpawnManager's edit-mode getter, placed with its stored local pose, and null results are
        // skipped. Running it twice places a second set, which CreateBuildInfos would drop as
        // duplicates.
        for (int i = 0; i < buildCfgs.Length; i++)
        {
            buildCfgs[i].rootTrans = transform.Find(buildCfgs[i].rootName);
            if (buildCfgs[i].rootTrans == null) continue;
            if (buildCfgs[i].infos == null || buildCfgs[i].infos.Length == 0) continue;
            for (int j = 0; j < buildCfgs[i].infos.Length; j++)
            {
                GameObject build = SpawnManager.Instance.GetBuildObjectInEdit(buildCfgs[i].infos[j].buildName);
                if (build == null) continue;
                build.name = buildCfgs[i].infos[j].buildName;
                build.transform.parent = buildCfgs[i].rootTrans;
                build.transform.localPosition = buildCfgs[i].infos[j].localPos;
                build.transform.localEulerAngles = buildCfgs[i].infos[j].localRot;
                build.transform.localScale = buildCfgs[i].infos[j].localScale;
                build.SetActive(true);
            }
        }
    }
    #endregion


    /// <summary>
    /// Gate for Update, cleared in Awake and HideBuilds and set by OnEnable only while playing.
    /// </summary>
    private bool StartShowBuild = false;
    private Vector3 buildPosition;
    /// <summary>
    /// Each frame it checks every entry of every config. An unspawned entry spawns when near, and a
    /// spawned, visible, non-static one is returned once it is behind the player and far away.
    /// Entries where MapManager pauses build logic are left untouched that frame.
    /// </summary>
    private void Update()
    {
        if (StartShowBuild)
        {
            for (int i = 0; i < buildCfgs.Length; i++)
            {
                if (buildCfgs[i].rootTrans == null) continue;
                if (buildCfgs[i].infos == null || buildCfgs[i].infos.Length == 0) continue;
                for (int j = 0; j < buildCfgs[i].infos.Length; j++)
                {
                    if (!buildCfgs[i].infos[j].isSpawned)
                    {
                        // No object exists yet, so the stored pose is converted to world space for
                        // the test.
                        buildPosition = buildCfgs[i].rootTrans.TransformPoint(buildCfgs[i].infos[j].localPos);
                        // 如果玩家进入转换区域停止装饰物逻辑
                        if (MapManager.Instance.PauseBuildLogic(buildPosition)) continue;
                        // sqrtBuildShowDistance is compared with a squared distance, so it acts as
                        // the squared range; for example, 2500 spawns within 50 units.
                        if (buildCfgs[i].isStatic || Vector3.SqrMagnitude(buildPosition - PlayerControl.self.tr.position) < MapManager.Instance.sqrtBuildShowDistance)
                        {
                            // The entry is marked spawned even when no object comes back, so a
                            // missing prefab is not retried every frame; the branch at the null
                            // check then marks it hidden.
                            buildCfgs[i].infos[j].isSpawned = true;
                            buildCfgs[i].infos[j].isHide = false;
                            buildCfgs[i].infos[j].build = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(buildCfgs[i].infos[j].buildName), false);
                            if (buildCfgs[i].infos[j].build != null)
                            {
                                buildCfgs[i].infos[j].build.name = buildCfgs[i].infos[j].buildName;
                                // Parenting comes first because the local pose set next is
                                // relative to the parent.
                                buildCfgs[i].infos[j].build.transform.parent = buildCfgs[i].rootTrans;
                                buildCfgs[i].infos[j].build.transform.localPosition = buildCfgs[i].infos[j].localPos;
                                buildCfgs[i].infos[j].build.transform.localEulerAngles = buildCfgs[i].infos[j].localRot;
                                buildCfgs[i].infos[j].build.transform.localScale = buildCfgs[i].infos[j].localScale;
                                buildCfgs[i].infos[j].build.SetActive(true);
                            }
                        }
                    }
                    else if (!buildCfgs[i].infos[j].isHide && !buildCfgs[i].isStatic)
                    {
                        // Reached only for spawned, not yet hidden entries of non-static configs.
                        if (buildCfgs[i].infos[j].build != null)
                        {
                            Vector3 buildPos = buildCfgs[i].infos[j].build.transform.position;
                            // 如果玩家进入转换区域停止装饰物逻辑
                            if (MapManager.Instance.PauseBuildLogic(buildPos)) continue;

                            // A dot below -0.5 between the unit direction to the decoration and
                            // the player's forward means it lies more than 120 degrees off the
                            // heading; straight behind gives -1, beside gives 0. It must also be
                            // beyond the squared hide distance.
                            if (Vector3.Dot((buildPos - PlayerControl.self.tr.position).normalized, PlayerControl.self.tr.forward) < -0.5f
                                && Vector3.SqrMagnitude(buildPos - PlayerControl.self.tr.position) > MapManager.Instance.sqrtBuildHideDistance)
                            {
                                buildCfgs[i].infos[j].isHide = true;
                                // From now on isHide keeps this entry idle for the rest of the
                                // cycle, even if the player turns back.
                                SpawnManager.Instance.PutbackSpawnObject(buildCfgs[i].infos[j].build);
                                buildCfgs[i].infos[j].build = null;
                            }
                        }
                        else
                        {
                            // There is no object to track, so the entry is closed off instead of
                            // being checked every frame.
                            buildCfgs[i].infos[j].isHide = true;
                        }
                    }
                }
            }
        }


    }

    /// <summary>
    /// Only in play mode, so enabling the object in the editor does not arm the spawn loop.
    /// </summary>
    void OnEnable()
    {
        if (Application.isPlaying) StartShowBuild = true;
    }

    /// <summary>
    /// 当与车相交时，回收下一个路段
    /// </summary>
    public void HideBuilds()
    {
        // Cleared first so that, once isSpawned is reset below, Update does not spawn the segment
        // again until OnEnable sets the flag back.
        StartShowBuild = false;
        for (int i = 0; i < buildCfgs.Length; i++)
        {
            // rootTrans may still be unset at run time, so it is looked up here and stays filled
            // for later Update passes.
            if (buildCfgs[i].rootTrans == null)
            {
                buildCfgs[i].rootTrans = transform.Find(buildCfgs[i].rootName);
            }
            if (buildCfgs[i].rootTrans == null) continue;
            if (buildCfgs[i].infos == null || buildCfgs[i].infos.Length == 0) continue;
            for (int j = 0; j < buildCfgs[i].infos.Length; j++)
            {
                if (buildCfgs[i].infos[j].build != null)
                {
                    SpawnManager.Instance.PutbackSpawnObject(buildCfgs[i].infos[j].build);
                    buildCfgs[i].infos[j].build = null;
                }
                // Cleared for every entry, including ones never spawned or already returned, so
                // the next show starts fresh; isHide is reset on spawn.
                buildCfgs[i].infos[j].isSpawned = false;
            }

        }

        // Each list is optional and may hold empty slots, hence the checks before calling
        // RecycleChild on every controller.
        if (songshukickCtrlList != null && songshukickCtrlList.Length > 0)
        {
            for (int i = 0; i < songshukickCtrlList.Length; i++)
            {
                if (songshukickCtrlList[i] != null)
                {
                    songshukickCtrlList[i].RecycleChild();
                }
            }
        }

        if (monkeyWalkControlList != null && monkeyWalkControlList.Length > 0)
        {
            for (int i = 0; i < monkeyWalkControlList.Length; i++)
            {
                if (monkeyWalkControlList[i] != null)
                {
                    monkeyWalkControlList[i].RecycleChild();
                }
            }
        }

        if (tuitujiCtrlList != null && tuitujiCtrlList.Length > 0)
        {
            for (int i = 0; i < tuitujiCtrlList.Length; i++)
            {
                if (tuitujiCtrlList[i] != null)
                {
                    tuitujiCtrlList[i].RecycleChild();
                }
            }
        }

        if (tigerCtrlList != null && tigerCtrlList.Length > 0)
        {
            for (int i = 0; i < tigerCtrlList.Length; i++)
            {
                if (tigerCtrlList[i] != null)
                {
                    tigerCtrlList[i].RecycleChild();
                }
            }
        }

        if (tigerCtrl1List != null && tigerCtrl1List.Length > 0)
        {
            for (int i = 0; i < tigerCtrl1List.Length; i++)
            {
                if (tigerCtrl1List[i] != null)
                {
                    tigerCtrl1List[i].RecycleChild();
                }
            }
        }
        if (moveObstacleCtrlList != null && moveObstacleCtrlList.Length > 0)
        {
            for (int i = 0; i < moveObstacleCtrlList.Length; i++)
            {
                if (moveObstacleCtrlList[i] != null)
                {
                    moveObstacleCtrlList[i].RecycleChild();
                }
            }
        }
        if (birdCtrlList != null && birdCtrlList.Length > 0)
        {
            for (int i = 0; i < birdCtrlList.Length; i++)
            {
                if (birdCtrlList[i] != null)
                {
                    birdCtrlList[i].RecycleChild();
                }
            }
        }
        if (ballCtrlList != null && ballCtrlList.Length > 0)
        {
            for (int i = 0; i < ballCtrlList.Length; i++)
            {
                if (ballCtrlList[i] != null)
                {
                    ballCtrlList[i].RecycleChild();
                }
            }
        }
    }

    /// <summary>
    /// 动态物重置
    /// </summary>
    public void Reset()
    {
        // Restarts the controllers from the arrays filled by MatchControl: monkey-walk and tuituji
        // ones use ResetStart, the rest use Reset. Decorations and StartShowBuild are not touched.
        // Unity also calls a public Reset in the editor when the component is added or reset from
        // the Inspector.
        if (songshukickCtrlList != null && songshukickCtrlList.Length > 0)
        {
            for (int i = 0; i < songshukickCtrlList.Length; i++)
            {
                if (songshukickCtrlList[i] != null)
                {
                    songshukickCtrlList[i].Reset();
                }
            }
        }

        if (monkeyWalkControlList != null && monkeyWalkControlList.Length > 0)
        {
            for (int i = 0; i < monkeyWalkControlList.Length; i++)
            {
                if (monkeyWalkControlList[i] != null)
                {
                    monkeyWalkControlList[i].ResetStart();
                }
            }
        }

        if (tuitujiCtrlList != null && tuitujiCtrlList.Length > 0)
        {
            for (int i = 0; i < tuitujiCtrlList.Length; i++)
            {
                if (tuitujiCtrlList[i] != null)
                {
                    tuitujiCtrlList[i].ResetStart();
                }
            }
        }

        if (tigerCtrlList != null && tigerCtrlList.Length > 0)
        {
            for (int i = 0; i < tigerCtrlList.Length; i++)
            {
                if (tigerCtrlList[i] != null)
                {
                    tigerCtrlList[i].Reset();
                }
            }
        }

        if (tigerCtrl1List != null && tigerCtrl1List.Length > 0)
        {
            for (int i = 0; i < tigerCtrl1List.Length; i++)
            {
                if (tigerCtrl1List[i] != null)
                {
                    tigerCtrl1List[i].Reset();
                }
            }
        }
        if (moveObstacleCtrlList != null && moveObstacleCtrlList.Length > 0)
        {
            for (int i = 0; i < moveObstacleCtrlList.Length; i++)
            {
                if (moveObstacleCtrlList[i] != null)
                {
                    moveObstacleCtrlList[i].Reset();
                }
            }
        }
        if (birdCtrlList != null && birdCtrlList.Length > 0)
        {
            for (int i = 0; i < birdCtrlList.Length; i++)
            {
                if (birdCtrlList[i] != null)
                {
                    birdCtrlList[i].Reset();
                }
            }
        }
        if (ballCtrlList != null && ballCtrlList.Length > 0)
        {
            for (int i = 0; i < ballCtrlList.Length; i++)
            {
                if (ballCtrlList[i] != null)
                {
                    ballCtrlList[i].Reset();
                }
            }
        }

        // These three controller types are not cached and are searched among active children on
        // each call.
        GunMuControll[] gms = transform.GetComponentsInChildren<GunMuControll>();
        if (gms != null && gms.Length > 0)
        {
            for (int i = 0; i < gms.Length; i++)
            {
                gms[i].Reset();
            }
        }
        GunshiControl[] gss = transform.GetComponentsInChildren<GunshiControl>();
        if (gss != null && gss.Length > 0)
        {
            for (int i = 0; i < gss.Length; i++)
            {
                gss[i].Reset();
            }
        }
        MutongCtrol[] gmtcl = transform.GetComponentsInChildren<MutongCtrol>();
        if (gmtcl != null && gmtcl.Length > 0)
        {
            for (int i = 0; i < gmtcl.Length; i++)
            {
                gmtcl[i].Reset();
            }
        }
    }

    /// <summary>
    /// index must lie within buildCfgs, and that config must have an infos array. Positions come
    /// out in this object's local space rather than the root's.
    /// </summary>
    public BuildInfoData[] GetBuildInfoData(int index)
    {
        BuildInfoData[] allInfos = new BuildInfoData[buildCfgs[index].infos.Length];
        for (int i = 0; i < buildCfgs[index].infos.Length; i++)
        {
            allInfos[i] = buildCfgs[index].infos[i].Serialize(transform, transform.Find(buildCfgs[index].rootName));
        }
        return allInfos;
    }
}
