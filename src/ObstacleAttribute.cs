/*
 * Moves an obstacle transform back and forth between a start point and an end point, and works out
 * where the player should be on the track when the obstacle's keyframe animation has to fire.
 * MoveObstacleAttribute runs two movement paths: Update steps the child along a line each frame,
 * while Init(Transform, Transform) followed by repeated UpdateLocalPos calls returns a time-based
 * offset for the caller to apply. KeyFrameAnimLogic on MoveObstacleAttribute computes the
 * obstacle's offset at animation time and hands it to KeyframeAnimAttribute. KeyframeAnimAttribute
 * projects that offset onto track waypoints to find targetPos and respondPos. At runtime,
 * InitTargetPos places targetPos on the ground's track nodes, and Update reports once the player
 * has reached it.
 */
using UnityEngine;

[System.Serializable]
public class MoveObstacleAttribute
{
    /// <summary> 对象自身 </summary>
    public Transform Self;

    /// <summary> 目标对象 </summary>
    public Transform child;

    /// <summary> 空间类型 </summary>
    public MoveSpaceType spaceType;

    /// <summary>
    /// PointA is read only by KeyFrameAnimLogic, as the tail of the movement direction; the start
    /// point of the line itself is always taken from Self.position.
    /// </summary>
    public Vector3 PointA = new Vector3(0, 0, 2);
    /// <summary>
    /// Local offset of the end point in Self's frame. With Self at (10,0,0) and no rotation, pointB
    /// becomes (10,0,-2).
    /// </summary>
    public Vector3 PointB = new Vector3(0, 0, -2);

    /// <summary> 相对位置开始 </summary>
    public Vector3 pointA;
    /// <summary> 相对位置结束 </summary>
    public Vector3 pointB;

    /// <summary> 速度 </summary>
    public float Speed = 3;
    /// <summary> 旋转平滑度 </summary>
    public float RoationSmooth = 5;
    /// <summary> 最小距离 </summary>
    public float MinDis = .2f;
    /// <summary> 是否循环往复 </summary>
    public bool isLoop = true;
    /// <summary> 激活类型 </summary>
    public ActiveType activeType = ActiveType.距离激活;
    
    /// <summary> 激活距离 </summary>
    public float ActiveDistance = 50f;
    /// <summary> 是否开启动态距离</summary>
    public bool openDistanceMode;

    /// <summary>
    /// One-based; KeyFrameAnimLogic passes pathId - 1 as the index into the segment sequence's
    /// chunk lists.
    /// </summary>
    public int pathId = 1;

    /// <summary>
    /// Created or reused by Deserialize when activeType is 触发器激活.
    /// </summary>
    public Transform triggerTarget;

    public KeyframeAnimAttribute keyframeAttribute;

    /// <summary> 当前时间 </summary>
    private float time;
    /// <summary> 关键帧动画是否播放过 </summary>
    private bool keyframeAnimPlayed;

    /// <summary> AB朝向 </summary>
    private bool A_B;
    /// <summary> 开始位置 </summary>
    private bool start;
    /// <summary> 是否能移动 </summary>
    private bool enableMove = true;

    /// <summary> 距离 </summary>
    private float dis;


    /// <summary> 临时位置 </summary>
    private Vector3 TempPos;

    /// <summary> 临时旋转 </summary>
    private Quaternion QTemp;

    /// <summary>
    /// Set only by Init(ObstacleComponent, Transform). Arrival callbacks check it for null, but the
    /// keyframe branch of Update calls its anim directly.
    /// </summary>
    private ObstacleComponent targetObs;

    private ObstacleContainer container;


    /// <summary>
    /// Elapsed time of the UpdateLocalPos path; it runs from 0 up to Duration and back down.
    /// </summary>
    private float moveTimer;
    private float Duration;

    /// <summary>
    /// Draws a yellow line only when child is assigned. In 相对局部位置移动 mode the endpoints are
    /// recomputed from Self; otherwise it shows whatever pointA and pointB last held.
    /// </summary>
    public void DrawGizmos()
    {
        if (child)
        {
            Gizmos.color = Color.yellow;
            if (spaceType == MoveSpaceType.相对局部位置移动)
            {
                pointA = Self.position;
                pointB = Self.rotation * PointB + Self.position;
            }
            Gizmos.DrawLine(pointA, pointB);
        }
    }

