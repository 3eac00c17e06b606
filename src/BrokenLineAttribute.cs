//混沌线组件
using UnityEngine;

/// <summary>
/// Drives one obstacle along a broken line. Deserialize builds the point transforms and, at run
/// time, a cached world-space path. Init binds the owning ObstacleComponent, and Reset starts the
/// run. Logic, called each frame, moves the obstacle segment by segment and steps through animation
/// events. It can also carry an item under catchTrans, which it either throws as a falling
/// projectile or picks up through OnCatchItemTrigger.
/// </summary>
[System.Serializable]
public class BrokenLineAttribute
{
    public BrokenLineSpawnType spawnType = BrokenLineSpawnType.收集物;
    public ActiveType activeType = ActiveType.距离激活;
    public BrokenLineOpenType openType;
    /// <summary>
    /// Point transforms under the BrokeLinePoint child; in editor mode the gizmo path is drawn
    /// straight from these.
    /// </summary>
    public Transform[] brokenLinePoints;
    public BrokenLineAnimEvent[] brokenLineEvent;
    public Transform catchTrans;
    public float activeDistance; //激活距离
    public bool openDistanceMode;//开启距离模式
    public int spawnID;//生成障碍物ID，必须为收集物BONUS；
    /// <summary>
    /// One-based: ChangeAnimEvent throws the item as event index catchAnimID - 1 starts, so a value
    /// of 2 throws when the second event begins.
    /// </summary>
    public int catchAnimID;//抓取动作ID
    public float startSpeed;//抛物线起始速度
    public float gravity;//抛物线重力加速度
    public bool isInertia; //投掷惯性
    public Transform triggerTarget;//触发激活目标

    /// <summary>
    /// World positions: index 0 is the obstacle's own start position and each later entry is a
    /// point. Null outside running mode.
    /// </summary>
    Vector3[] brokenLinePos;
    Transform Self;
    ObstacleComponent obs;

    int eventIndex;
    /// <summary>
    /// Index of the end point of the next segment; segment k runs from brokenLinePos[k - 1] to
    /// brokenLinePos[k].
    /// </summary>
    int lineIndex;
    BrokenLineAnimEvent curAnimEvent;
    Vector3 direction;
    Vector3 target;
    /// <summary>
    /// True once every segment has been walked; Logic then only does its end-of-path work.
    /// </summary>
    bool isMoveEnd;

    bool isItemFall;
    GameObject curItem;
    /// <summary>
    /// Current fall speed, positive downward since it scales Vector3.down; startSpeed is its value
    /// at the moment of throwing.
    /// </summary>
    float curStartSpeed;
    /// <summary>
    /// Distance from the item's pivot down to the bottom of its trigger collider, so the ground ray
    /// starts at the collider's underside and the landed item rests on the ground instead of
    /// sinking to its pivot.
    /// </summary>
    float offset_y;
    Vector3 inertiaDir;