    /// <summary> 初始化 </summary>
    public void Init(ObstacleComponent obs, Transform child)
    {
        targetObs = obs;
        Self = obs.transform;
        this.child = child;
    }

    /// <summary>
    /// The container moves itself, so child and Self are the same transform.
    /// </summary>
    public void Init(ObstacleContainer container)
    {
        this.container = container;
        Self = container.transform;
        child = Self;
    }

    /// <summary> 重置移动 </summary>
    public void Reset()
    {
        // start = true makes the next Update recapture both endpoints from Self and snap child to
        // the start. A_B = false means the first leg heads toward pointB.
        A_B = false;
        enableMove = true;
        start = true;
        time = 0f;
        keyframeAnimPlayed = false;
    }
    /// <summary> 关键帧动画计算 </summary>
    public void KeyFrameAnimLogic(Transform trans, Animation anim)
    {
        // Time of one full leg. For a 6-unit line at Speed 3, moveTime is 2, and
        // keyframeAttribute.time is clamped into [0, 2]. Speed 0 gives 0.
        float moveTime = Speed != 0 ? Vector3.Distance(pointA, pointB) / Speed : 0;
        if (this.keyframeAttribute.time < 0f)
        {
            this.keyframeAttribute.time = 0f;
        }
        else if (this.keyframeAttribute.time > moveTime)
        {
            this.keyframeAttribute.time = moveTime;
        }
        if (this.keyframeAttribute.playerSpeed < 0f)
        {
            this.keyframeAttribute.playerSpeed = 0f;
        }
        float animTime;
        float reactionTime = 0f;
        // For the walk-plus-keyframe type, the part of the clip before the key frame is subtracted
        // from the player's response time. With respondTime 1, a 2 s clip and keyframe 15 of 30,
        // the result is 1 - 1 = 0. Negative results clamp to 0.
        if (this.keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
        {
            if (!string.IsNullOrEmpty(this.keyframeAttribute.keyframeAnimName))
            {
                reactionTime = PlayerControl.self.respondTime -
                               anim[this.keyframeAttribute.keyframeAnimName].length * this.keyframeAttribute.keyframe /
                               this.keyframeAttribute.totalFrame;
            }
            else
                reactionTime = PlayerControl.self.respondTime;

            if (reactionTime < 0) reactionTime = 0;
        }
        else
            reactionTime = PlayerControl.self.respondTime;
        // animTime is time + reactionTime, capped at moveTime so the offset never runs past the
        // end of the line.
        if (this.keyframeAttribute.time + reactionTime > moveTime)
        {
            animTime = moveTime;
        }
        else
            animTime = this.keyframeAttribute.time + reactionTime;
        // Offset in the obstacle's own frame after animTime. With PointA (0,0,2), PointB (0,0,-2),
        // Speed 3 and animTime 0.5, it is (0,0,-1.5).
        this.keyframeAttribute.position = (this.PointB - this.PointA).normalized * this.Speed * animTime;
        this.keyframeAttribute.KeyFrameAnimLogic(trans, anim, this.pathId - 1);
    }
    /// <summary> 更新函数 </summary>
    public void Update()
    {
        // Runs once after each Reset, because start is false until Reset sets it.
        if (start)
        {
            start = false;
            pointA = Self.position;
            pointB = Self.rotation * PointB + Self.position;
            if (child)
            {
                child.position = Self.position;
            }
        }
        // Stays false after a non-looping run ends, until Reset is called again.
        if (!enableMove) return;
        if (child)
        {
            // With keyframe activation, time accumulates until keyframeAttribute.time. At that
            // point the keyframe clip plays once, with the run clip queued after it. Movement is
            // held while the keyframe clip is playing.
            if (this.activeType == ActiveType.关键帧激活 && keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
            {
                if (!this.keyframeAnimPlayed)
                {
                    time += Time.deltaTime;
                    if (time >= keyframeAttribute.time)
                    {
                        targetObs.anim.Play(keyframeAttribute.keyframeAnimName);
                        targetObs.anim.PlayQueued(keyframeAttribute.runAnimName);
                        keyframeAnimPlayed = true;
                    }
                }

                if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName) &&
                    targetObs.anim.IsPlaying(keyframeAttribute.keyframeAnimName))
                    return;
            }

            if (spaceType == MoveSpaceType.相对世界位置移动)
            {
                UpdateMoveSpaceWorld();
            }
            else
            {
                UpdateMoveSpaceSelf();
            }
        }
    }

    /// <summary> 更新相对世界空间 </summary>
    private void UpdateMoveSpaceWorld()
    {
        // A_B false means travelling toward pointB. The arrival test uses a dot product: once
        // child passes pointB, pointB - child points against the travel direction. With A (0,0,0),
        // B (0,0,-2) and child at (0,0,-2.1), the product is -0.2, so child snaps to B.
        if (!A_B)
        {
            child.Translate((pointB - pointA).normalized * Speed * Time.deltaTime, Space.World);
            if (Vector3.Dot(pointB - pointA, pointB - child.position) <= 0)
            {
                child.position = pointB;
                if(targetObs)targetObs.MoveToEndEvent();
                // With isLoop the direction flips. Otherwise movement stops, onGetTargetPos fires,
                // and the return skips the rotation step.
                if (isLoop)
                {
                    A_B = true;
                }
                else
                {
                    enableMove = false;
                    if (targetObs != null)
                    {
                        targetObs.onGetTargetPos();
                    }
                    return;
                }
            }
        }
        else
        {
            child.Translate((pointA - pointB).normalized * Speed * Time.deltaTime, Space.World);
            if (Vector3.Dot(pointA - pointB, pointA - child.position) <= 0)
            {
                child.position = pointA;
                if(targetObs)targetObs.MoveToEndEvent();
                A_B = false;
            }
        }
        // Turns child toward its travel direction. QTemp keeps its last value when the endpoints
        // coincide, which avoids LookRotation on a zero vector. RoationSmooth <= 0 leaves rotation
        // untouched.
        TempPos = A_B ? pointA - pointB : pointB - pointA;
        if (TempPos != Vector3.zero) QTemp = Quaternion.LookRotation(TempPos.normalized);
        if (RoationSmooth > 0) child.rotation = Quaternion.Lerp(child.rotation, QTemp, Time.deltaTime * RoationSmooth);
    }
    /// <summary> 更新相对自身空间 </summary>
    private void UpdateMoveSpaceSelf()
    {
        // Local-space variant: child's localPosition runs between the local origin and PointB, so
        // the line follows the parent's rotation and position.
        if (!A_B)
        {
            child.localPosition += PointB.normalized * Speed * Time.deltaTime;
            if (Vector3.Dot(PointB, PointB - child.localPosition) <= 0)
            {
                child.localPosition = PointB;
                if(targetObs)targetObs.MoveToEndEvent();
                if (isLoop)
                {
                    A_B = true;
                }
                else
                {
                    enableMove = false;
                    if (targetObs != null)
                    {
                        targetObs.onGetTargetPos();
                    }
                    return;
                }
            }
        }
        else
        {
            child.localPosition -= PointB.normalized * Speed * Time.deltaTime;
            // The return leg ends when localPosition no longer points along PointB, meaning it has
            // reached or passed the origin. It snaps to zero.
            if (Vector3.Dot(PointB, child.localPosition) <= 0)
            {
                child.localPosition = Vector3.zero;
                if (targetObs) targetObs.MoveToEndEvent();
                A_B = false;
            }
        }
        TempPos = A_B ? -PointB : PointB;
        if (TempPos != Vector3.zero) QTemp = Quaternion.LookRotation(TempPos.normalized);
        if (RoationSmooth > 0) child.localRotation = Quaternion.Lerp(child.localRotation, QTemp, Time.deltaTime * RoationSmooth);
    }
    /// <summary> 看到自己 </summary>
    public void OnBecameVisible()
    {
        // Snaps child back to the start point only; direction and enableMove are unchanged.
        child.position = Self.position;
    }
    //从ComponentFiledInfo对象中解析数据数据
    public void Deserialize(ObstacleComponentFieldInfo obsInfo, Transform parent)
    {
        // Copies the saved settings. PointA is not part of the saved data.
        spaceType = obsInfo.spaceType;
        pointA = obsInfo.moveStart;
        pointB = obsInfo.moveEnd;
        PointB = obsInfo.PointB;
        Speed = obsInfo.moveSpeed;
        RoationSmooth = obsInfo.rotationSmooth;
        ActiveDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        isLoop = obsInfo.isLoop;
        keyframeAttribute = obsInfo.keyframeAttribute;
        this.activeType = obsInfo.activeType;

        // Builds the activation volume under parent: either a new "Trigger_Box" object or the
        // existing triggerTarget, given the saved local transform, a trigger BoxCollider on the
        // Obstacle layer, and an ActiveTrigger component.
        if (activeType == ActiveType.触发器激活)
        {
            if (triggerTarget == null)
            {
                triggerTarget = new GameObject("Trigger_Box").transform;
            }
            triggerTarget.parent = parent;
            triggerTarget.localPosition = obsInfo.triggerTargetInfo.localPosition;
            triggerTarget.localRotation = obsInfo.triggerTargetInfo.localRotation;
            triggerTarget.localScale = obsInfo.triggerTargetInfo.localScale;
            var col = triggerTarget.gameObject.AddComponent<BoxCollider>();
            col.center = obsInfo.triggerTargetInfo.center;
            col.size = obsInfo.triggerTargetInfo.size;
            col.isTrigger = true;
            col.gameObject.layer = LayerMask.NameToLayer("Obstacle");
            col.gameObject.AddComponent<ActiveTrigger>();
        }
    }