    //Gizmos
    public void DrawGizmos(Transform Self)
    {
        //editor模式观察障碍物的路线
        if (brokenLinePos != null)
        {
            // At run time the world positions captured in Deserialize are drawn.
            for (int i = 1; i < brokenLinePos.Length; ++i)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(brokenLinePos[i - 1], brokenLinePos[i]);
            }
        }
        else
        {
            for (int i = 0; i < brokenLinePoints.Length; i++)
            {
                // Drawing stops at the first unassigned point, so all later segments are skipped
                // too.
                if (brokenLinePoints[i] == null)
                    return;

                Transform point = i == 0 ? Self : brokenLinePoints[i - 1];
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(point.position, brokenLinePoints[i].position);
            }
        }
    }

    //混沌线初始化
    public void Init(ObstacleComponent obs)
    {
        // Must run before Reset or Logic, both of which use obs.anim and Self.
        this.obs = obs;
        this.Self = obs.transform; //障碍物实例化物体
    }

    public void Reset()
    {
        eventIndex = 0;
        // Starting at 1 makes CheckDirection set up the first segment from brokenLinePos[0];
        // CheckDirection reads brokenLinePos, so Deserialize must have run with isRunning true.
        lineIndex = 1;
        isItemFall = false;

        obs.anim.Stop();

        // Logic hides this object at the end of the path; showing it again lets the run start
        // over.
        obs.anim.gameObject.SetActive(true);
        // The item is made before the first event, which may be the one that throws it.
        if (openType == BrokenLineOpenType.扔物品)
        {
            CreateItem();
            curStartSpeed = startSpeed;
        }
        ChangeAnimEvent();

        // With no points the path holds a single position, and the run is marked finished
        // immediately.
        isMoveEnd = CheckDirection();
    }

    //核心运行逻辑
    public void Logic()//在routine状态下才运行
    {
        if (isMoveEnd)
        {
            // The activeSelf check makes this end-of-path work happen once per run.
            if (obs.anim.gameObject.activeSelf)
            {
                obs.anim.gameObject.SetActive(false);

                // In this method only a grabbed item goes back to the pool; a thrown item is not
                // touched here.
                if (openType == BrokenLineOpenType.抓物品)
                {
                    RecycleItem();
                }
            }
        }
        else
        {
            if (curAnimEvent != null)
            {
                Self.position += direction * curAnimEvent.moveSpeed * Time.deltaTime;
                // Movement is by speed, so a frame usually overshoots the corner; the overshoot
                // test catches that.
                if (IsBrokenLinePoint())
                {
                    // Snapping to the corner keeps position error from building up across
                    // segments.
                    Self.position = target;
                    isMoveEnd = CheckDirection();

                    // 折点触发 events advance at each corner reached, but not at the final point,
                    // where the path ends.
                    if (!isMoveEnd && curAnimEvent.type == BrokenLineType.折点触发)
                    {
                        ChangeAnimEvent();
                    }
                }

                // 播放结束后结束 events advance once the clip stops; a clip set to loop keeps playing, so
                // such an event never advances this way.
                if (curAnimEvent.type == BrokenLineType.播放结束后结束)
                {
                    if (!obs.anim.isPlaying)
                    {
                        ChangeAnimEvent();
                    }
                }

                if (isItemFall) //抛物线
                {
                    // Distance fallen this frame, v·dt + g·dt²/2. With curStartSpeed 0, gravity
                    // 9.8 and dt 0.02 that is 0.00196, and the speed then becomes 0.196.
                    float deltaDown = curStartSpeed * Time.deltaTime + gravity * Mathf.Pow(Time.deltaTime, 2) / 2;
                    curStartSpeed += gravity * Time.deltaTime;

                    RaycastHit hit;
                    // The ray starts at the collider's underside and is exactly as long as this
                    // frame's drop, so a hit means the item lands within this frame. Only the
                    // Ground layer counts.
                    if (Physics.Raycast(curItem.transform.position + Vector3.down * offset_y, Vector3.down, out hit, deltaDown, 1 << LayerMask.NameToLayer("Ground")))
                    {
                        // Placing the pivot offset_y above the hit point puts the collider's
                        // bottom on the ground; clearing isItemFall stops further falling.
                        curItem.transform.position = hit.point + Vector3.up * offset_y;
                        isItemFall = false;
                    }
                    else
                    {
                        if (isInertia)
                        {
                            // With inertia the item also drifts along inertiaDir at the player's
                            // current speed.
                            curItem.transform.position += Vector3.down * deltaDown + inertiaDir * PlayerControl.self.curSpeed * Time.deltaTime;
                        }
                        else
                        {
                            curItem.transform.position += Vector3.down * deltaDown;
                        }
                    }
                }
            }
        }
    }

    void CreateItem()
    {
        // spawnType is cast to SpawnType by numeric value, so each kind must have the same value
        // in both enums.
        curItem = SpawnManager.Instance.GetSpawnObjectInEdit((SpawnType)spawnType, spawnID);
        if (curItem != null)
        {
            // An identity local transform under catchTrans puts the item exactly at the catch
            // point, moving with it.
            curItem.transform.parent = catchTrans;
            curItem.transform.localPosition = Vector3.zero;
            curItem.transform.localRotation = Quaternion.identity;
            curItem.transform.localScale = Vector3.one;
            curItem.SetActive(true);

            //计算抛物线落地点（落地Y坐标）偏移量
            Collider col = curItem.GetComponentInChildren<Collider>();
            // Only a trigger collider updates offset_y; otherwise the previous value is kept. Box
            // and sphere centers are used, and other collider types count as centered.
            if (col != null && col.isTrigger)
            {
                Vector3 center = Vector3.zero;
                if (col is BoxCollider)
                {
                    center = (col as BoxCollider).center;
                }
                else if (col is SphereCollider)
                {
                    center = (col as SphereCollider).center;
                }
                Bounds bounds = col.bounds;
                // Vertical half-size minus the scaled center height; e.g. extents.y 0.5, center.y
                // 0.2 and scale 1 give 0.3.
                offset_y = Vector3.Dot(Vector3.up, bounds.extents - Vector3.Scale(center, col.transform.lossyScale));
            }
        }
        else
        {
            HowinLog.Error(new object[] { "对象创建失败" });
        }
    }

    public void RecycleItem()
    {
        if (curItem != null)
        {
            // curItem is cleared even without a pool, so a later grab is not blocked by the
            // empty-hand check.
            if (SpawnManager.Instance != null)
                SpawnManager.Instance.PutbackSpawnObject(curItem);

            curItem = null;
        }
    }

    void ChangeAnimEvent()
    {
        if (eventIndex < brokenLineEvent.Length)
        {
            // Uses eventIndex before it advances, i.e. the zero-based index of the event about to
            // start.
            if (eventIndex == catchAnimID - 1 && openType == BrokenLineOpenType.扔物品)
            {
                isItemFall = true;
                // Detaching lets the item fall in world space instead of following catchTrans.
                curItem.transform.parent = null;
                inertiaDir = Self.forward;
                inertiaDir.y = 0;
                inertiaDir = inertiaDir.normalized;
            }

            curAnimEvent = brokenLineEvent[eventIndex++];

            // Speed and wrap mode are set on the clip's state before each Play, so one clip can
            // serve several events with different settings.
            obs.anim[curAnimEvent.animName].speed = curAnimEvent.animSpeed;
            obs.anim[curAnimEvent.animName].wrapMode = curAnimEvent.loop ? WrapMode.Loop : WrapMode.Once;
            obs.anim.Play(curAnimEvent.animName);
        }
    }

    private bool CheckDirection()
    {
        if (lineIndex < brokenLinePos.Length)
        {
            // E.g. brokenLinePos[0] (0,0,0) and [1] (0,0,4) give direction (0,0,1) and target
            // (0,0,4), and lineIndex becomes 2.
            direction = (brokenLinePos[lineIndex] - brokenLinePos[lineIndex - 1]).normalized;
            target = brokenLinePos[lineIndex];
            lineIndex++;

            return false;
        }
        return true;
    }

    private bool IsBrokenLinePoint()
    {
        // A negative dot product means the target lies behind the obstacle along its travel, i.e.
        // it has been passed. For example, direction (0,0,1), target z 4 and position z 4.1 give
        // -0.1. Sitting exactly on the target gives 0, which does not count as passed.
        return Vector3.Dot(direction, target - Self.position) < 0;
    }

    //数据序列反序列化
    public void Deserialize(ObstacleComponentFieldInfo info, Transform Self, bool isRunning)
    {
        //混沌线点初始化
        brokenLinePoints = new Transform[info.brokenLinePos.Length];

        // Reuses the BrokeLinePoint child, or creates it with an identity local transform under
        // the obstacle.
        Transform lineGroup = Self.Find("BrokeLinePoint");
        if (!lineGroup)
        {
            GameObject obj = new GameObject("BrokeLinePoint");
            lineGroup = obj.transform;
            lineGroup.parent = Self;
            lineGroup.localPosition = Vector3.zero;
            lineGroup.localRotation = Quaternion.identity;
            lineGroup.localScale = Vector3.one;
        }

        int count = lineGroup.childCount;
        for (int i = 0; i < brokenLinePoints.Length; ++i)
        {
            if (i < count)
            {
                brokenLinePoints[i] = lineGroup.GetChild(i);
            }
            else
            {
                int extraIndex = 0;
                while (CheckObjectName(lineGroup, "point_" + (++extraIndex))) ;
                GameObject obj = new GameObject("point_" + extraIndex);
                brokenLinePoints[i] = obj.transform;
            }
        }

        for (int i = 0; i < brokenLinePoints.Length; ++i)
        {
            brokenLinePoints[i].parent = lineGroup;
            brokenLinePoints[i].localPosition = info.brokenLinePos[i];
            brokenLinePoints[i].localRotation = Quaternion.identity;
            brokenLinePoints[i].localScale = Vector3.one;
        }

        if (isRunning)
        {
            // One slot more than the points, because index 0 holds the obstacle's own position;
            // two points give three positions and two segments.
            brokenLinePos = new Vector3[brokenLinePoints.Length + 1];
            for (int i = 0; i < brokenLinePos.Length; ++i)
            {
                if (i == 0)
                {
                    brokenLinePos[i] = Self.position;

                }
                else
                {
                    brokenLinePos[i] = brokenLinePoints[i - 1].position;
                }
            }
        }
        else
        {
            // Null makes DrawGizmos fall back to the live point transforms.
            brokenLinePos = null;
        }

        //混沌线事件（动画）初始化
        brokenLineEvent = new BrokenLineAnimEvent[info.brokenLineAnimEvent.Length];
        for (int i = 0; i < brokenLineEvent.Length; ++i)
        {
            brokenLineEvent[i] = new BrokenLineAnimEvent();
            brokenLineEvent[i].type = info.brokenLineAnimEvent[i].type;
            brokenLineEvent[i].animName = info.brokenLineAnimEvent[i].animName;
            brokenLineEvent[i].animSpeed = info.brokenLineAnimEvent[i].animSpeed;
            brokenLineEvent[i].loop = info.brokenLineAnimEvent[i].loop;
            brokenLineEvent[i].moveSpeed = info.brokenLineAnimEvent[i].moveSpeed;
        }

        // catchTrans must already be assigned, as it is written here.
        catchTrans.localPosition = info.catchObsInfo.localPosition;
        catchTrans.localRotation = Quaternion.Euler(info.catchObsInfo.localRotation);
        catchTrans.localScale = info.catchObsInfo.localScale;

        activeDistance = info.activeDistance;
        openDistanceMode = info.openDistanceMode;
        openType = (BrokenLineOpenType)info.openType;
        spawnType = (BrokenLineSpawnType)info.spawnType;
        spawnID = info.spawnID;
        catchAnimID = info.catchAnimID;
        startSpeed = info.startSpeed;
        gravity = info.gravity;

        // Clears run state; Reset must follow before Logic moves anything.
        isMoveEnd = false;
        curAnimEvent = null;

        activeType = info.activeType;
        //激活触发器
        if (activeType == ActiveType.触发器激活)
        {
            // An existing triggerTarget is reused, otherwise a Trigger_Box object is created;
            // either way it goes under the obstacle with a BoxCollider trigger on the Obstacle
            // layer.
            if (triggerTarget == null)
            {
                triggerTarget = new GameObject("Trigger_Box").transform;
            }
            triggerTarget.parent = Self;
            triggerTarget.localPosition = info.triggerTargetInfo.localPosition;
            triggerTarget.localRotation = info.triggerTargetInfo.localRotation;
            triggerTarget.localScale = info.triggerTargetInfo.localScale;

            BoxCollider col = triggerTarget.gameObject.AddComponent<BoxCollider>();
            col.center = info.triggerTargetInfo.center;
            col.size = info.triggerTargetInfo.size;
            col.isTrigger = true;
            col.gameObject.layer = LayerMask.NameToLayer("Obstacle");
            col.gameObject.AddComponent<ActiveTrigger>();
        }
    }

    bool CheckObjectName(Transform trans, string name)
    {
        int len = trans.childCount;
        for (int i = 0; i < len; ++i)
        {
            if (trans.GetChild(i).name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    //混沌线触发
    public void OnCatchItemTrigger(Collider other)
    {
        // Only 抓物品 mode picks things up, and nothing is taken while an item is held.
        if (openType == BrokenLineOpenType.抓物品)
        {
            //障碍物收集
            if (spawnType == BrokenLineSpawnType.障碍物 && (other.CompareTag("Obstacle") || other.CompareTag("Obstacle_Interective")))
            {
                ObstacleComponent obstacle = other.transform.GetComponentInParent<ObstacleComponent>();
                if (obstacle != null && spawnID == obstacle.obstacleID && curItem == null)
                {
                    // The touched obstacle is skipped if it has no parent or its parent is named
                    // like catchTrans; otherwise it is hidden and a pooled copy is spawned under
                    // catchTrans.
                    if (obstacle.transform.parent != null && !obstacle.transform.parent.name.Equals(catchTrans.name))
                    {
                        obstacle.gameObject.SetActive(false);

                        //生成障碍物
                        CreateItem();
                    }
                }
            }

            //收集物收集
            else if (spawnType == BrokenLineSpawnType.收集物)
            {
                PickupSpawn spawn = other.GetComponent<PickupSpawn>();
                if (spawn != null)
                {
                    // A pickup with spawnID 1 gets OnContackTroublemaker but is never grabbed.
                    if (spawn.spawnID == 1)//捣蛋鬼
                    {
                        spawn.OnContackTroublemaker();
                    }
                    else if (spawn.spawnID == spawnID)
                    {
                        // With the hand full, OnContackTroublemaker is not called at all;
                        // otherwise the grab happens only if it returns true.
                        if (curItem == null && spawn.OnContackTroublemaker())
                        {
                            CreateItem();
                            curItem.GetComponent<PickupSpawn>().Init(false);
                        }
                    }
                }
            }
        }
    }

    #region 数组操作
    public T[] AddNewObject<T>(T[] list, T obj, int index)
    {
        // index must be in 0..list.Length; e.g. [a, b] with x at 1 gives [a, x, b], and at 2 gives
        // [a, b, x].
        T[] temp = new T[list.Length + 1];

        for (int i = 0; i < temp.Length; ++i)
        {
            if (i == index)
            {
                temp[i] = obj;
            }
            else
            {
                temp[i] = list[i - (i < index ? 0 : 1)];
            }
        }

        return temp;
    }

    public T[] ClearObject<T>(T[] list, int index)
    {
        // index must lie within the list; e.g. [a, b, c] with index 1 gives [a, c].
        T[] temp = new T[list.Length - 1];
        int num = 0;
        for (int i = 0; i < list.Length; i++)
        {
            if (i != index)
            {
                temp[num++] = list[i];
            }
        }
        return temp;
    }
    #endregion
}