    //从ContainerFieldInfo对象中解析数据
    public void Deserialize(ObstacleContainerFieldInfo obsInfo)
    {
        // Container variant: spaceType, keyframeAttribute and the trigger are left as they were.
        pointA = obsInfo.moveStart;
        pointB = obsInfo.moveEnd;
        PointB = obsInfo.PointB;
        Speed = obsInfo.moveSpeed;
        RoationSmooth = obsInfo.rotationSmooth;
        ActiveDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        isLoop = obsInfo.isLoop;
        this.activeType = obsInfo.activeType;
    }
    //初始化
    public void Init(Transform tr, Transform child)
    {
        Self = tr;
        this.child = child;

        //记录StartPoint和EndPoint两个坐标。
        pointA = Self.position;
        // pointB - pointA equals Self.rotation * PointB, so the line length is PointB's magnitude.
        pointB = Self.rotation * PointB + Self.position;
        if (child)
        {
            child.position = Self.position;
        }

        //初始化移动时间为0
        moveTimer = 0;

        //Duration表示移动时间，Distance表示移动距离，Speed表示移动速度
        if (Speed != 0)
            Duration = Vector3.Distance(pointB, pointA) / Speed;
        else
            Duration = 0;
        // In this path A_B true means the forward leg, the opposite of its meaning in Update.
        // Duration worked example: PointB (0,0,-2) at Speed 4 gives 0.5 s.
        A_B = true;
    }

    //跟进滚动状态返回一段插值结果
    public bool UpdateLocalPos(ref Vector3 localOffsetPos)
    {
        // Forward leg: moveTimer grows and the offset is interpolated. At Duration the offset is
        // clamped to the end. Looping reverses; otherwise the method returns true, and keeps doing
        // so on later calls because moveTimer stays at or above Duration. The return leg counts
        // down to 0, resets the offset to zero and turns forward again.
        if (A_B)
        {
            moveTimer += Time.deltaTime;
            localOffsetPos = GetLocalPos(moveTimer);
            if (moveTimer >= Duration)
            {
                localOffsetPos = GetLocalPos(Duration);
                if (isLoop)
                {
                    A_B = false;
                    moveTimer = Duration;
                }
                else
                {
                    //移动完成了
                    return true;
                }
            }
        }
        else
        {
            moveTimer -= Time.deltaTime;
            localOffsetPos = GetLocalPos(moveTimer);
            if (moveTimer <= 0)
            {
                moveTimer = 0;
                localOffsetPos = Vector3.zero;
                A_B = true;
            }
        }
        return false;
    }
    //开始或是返回
    private Vector3 GetLocalPos(float moveTimer)
    {
        // Linear in time and rotated by child's current world rotation. With PointB (0,0,-2),
        // Duration 0.5 and moveTimer 0.25, it is child.rotation * (0,0,-1).
        return child.rotation*PointB*moveTimer/Duration;
    }
}
/// <summary>
/// Keyframe settings of one obstacle. It stores the player positions derived from them: targetPos,
/// where the player should be when the obstacle starts, and respondPos, the reaction point.
/// </summary>
[System.Serializable]
public class KeyframeAnimAttribute
{
    /// <summary> 关键帧动画类型 </summary>
    public KeyframeAnimType keyframeAnimType;
    /// <summary> 当前关键帧 </summary>
    public int keyframe;
    /// <summary> 总关键帧 </summary>
    public int totalFrame;
    /// <summary> 激活时间 </summary>
    public float time;
    /// <summary> 当前坐标 </summary>
    public Vector3 position;
    /// <summary> 目标坐标 </summary>
    public Vector3 targetPos;
    /// <summary> 反应时间坐标 </summary>
    public Vector3 respondPos;
    /// <summary> 跑步动画名 </summary>
    public string runAnimName;
    /// <summary> 关键帧动画名 </summary>
    public string keyframeAnimName;
    /// <summary> 角色跑动速度 </summary>
    public float playerSpeed;
    /// <summary>
    /// Index of the track segment start under the obstacle's animated point, or -1 when none was
    /// found. deltaDistance is how far along that segment the point lies.
    /// </summary>
    public int wayPointIndex;
    public float deltaDistance;
    /// <summary>
    /// Set by InitTargetPos: the node index where targetPos was placed, and whether that node is on
    /// ground (true) or on ground.preGround (false).
    /// </summary>
    private int index;
    private bool isCurGound;
    private Ground ground;

    /// <summary>
    /// Green marks the obstacle offset, and red marks targetPos, which is world space while playing
    /// and relative to the parent in the editor. Blue marks respondPos, drawn only outside play
    /// mode.
    /// </summary>
    public void DrawGizmosSelected(ObstacleComponent obstacleComp)
    {
        Vector3 pos = obstacleComp.transform.rotation * position + obstacleComp.transform.position;
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(pos, 0.5f);
        if (Application.isPlaying)
        {
            pos = targetPos;
        }
        else
        {
            pos = obstacleComp.transform.parent.rotation * targetPos + obstacleComp.transform.parent.position;
        }
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(pos, 0.5f);
        if (!Application.isPlaying)
        {
            pos = obstacleComp.transform.parent.rotation * respondPos + obstacleComp.transform.parent.position;
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(pos, 0.5f);
        }
    }

    /// <summary>
    /// Runtime placement: starts the run clip, converts the total lead time into player distance
    /// with ground.moveSpeed, and walks that distance backward from the obstacle's point along
    /// trackNodes[0]. Nothing is placed when wayPointIndex is -1.
    /// </summary>
    public void InitTargetPos(Ground ground, Animation anim)
    {
        this.ground = ground;
        if (!string.IsNullOrEmpty(this.runAnimName))
        {
            anim.Play(this.runAnimName);
        }
        Transform[] nodes = ground.trackNodes[0].nodes;
        if (this.wayPointIndex != -1)
        {
            float keyframeTime = 0;
            if (this.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
            {
                if (!string.IsNullOrEmpty(this.keyframeAnimName))
                {
                    keyframeTime = anim[this.keyframeAnimName].length * keyframe / totalFrame;
                }
            }
            float distance;
            Vector3 curDir;
            float animTime = this.time + keyframeTime + PlayerControl.self.respondTime;
            float playerDistance = ground.moveSpeed * animTime;
            // If the distance fits inside the obstacle's own segment, the target lies on it. With
            // deltaDistance 5 and playerDistance 3, it is 2 units past node wayPointIndex.
            if (playerDistance <= this.deltaDistance)
            {
                curDir = (nodes[this.wayPointIndex + 1].position - nodes[this.wayPointIndex].position).normalized;
                this.targetPos = nodes[this.wayPointIndex].position + curDir*(this.deltaDistance - playerDistance);
                this.index = this.wayPointIndex;
                this.isCurGound = true;
            }
            else
            {
                playerDistance = playerDistance - this.deltaDistance;
                distance = 0;
                // Adds earlier segment lengths one by one until they cover the remaining distance,
                // then places the target that far back from node i on segment i-1 to i.
                for (int i = this.wayPointIndex; i >= 1; i--)
                {
                    distance = distance + Vector3.Distance(nodes[i].position, nodes[i - 1].position);
                    if (distance >= playerDistance)
                    {
                        curDir = (nodes[i].position - nodes[i - 1].position).normalized;
                        this.targetPos = nodes[i - 1].position + curDir*(distance - playerDistance);
                        this.index = i - 1;
                        this.isCurGound = true;
                        break;
                    }
                }

                if (distance < playerDistance)
                {
                    // When the current track is too short, the walk continues from the previous
                    // ground's last node, carrying the accumulated distance over. If that also
                    // runs out, the target becomes the previous ground's first node.
                    if (ground.preGround != null && ground.preGround.trackNodes.Length > 0)
                    {
                        nodes = ground.preGround.trackNodes[0].nodes;
                        for (int i = nodes.Length - 1; i >= 1; i--)
                        {
                            distance = distance + Vector3.Distance(nodes[i].position, nodes[i - 1].position);
                            if (distance >= playerDistance)
                            {
                                curDir = (nodes[i].position - nodes[i - 1].position).normalized;
                                this.targetPos = nodes[i - 1].position + curDir*(distance - playerDistance);
                                this.index = i - 1;
                                this.isCurGound = false;
                                break;
                            }
                        }
                        if (distance < playerDistance)
                        {
                            this.targetPos = nodes[0].position;
                            this.index = 0;
                            this.isCurGound = false;
                        }
                    }
                    else
                    {
                        // Without a usable previous ground, the target clamps to the first node of
                        // the current ground.
                        this.targetPos = nodes[0].position;
                        this.index = 0;
                        this.isCurGound = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns true once the player has reached targetPos. This is checked only in the 新版道路普通模式
    /// state and only while the player is on ground or on its preGround.
    /// </summary>
    public bool Update()
    {
        if (PlayerControl.self.characterState == CharacterState.新版道路普通模式)
        {
            TrackInfo playerTrackInfo = PlayerControl.self.groundTrackInfo;
            Ground curGround = MapManager.Instance.curGround;
            if (curGround == this.ground)
            {
                // A target on preGround is already behind a player who is on ground. A higher
                // track id means the player has passed the target's segment.
                if (!this.isCurGound) return true;
                if (playerTrackInfo.id > this.index) return true;
                if (playerTrackInfo.id == this.index)
                {
                    Transform[] nodes = this.ground.trackNodes[0].nodes;
                    Vector3 dir = (nodes[this.index + 1].position - nodes[this.index].position).normalized;
                    // On the same segment, a dot product that is zero or negative between the
                    // segment direction and (target - player) means the player is at or past the
                    // target.
                    return Vector3.Dot(dir, this.targetPos -
                                            PlayerControl.self.tr.position) <= 0;
                }
            }
            else if (curGround == this.ground.preGround)
            {
                if (!this.isCurGound)
                {
                    if (playerTrackInfo.id > this.index) return true;
                    if (playerTrackInfo.id == this.index)
                    {
                        Transform[] nodes = this.ground.preGround.trackNodes[0].nodes;
                        Vector3 dir = (nodes[this.index + 1].position - nodes[this.index].position).normalized;
                        return Vector3.Dot(dir, this.targetPos - PlayerControl.self.tr.position) <=
                               0;
                    }
                }
            }
        }
        return false;
    }

    public void KeyFrameAnimLogic(Transform trans, Animation anim, int trackId)
    {
        // Editor-side calculation: it needs a SegmentSequence generator in the parents, and
        // returns otherwise.
        SegmentGeneratorEditorBehavior sgeb = trans.GetComponentInParent<SegmentGeneratorEditorBehavior>();
        if (sgeb != null)
        {
            if (!(sgeb.segmentGenerator is SegmentSequence)) return;
            TrackChunk[] chunks = (sgeb.segmentGenerator as SegmentSequence).chunks[trackId];
            System.Collections.Generic.List<TrackWaypoint> waypoints = new System.Collections.Generic.List<TrackWaypoint>();

            for (int c = 0; c < chunks.Length; c++)
            {
                // Each chunk is interpolated at its material's resolution, and its waypoints are
                // moved into the sequence frame through the chunk's rotation and position.
                chunks[c].Init(
                    TrackMaterialFactory.Instance.GetMaterial(chunks[c].trackType).WAYPOINT_INTERPOLATION_RESOLUTION,
                    (sgeb.segmentGenerator as SegmentSequence).isForceVerticalY);
                TrackWaypoint[] cwaypoints = chunks[c].interpolatedWaypoints;
                for (int i = 0; i < cwaypoints.Length; i++)
                {
                    cwaypoints[i].ModelPosition = chunks[c].rotation*cwaypoints[i].position +
                                                  chunks[c].position;
                }
                waypoints.AddRange(cwaypoints);
                // Drops the last waypoint of every chunk except the final one before the next
                // chunk is appended.
                if (c < chunks.Length - 1)
                    waypoints.RemoveAt(waypoints.Count - 1);
            }

            TrackWaypoint[] wayPointsArr = waypoints.ToArray();
            // Entry i is the length of the single segment from i-1 to i, not a running total.
            // Entry 0 is 0.
            float[] wayPointDistances = new float[wayPointsArr.Length];
            wayPointDistances[0] = 0;
            for (int i = 1; i < wayPointDistances.Length; i++)
            {
                wayPointDistances[i] = Vector3.Distance(wayPointsArr[i - 1].ModelPosition, wayPointsArr[i].ModelPosition);
            }

            // The obstacle's point at animation time, expressed in the parent frame that the
            // waypoints use.
            Vector3 totalPos = trans.localRotation*this.position + trans.localPosition;
            this.wayPointIndex = -1;
            this.deltaDistance = 0;
            float right = 0;
            float height = 0;
            // Takes the first segment whose projection of the point falls within its length and
            // whose sideways offset is under 20. right and height are kept so that targets sit at
            // the same lateral and vertical offset from the track.
            for (int i = 1; i < wayPointsArr.Length; i++)
            {
                Vector3 dir = (wayPointsArr[i].ModelPosition - wayPointsArr[i - 1].ModelPosition).normalized;
                float distance = Vector3.Dot(dir, totalPos - wayPointsArr[i - 1].ModelPosition);
                if (distance >= 0 && distance <= wayPointDistances[i])
                {
                    right = Vector3.Dot(Quaternion.LookRotation(dir)*Vector3.right, totalPos - wayPointsArr[i - 1].ModelPosition);
                    height = Vector3.Dot(Quaternion.LookRotation(dir)*Vector3.up, totalPos - wayPointsArr[i - 1].ModelPosition);
                    if (Mathf.Abs(right) < 20)
                    {
                        this.wayPointIndex = i - 1;
                        this.deltaDistance = distance;
                        break;
                    }
                }
            }

            if (this.wayPointIndex != -1)
            {
                float keyframeTime = 0;
                if (this.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
                {
                    if (!string.IsNullOrEmpty(this.keyframeAnimName))
                    {
                        keyframeTime = anim[this.keyframeAnimName].length * keyframe / totalFrame;
                    }
                }
                // targetPos is the full lead distance behind the obstacle's point. respondPos uses
                // only the player's response time.
                float animTime = this.time + keyframeTime + PlayerControl.self.respondTime;
                float playerDistance = this.playerSpeed * animTime;
                this.targetPos = GetPoint(playerDistance, wayPointsArr, wayPointDistances, right, height);
                playerDistance = this.playerSpeed * PlayerControl.self.respondTime;
                this.respondPos = GetPoint(playerDistance, wayPointsArr, wayPointDistances, right, height);
            }
        }
    }

    /// <summary>
    /// Walks playerDistance backward along the waypoints from the obstacle's point. Worked example:
    /// deltaDistance 4 and playerDistance 10 leave 6 to cover. Segments of length 3 and then 5
    /// reach 8, so the point lies 2 units past the start of the second one. Running out of
    /// waypoints extends the line backward beyond waypoint 0 along the first segment. The lateral
    /// and vertical offsets are then added in the segment's frame.
    /// </summary>
    private Vector3 GetPoint(float playerDistance, TrackWaypoint[] wayPoints, float[] wayPointDistances, float right, float height)
    {
        Vector3 dir = Vector3.zero;
        Vector3 point = Vector3.zero;
        if (playerDistance <= this.deltaDistance)
        {
            dir = (wayPoints[this.wayPointIndex + 1].ModelPosition - wayPoints[this.wayPointIndex].ModelPosition).normalized;
            point = wayPoints[this.wayPointIndex].ModelPosition + dir*(deltaDistance - playerDistance);
        }
        else
        {
            playerDistance = playerDistance - this.deltaDistance;
            float distance = 0;
            for (int i = this.wayPointIndex; i >= 1; i--)
            {
                distance = distance + wayPointDistances[i];
                if (distance >= playerDistance)
                {
                    dir = (wayPoints[i].ModelPosition - wayPoints[i - 1].ModelPosition).normalized;
                    point = wayPoints[i - 1].ModelPosition + dir*(distance - playerDistance);
                    break;
                }
            }
            if (distance < playerDistance)
            {
                dir = (wayPoints[1].ModelPosition - wayPoints[0].ModelPosition).normalized;
                point = wayPoints[0].ModelPosition - dir*(playerDistance - distance);
            }
        }
        point = point + Quaternion.LookRotation(dir)*Vector3.right*right +
                Quaternion.LookRotation(dir)*Vector3.up*height;
        return point;
    }
}
