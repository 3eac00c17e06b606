/*
 * Spawns a chaser model behind the player and runs it along the same road, replaying the player's
 * lane changes, jumps and slides, or playing a taunt in front of the camera. Outside code
 * activates it with OnStartFollow or OnStartTaunt, queues each player action with AddHunterMode,
 * and calls OnUpdate every frame. OnUpdate moves the hunter with one of three routines chosen by
 * characterState, fires queued actions once the hunter covers the distance that separated it from
 * the player when they were recorded, and steps hunterState through IntoScreen, Normal,
 * BackoutScreen or Taunt. Position is tracked both in world space and as a TrackInfo on a Ground,
 * and GetDistanceToPlayer combines these according to which kind of road each side is on. Most
 * speeds, lanes and physics constants are read from the PlayerControl.self singleton.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 狩猎者主控制类
/// </summary>
public class HunterControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several instances wake, the last one to run Awake is the one kept
    /// here.
    /// </summary>
    public static HunterControl self;

    /// <summary>
    /// Appended to the resource path "Player/GameModel/Player_" to pick the model prefab that
    /// CreateHunter loads.
    /// </summary>
    [HowinInspectorLabel("跟随者ID")]
    public int hunterId = 9;
    /// <summary>
    /// During IntoScreen and Normal, a hunter closer than this is pushed back to exactly this
    /// distance by AdjustHunterPos.
    /// </summary>
    [HowinInspectorLabel("距主角最小距离")]
    public float minDistance = 30.0f;
    /// <summary>
    /// Spawn distance behind the player, measured along the track. The despawn check in OnUpdate
    /// uses this plus 40 as a straight-line limit.
    /// </summary>
    [HowinInspectorLabel("出生时距主角距离")]
    public float maxDistance = 80.0f;
    /// <summary>
    /// Added to the player's effective speed while in IntoScreen, so the hunter catches up from its
    /// spawn point.
    /// </summary>
    [HowinInspectorLabel("出生时相对主角速度")]
    public float maxEnterSpeed = 100;
    /// <summary>
    /// Subtracted from the player's effective speed in BackoutScreen, with the result clamped at 0,
    /// so the hunter drops back.
    /// </summary>
    [HowinInspectorLabel("离开时相对主角速度")]
    public float maxExitSpeed = 50;
    /// <summary>
    /// Seconds spent in Normal before OnUpdate switches to BackoutScreen; OnStartFollow resets the
    /// count while in Normal.
    /// </summary>
    [HowinInspectorLabel("跟随时间")]
    public float followTime = 5;
    /// <summary>
    /// Gap at which an approaching taunting hunter stops and starts the taunt animation.
    /// </summary>
    [HowinInspectorLabel("嘲讽时距主角距离")]
    public float tauntDistance = 30;
    /// <summary>
    /// Absolute forward speed during Taunt until the taunt starts, not added to the player's speed;
    /// GetCurSpeed returns 0 once the taunt starts.
    /// </summary>
    [HowinInspectorLabel("嘲讽前移动速度")]
    public float tauntSpeed = 100;
    /// <summary>
    /// While the taunt animation plays, the CameraFollow transform is eased toward this transform's
    /// position and rotation.
    /// </summary>
    [HowinInspectorLabel("相机目标点")]
    public Transform cameraTarget;
    /// <summary>
    /// Multiplied by Time.deltaTime as the lerp factor: 5 at 60 fps moves the camera about 8% of
    /// the remaining gap each frame.
    /// </summary>
    [HowinInspectorLabel("相机变化速度")]
    public float cameraDamping = 5;
    /// <summary>
    /// Local Y of the instantiated model under this object, set once in CreateHunter.
    /// </summary>
    [HowinInspectorLabel("模型高度")]
    public float modelHeight = -1;
    /// <summary>
    /// Compared against ModelControl.TauntAnimNormalTime; the taunt sound plays on the first frame
    /// that value reaches this threshold.
    /// </summary>
    [HowinInspectorLabel("嘲讽音效关键帧")]
    public float tauntSoundkeyframe;

    /// <summary>
    /// 模型动画控制器
    /// </summary>
    private ModelControl modeCtrl;

    #region private
    /// <summary>
    /// 保存行动列表
    /// </summary>
    private List<HunterModeInfo> modeList = new List<HunterModeInfo>();
    /// <summary>
    /// 状态枚举
    /// </summary>
    private HunterState hunterState;

    /// <summary>
    /// 角色控制器
    /// </summary>
    private CharacterController controller;
    /// <summary>
    /// Transform实例
    /// </summary>
    private Transform tr;
    /// <summary>
    /// 狩猎者模型对象
    /// </summary>
    private GameObject hunter;
    /// <summary>
    /// 道路信息
    /// </summary>
    private TrackInfo trackInfo = new TrackInfo();

    /// <summary>
    /// 切换方向
    /// </summary>
    private int shiftDirect;
    /// <summary>
    /// 当前偏移量
    /// </summary>
    private float curOffX;
    /// <summary>
    /// 当前轨迹
    /// </summary>
    private float curPath;
    /// <summary>
    /// 当前跟随时间
    /// </summary>
    private float curFollowTime;
    /// <summary>
    /// 是否停止奔跑
    /// </summary>
    private bool isStopRun;
    /// <summary>
    /// 是否开始嘲讽
    /// </summary>
    private bool startTaunt;
    /// <summary>
    /// 是否暂停
    /// </summary>
    private bool isPause = false;

    /// <summary>
    /// 狩猎者所在路面状态
    /// </summary>
    private CharacterState characterState;

    /// <summary>
    /// 世界坐标下的运动方向
    /// </summary>
    private Vector3 moveDirectionWorld;

    /// <summary>
    /// 地图起始点
    /// </summary>
    private Vector3 mapStartPoint;
    /// <summary>
    /// 地图终点
    /// </summary>
    private Vector3 mapEndPoint;

    /// <summary>
    /// 奔跑修正向量
    /// </summary>
    private Vector3 shiftDir;

    /// <summary>
    /// 狩猎者动作
    /// </summary>
    private HunterMode curMode;

    /// <summary>
    /// 当前路线信息
    /// </summary>
    private TrackInfo groundTrackInfo;

    /// <summary>
    /// 当前正在跑的 Ground
    /// </summary>
    private Ground curGround;

    /// <summary>
    /// 影子对象
    /// </summary>
    [HowinInspectorLabel("影子对象")]
    public GameObject shadow;
    /// <summary>
    /// 相对位置点
    /// </summary>
    private Transform shadowPoint;
    /// <summary>
    /// 初始位置
    /// </summary>
    private Vector3 startShadowPos;
    /// <summary>
    /// 之前相对位置
    /// </summary>
    private Vector3 shadowPointPrePos;

    /// <summary>
    /// 移动方向
    /// </summary>
    private Vector3 moveDirection;

    /// <summary>
    /// 是否播放声音
    /// </summary>
    private bool playSound;
    /// <summary>
    /// 是否播放过嘲讽声音
    /// </summary>
    private bool isTauntSoundPlayed;

    /// <summary>
    /// 跳跃时间
    /// </summary>
    private float doingJumpTime;
    /// <summary>
    /// 是否正在跳跃
    /// </summary>
    private bool isJump;

    /// <summary>
    /// 滑行时间
    /// </summary>
    private float doingSlideTime;
    /// <summary>
    /// 是否正在滑行
    /// </summary>
    private bool isSlide;

    /// <summary>
    /// Taken from the current Ground's Spline component, whose node array is replaced by
    /// CheckSplineState or ChangeCharaterState before use.
    /// </summary>
    [HideInInspector]
    public Spline spline;
    /// <summary>
    /// 当前样条线上的距离
    /// </summary>
    private float curSplineDis;

    /// <summary>
    /// Smoothed road orientation for NewNormalRun; OnCharacterStateChange seeds it from the current
    /// rotation so entering that mode does not snap.
    /// </summary>
    private Quaternion roadRot;

    /// <summary>
    /// 新赛道道路名称
    /// </summary>
    private string curRoadName;

    #endregion

    #region Life Event

    /// <summary>
    /// Sets self and caches tr before CreateHunter, which parents the model to tr and then
    /// deactivates this object.
    /// </summary>
    void Awake()
    {
        self = this;
        tr = this.transform;
        CreateHunter();
        controller = this.GetComponent<CharacterController>();

        // The shadow is hidden on low quality; its local position is saved so each follow or taunt
        // start can put it back there.
        if (shadow)
        {
            shadow.SetActive(!QualityManager.isLow);
            startShadowPos = shadow.transform.localPosition;
        }
    }

    /// <summary>
    /// Loads the prefab by hunterId; if the resource is missing, Instantiate receives null and
    /// throws.
    /// </summary>
    private void CreateHunter()
    {
        hunter = Instantiate(Resources.Load("Player/GameModel/Player_" + hunterId)) as GameObject;
        hunter.name = "HunterModel";
        hunter.transform.parent = tr;
        hunter.transform.localPosition = new Vector3(0, modelHeight, 0);
        hunter.transform.localRotation = Quaternion.identity;
        modeCtrl = hunter.AddComponent<ModelControl>();

        // Moves the model onto the "Hunter" layer through the GameHelper.SetLayer helper.
        GameHelper.SetLayer(hunter, LayerMask.NameToLayer("Hunter"));

        // May be null when the model has no child named "shadow"; every shadow update checks for
        // that.
        shadowPoint = PlayerControl.FindChildByName(hunter.transform, "shadow");
        // Starts inactive, so OnUpdate returns at once until OnStartFollow or OnStartTaunt turns
        // it on.
        this.gameObject.SetActive(false);
    }

    #endregion

    #region 外部接口

    /// <summary>
    /// Starts a follow, or refreshes one that is already running.
    /// </summary>
    public void OnStartFollow()
    {
        // Nothing happens while the player swims, while the player is in 旧版道路引导线模式, or outside
        // GameMode.Normal.
        if (PlayerControl.self.IsSwimming || PlayerControl.self.characterState == CharacterState.旧版道路引导线模式 || Master.gameMode != GameMode.Normal) return;

        // An active hunter is not respawned: a leaving one re-enters without the gunshot sound, a
        // Normal one restarts its follow timer, and one in IntoScreen or Taunt is left as it is.
        if (this.gameObject.activeSelf)
        {
            if (hunterState == HunterState.BackoutScreen)
            {
                hunterState = HunterState.IntoScreen;
                playSound = false;
            }
            else if (hunterState == HunterState.Normal)
            {
                curFollowTime = 0.0f;
            }
        }
        else
        {
            // Fresh start: queued actions, flags, animation and shadow are all reset before the
            // hunter is placed.
            modeList.Clear();

            //dog shadow
            if (shadow) shadow.transform.localPosition = startShadowPos;

            this.gameObject.SetActive(true);

            isJump = isSlide = false;
            isStopRun = false;
            startTaunt = false;
            isPause = false;
            // Lets the gunshot play once, when this new follow first closes to minDistance.
            playSound = true;
            modeCtrl.ResetPlayRun();

            // The lateral offset is the lane value times MaxShift: lane 1 with MaxShift 2.5 gives
            // curOffX 2.5.
            curPath = PlayerControl.self.curPath;
            curOffX = curPath * PlayerControl.self.MaxShift;
            curMode = HunterMode.None;

            // hunterState must be IntoScreen before GetCurSpeed is called below, so the starting
            // speed is the player's speed plus maxEnterSpeed.
            hunterState = HunterState.IntoScreen;

            moveDirection = new Vector3(0, 0, GetCurSpeed());

            SetStartPoint();
        }
    }

    /// <summary>
    /// Starts a taunt and returns true; returns false and hides the hunter when the mode checks
    /// fail or the ground checks below fail.
    /// </summary>
    public bool OnStartTaunt()
    {
        if (PlayerControl.self.IsSwimming || PlayerControl.self.characterState == CharacterState.旧版道路引导线模式 || Master.gameMode != GameMode.Normal)
        {
            this.gameObject.SetActive(false);
            return false;
        }

        ///开始嘲讽
        hunterState = HunterState.Taunt;
        curMode = HunterMode.None;

        ///状态复位
        isJump = isSlide = false;
        isStopRun = false;
        startTaunt = false;
        isPause = false;
        // Taunts never play the gunshot; their sound is the one fired at tauntSoundkeyframe in
        // OnUpdate.
        playSound = false;
        isTauntSoundPlayed = false;
        modeCtrl.ResetPlayRun();
        modeList.Clear();

        //dog shadow
        if (shadow) shadow.transform.localPosition = startShadowPos;

        // Uses the player's current lateral offset directly instead of a lane value times
        // MaxShift.
        curOffX = PlayerControl.self.curOffX;
        // A nonzero shiftDirect makes applyNormalShift keep easing curOffX toward the player's
        // offset.
        shiftDirect = 1;
        // Only a hidden hunter is moved to the spawn point; an active one taunts from where it
        // already is.
        if (!this.gameObject.activeSelf)
        {
            SetStartPoint();
        }
        // hunterState is already Taunt here, so the starting forward speed is tauntSpeed.
        moveDirection = new Vector3(0, 0, GetCurSpeed());

        bool collidedByPlayer = false;
        RaycastHit hit;
        // Casts down from 5 units above the player for up to 100 units, ignoring the UI layer and
        // triggers. If nothing is hit, collidedByPlayer stays false and the taunt fails.
        if (Physics.Raycast(PlayerControl.self.tr.position + PlayerControl.self.tr.up * 5, -PlayerControl.self.tr.up, out hit, 100, ~(1 << LayerMask.NameToLayer("UI")), QueryTriggerInteraction.Ignore))
        {
            // True unless the collider is both tagged "Dead" and named "DeadFall".
            collidedByPlayer = !hit.collider.CompareTag("Dead") || !hit.collider.name.Equals("DeadFall");
        }
        if (collidedByPlayer)
        {
            // The same test under the hunter, run only when the player passed; if this ray hits
            // nothing, the player's result stands.
            if (Physics.Raycast(tr.position + tr.up * 5, -tr.up, out hit, 100, ~(1 << LayerMask.NameToLayer("UI")), QueryTriggerInteraction.Ignore))
            {
                collidedByPlayer = !hit.collider.CompareTag("Dead") || !hit.collider.name.Equals("DeadFall");
            }
        }

        if (!collidedByPlayer)
        {
            Debug.LogError("Hunter taunt false");
            this.gameObject.SetActive(false);
            return false;
        }

        this.gameObject.SetActive(true);
        return true;
    }

    /// <summary>
    /// Places the hunter maxDistance behind the player along the road, lands it on the ground and
    /// lifts it 5 units. If neither branch applies, the position is left unchanged.
    /// </summary>
    private void SetStartPoint()
    {
        // The player is on a Ground-based road; the distance is stepped back through TrackInfo.
        if (MapManager.Instance.curGround) // new Road
        {
            TrackInfo trackInfo = PlayerControl.self.groundTrackInfo;
            // Subtracting a distance from the player's TrackInfo gives the track point that far
            // behind.
            groundTrackInfo = trackInfo - maxDistance;

            // The code takes id -1 to mean the point falls before the start of the current Ground,
            // with deltaDistance as the leftover amount to go back into MapManager's previous map.
            if (groundTrackInfo.id == -1)
            {
                // The previous map can be a MapNode or a Ground, and each is handled differently.
                MapNode preMapNode = MapManager.Instance.preMap.GetComponent<MapNode>();
                if (preMapNode)
                {
                    curGround = null;
                    characterState = CharacterState.旧版道路普通模式;
                    tr.rotation = preMapNode.StartPoint.rotation;
                    // Faces along the previous MapNode's start rotation and stands deltaDistance
                    // back from its end point.
                    tr.position = preMapNode.EndPoint.position - tr.forward * groundTrackInfo.deltaDistance;
                    CheckGoundCollider();
                    // Snaps to the surface found by CheckGoundCollider, then lifts 5 units so the
                    // hunter starts above the ground and falls onto it.
                    tr.position += tr.up * 5;

                    mapStartPoint = preMapNode.StartPoint.position;
                    mapEndPoint = preMapNode.EndPoint.position;
                }
                else
                {
                    // deltaDistance is read before SetTrackInfo, which is given groundTrackInfo,
                    // is called.
                    float offset = groundTrackInfo.deltaDistance;
                    curGround = MapManager.Instance.preMap.GetComponent<Ground>();
                    // Points the track info at the second-to-last node of the previous Ground, at
                    // its end point, and then steps back by the saved leftover.
                    curGround.SetTrackInfo(curGround.trackNode.Length - 2, curGround.EndPoint.position, groundTrackInfo, false);
                    groundTrackInfo -= offset;
                    tr.rotation = groundTrackInfo.GetCurrentTrackRotation();
                    // Cross(up, direction) is the hunter's right-hand sideways axis, so a positive
                    // curOffX places it to the right of the track centre.
                    tr.position = groundTrackInfo.GetCurrentTrackPosition() + Vector3.Cross(tr.up, groundTrackInfo.direct.normalized) * curOffX;
                    CheckGoundCollider();
                    tr.position += tr.up * 5;
                    // Chooses spline-guided or normal Ground movement for the waypoint index that
                    // was reached.
                    ChangeCharaterState(groundTrackInfo.id);
                }
            }
            else
            {
                curGround = groundTrackInfo.ground;

                tr.rotation = groundTrackInfo.GetCurrentTrackRotation();
                tr.position = groundTrackInfo.GetCurrentTrackPosition() + Vector3.Cross(tr.up, groundTrackInfo.direct.normalized) * curOffX;
                CheckGoundCollider();
                tr.position += tr.up * 5;
                ChangeCharaterState(groundTrackInfo.id);
            }
        }
        else if (PlayerControl.self.characterState == CharacterState.旧版道路普通模式)
        {
            MapNode mapNode = MapManager.Instance.curMap.GetComponent<MapNode>();
            // How far the player is past the current MapNode's start, measured along its forward
            // axis.
            float dist = Vector3.Dot(mapNode.StartPoint.forward, PlayerControl.self.tr.position - mapNode.StartPoint.position);
            // There is room on this map: with dist 120 and maxDistance 80, the hunter is placed 80
            // units straight behind the player, facing the same way.
            if (dist >= maxDistance)
            {
                curGround = null;
                characterState = CharacterState.旧版道路普通模式;
                tr.rotation = PlayerControl.self.tr.rotation;
                tr.position = PlayerControl.self.tr.position - tr.forward * maxDistance;
                CheckGoundCollider();
                tr.position += tr.up * 5;

                mapStartPoint = PlayerControl.self.mapStartPoint;
                mapEndPoint = mapNode.EndPoint.position;
            }
            else
            {
                // Otherwise the remainder goes into the previous map: with dist 30 and maxDistance
                // 80, the hunter ends up 50 units back from that map's end.
                dist = maxDistance - dist;
                MapNode preMapNode = MapManager.Instance.preMap.GetComponent<MapNode>();
                if (preMapNode)
                {
                    curGround = null;
                    characterState = CharacterState.旧版道路普通模式;
                    tr.rotation = preMapNode.StartPoint.rotation;
                    tr.position = preMapNode.EndPoint.position - tr.forward * dist;
                    CheckGoundCollider();
                    tr.position += tr.up * 5;
                    mapStartPoint = preMapNode.StartPoint.position;
                    mapEndPoint = preMapNode.EndPoint.position;
                }
                else
                {
                    curGround = MapManager.Instance.preMap.GetComponent<Ground>();
                    curGround.SetTrackInfo(curGround.trackNode.Length - 2, curGround.EndPoint.position, groundTrackInfo, false);
                    groundTrackInfo -= dist;
                    tr.rotation = groundTrackInfo.GetCurrentTrackRotation();
                    tr.position = groundTrackInfo.GetCurrentTrackPosition() + Vector3.Cross(tr.up, groundTrackInfo.direct.normalized) * curOffX;
                    CheckGoundCollider();
                    tr.position += tr.up * 5;
                    ChangeCharaterState(groundTrackInfo.id);
                }
            }
        }
    }

    /// <summary>
    /// Casts from 50 units above down 150 units, ignoring UI and triggers, so it finds ground from
    /// 50 above to 100 below. With no hit, the position is left unchanged.
    /// </summary>
    private void CheckGoundCollider()
    {
        RaycastHit hit;
        if (Physics.Raycast(tr.position + tr.up * 50, -tr.up, out hit, 150, ~(1 << LayerMask.NameToLayer("UI")), QueryTriggerInteraction.Ignore))
        {
            tr.position = hit.point;
        }
    }

    /// <summary>
    /// Ignored while the hunter is hidden. Each entry records the current hunter-to-player distance
    /// together with the player's lane and shift direction, which the hunter adopts when OnUpdate
    /// fires the action.
    /// </summary>
    public void AddHunterMode(HunterMode mode)
    {
        if (this.gameObject.activeSelf)
        {
            HunterModeInfo info = new HunterModeInfo();
            info.mode = mode;
            info.distance = GetDistanceToPlayer();
            info.curPath = PlayerControl.self.curPath;
            info.shiftDirect = PlayerControl.self.shiftDirect;
            modeList.Add(info);
        }
    }

    /// <summary>
    /// Has to be called by outside code every frame. A paused hunter, as after a finished taunt,
    /// does nothing until OnStartFollow or OnStartTaunt runs again.
    /// </summary>
    public void OnUpdate()
    {
        if (!this.gameObject.activeSelf || isPause) return;

        // Runs while the game state is Playing2, or in any game state while taunting.
        if ((Master.gameState == GameState.Playing2) ||
            (hunterState == HunterState.Taunt))
        {
            // Any failed condition sets isStopRun, which freezes movement until the next start
            // call clears it; the despawn check further down still runs.
            if (((Master.gameMode == GameMode.Normal) || (hunterState == HunterState.Taunt)) && PlayerControl.self.characterState != CharacterState.旧版道路引导线模式 && !PlayerControl.self.IsSwimming)
            {
                if (!isStopRun)
                {
                    //状态修改
                    if (hunterState == HunterState.Normal)
                    {
                        // Once followTime seconds have passed in Normal, the hunter switches to
                        // BackoutScreen and GetCurSpeed slows it below the player.
                        if (curFollowTime < followTime)
                        {
                            curFollowTime += Time.deltaTime;
                        }
                        else hunterState = HunterState.BackoutScreen;
                    }

                    //动画
                    if (!startTaunt && !isJump && !isSlide) modeCtrl.playRun();
                    #region 狩猎者前进
                    // No movement happens in 旧版道路引导线模式.
                    if (characterState == CharacterState.旧版道路引导线模式)
                    {


                    }
                    else if (characterState == CharacterState.旧版道路普通模式)
                    {
                        NormalRun();
                        // While on a MapNode road, checks each frame whether the hunter has
                        // reached MapManager's current Ground; if it has, GetMoveDirectionByGround
                        // switches it onto that Ground.
                        if (MapManager.Instance.curGround != null)
                        {
                            GetMoveDirectionByGround(tr.position, MapManager.Instance.curGround);
                        }
                    }
                    else if (characterState == CharacterState.新版道路引导线模式)
                    {
                        NewSplineRun();
                    }
                    else
                    {
                        // Covers 新版道路普通模式: move first, then refresh the track info and check
                        // whether a spline segment has begun.
                        NewNormalRun();
                        groundTrackInfo = GetMoveDirection(tr.position);
                        if (curGround != null) CheckSplineState(groundTrackInfo.id);
                    }
                    #endregion

                    #region 狩猎者动作
                    // curMode is cleared every frame, so each queued action is applied for exactly
                    // one frame.
                    curMode = HunterMode.None;
                    for (int i = 0; i < modeList.Count; ++i)
                    {
                        // Each entry is passed this frame's travel distance. If several fire in
                        // the same frame, the last one sets curMode, curPath and shiftDirect.
                        if (modeList[i].CheckDistance(GetCurSpeed() * Time.deltaTime))
                        {
                            curMode = modeList[i].mode;
                            curPath = modeList[i].curPath;
                            shiftDirect = modeList[i].shiftDirect;

                            // The i-- keeps the loop from skipping the entry that shifts into the
                            // removed slot.
                            modeList.RemoveAt(i--);
                        }
                    }
                    #endregion

                    #region 狩猎者距离、状态

                    float dist;

                    if (hunterState == HunterState.IntoScreen)
                    {
                        dist = GetDistanceToPlayer();
                        if (dist <= minDistance)
                        {
                            // Pushes the hunter back to exactly minDistance: with dist 26 and
                            // minDistance 30 it moves 4 units back along the track.
                            AdjustHunterPos(minDistance - dist);
                            hunterState = HunterState.Normal;
                            // Only a fresh follow plays the gunshot; a re-entry from BackoutScreen
                            // does not.
                            if (playSound && MusicManager.self) MusicManager.self.PlayGunShoot();
                            curFollowTime = 0.0f;
                        }
                    }
                    else if (hunterState == HunterState.Normal)
                    {
                        dist = GetDistanceToPlayer();
                        if (dist <= minDistance)
                        {
                            AdjustHunterPos(minDistance - dist);
                        }
                    }

                    if (hunterState == HunterState.Taunt)
                    {
                        if (!startTaunt)
                        {
                            // Approaches at tauntSpeed until within tauntDistance, then snaps back
                            // to that gap and starts the taunt animation, after which GetCurSpeed
                            // returns 0.
                            dist = GetDistanceToPlayer();
                            if (dist <= tauntDistance)
                            {
                                AdjustHunterPos(tauntDistance - dist);
                                startTaunt = true;
                                modeCtrl.playTaunt();

                                if (shadow && shadowPoint)
                                {
                                    // Stores the model's shadow point, converted into the shadow
                                    // parent's space, as the reference that later frames measure
                                    // movement against.
                                    shadowPointPrePos = shadow.transform.parent.InverseTransformDirection(shadowPoint.position);
                                }
                            }
                        }
                        else
                        {
                            if (cameraTarget)
                            {
                                CameraFollow.self.transform.position = Vector3.Lerp(CameraFollow.self.transform.position, cameraTarget.position, cameraDamping * Time.deltaTime);
                                CameraFollow.self.transform.rotation = Quaternion.Lerp(CameraFollow.self.transform.rotation, cameraTarget.rotation, cameraDamping * Time.deltaTime);
                            }

                            // When the taunt animation ends, the hunter pauses so OnUpdate stops
                            // early from then on, the shadow gets one last update, and
                            // PlayerControl.HunterTauntFailed is called.
                            if (!modeCtrl.ani.isPlaying)
                            {
                                isPause = true;
                                //dog shadow
                                if (shadow && shadowPoint)
                                {
                                    Vector3 newPos = startShadowPos + shadow.transform.parent.InverseTransformDirection(shadowPoint.position) - shadowPointPrePos;
                                    newPos.y = shadow.transform.localPosition.y;
                                    shadow.transform.localPosition = newPos;
                                }

                                PlayerControl.self.HunterTauntFailed();
                            }

                            else
                            {
                                // Plays the taunt sound only once per taunt, on the first frame
                                // the animation's normalized time reaches tauntSoundkeyframe.
                                if(!isTauntSoundPlayed)
                                {
                                    if(modeCtrl.TauntAnimNormalTime >= tauntSoundkeyframe)
                                     {
                                         isTauntSoundPlayed = true;
                                         MusicManager.PlayOneShotUI("qiangTaunt", false, 0);
                                     }
                                }

                                //dog shadow
                                if (shadow && shadowPoint)
                                {
                                    // The shadow's local position is its start position plus the
                                    // shadow point's change since the taunt began, with its own Y
                                    // kept.
                                    Vector3 newPos = startShadowPos + shadow.transform.parent.InverseTransformDirection(shadowPoint.position) - shadowPointPrePos;
                                    newPos.y = shadow.transform.localPosition.y;
                                    shadow.transform.localPosition = newPos;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outside a taunt, the hunter stops running when the ground under the
                        // player is the DeadFall collider, or when nothing is found within 100
                        // units below the player.
                        RaycastHit hit;
                        if (Physics.Raycast(PlayerControl.self.tr.position + PlayerControl.self.tr.up * 5, -PlayerControl.self.tr.up, out hit, 100, ~(1 << LayerMask.NameToLayer("UI")), QueryTriggerInteraction.Ignore))
                        {
                            if (hit.collider.CompareTag("Dead") && hit.collider.name.Equals("DeadFall")) isStopRun = true;
                        }
                        else isStopRun = true;
                    }
                    #endregion
                }
            }
            else isStopRun = true;

            // A straight-line distance check: with maxDistance 80, the hunter is hidden once it is
            // more than 120 units from the player, and a taunt that ends this way is reported as
            // failed.
            if (Vector3.Distance(tr.position, PlayerControl.self.tr.position) > maxDistance + 40)
            {
                this.gameObject.SetActive(false);
                if (hunterState == HunterState.Taunt)
                {
                    Debug.LogError("超出范围");
                    PlayerControl.self.HunterTauntFailed();
                }
            }
        }
    }

    /// <summary>
    /// 当前速度
    /// </summary>
    /// <returns></returns>
    private float GetCurSpeed()
    {
        // With a player speed of 20 and a speedMulti of 1.5, the hunter moves at 130 in
        // IntoScreen, 30 in Normal, and max(0, 30 - 50) = 0 in BackoutScreen when the defaults are
        // used.
        if (hunterState == HunterState.IntoScreen)
        {
            return PlayerControl.self.speed * PlayerControl.self.speedMulti() + maxEnterSpeed;
        }
        else if (hunterState == HunterState.Normal)
        {
            return PlayerControl.self.speed * PlayerControl.self.speedMulti();
        }
        else if (hunterState == HunterState.Taunt) ///嘲讽
        {
            return startTaunt ? 0 : tauntSpeed;
        }
        else ///离开
        {
            return Mathf.Max(0, PlayerControl.self.speed * PlayerControl.self.speedMulti() - maxExitSpeed);
        }
    }

    /// <summary>
    /// 与狩猎者的距离
    /// </summary>
    /// <returns></returns>
    private float GetDistanceToPlayer()
    {
        // The method used depends on which road each side is on. When both use Ground track info,
        // the result is the player's TrackInfo minus the hunter's.
        if (MapManager.Instance.curGround)          // new Road
        {
            if (curGround)
            {
                return PlayerControl.self.groundTrackInfo - groundTrackInfo;
            }
            else
            {
                // The player is on a Ground while the hunter is still on a MapNode: the hunter's
                // remaining distance to that map's end plus the player's distance from the start
                // of its track.
                return Vector3.Dot(tr.forward, mapEndPoint - tr.position) + PlayerControl.self.groundTrackInfo.GetDistanceFromStart();
            }
        }
        else                                                                        // Old Road
        {
            if (curGround)
            {
                // The hunter is on a Ground while the player is on a MapNode road: the hunter's
                // remaining track plus the player's progress from mapStartPoint.
                return groundTrackInfo.GetDistanceToEnd() + Vector3.Dot(PlayerControl.self.tr.forward, PlayerControl.self.tr.position - PlayerControl.self.mapStartPoint);
            }
            else
            {
                // Both are on MapNode roads: the gap projected onto the hunter's forward axis,
                // which is negative once the player is behind.
                return Vector3.Dot(tr.forward, PlayerControl.self.tr.position - tr.position);
            }
        }
    }

    /// <summary>
    /// 调整狩猎者位置
    /// </summary>
    /// <param name="offset"></param>
    private void AdjustHunterPos(float offset)
    {
        // Moves the hunter offset units backward along the road, crossing into the previous map
        // when needed. In spline mode nothing is moved.
        float dist;
        if (characterState == CharacterState.旧版道路普通模式)                           // 旧版道路
        {
            dist = Vector3.Dot(tr.forward, tr.position - mapStartPoint);
            // If the current map has enough length behind the hunter, it steps straight back and
            // drops any Ground reference.
            if (dist >= offset)
            {
                tr.position -= tr.forward * offset;
                curGround = null;
            }
            else
            {
                offset -= dist;
                curGround = MapManager.Instance.preMap.GetComponent<Ground>();
                if (curGround != null)
                {
                    curGround.SetTrackInfo(curGround.trackNode.Length - 2, curGround.EndPoint.position, groundTrackInfo, false);

                    // Keeps the hunter's height above the track, so a push back during a jump does
                    // not drop it onto the road.
                    dist = tr.position.y - groundTrackInfo.GetCurrentTrackPosition().y;
                    groundTrackInfo -= offset;
                    tr.rotation = groundTrackInfo.GetCurrentTrackRotation();
                    tr.position = groundTrackInfo.GetCurrentTrackPosition() + tr.up * dist + Vector3.Cross(tr.up, groundTrackInfo.direct.normalized) * curOffX;

                    ChangeCharaterState(groundTrackInfo.id);
                }
                else
                {
                    // The previous map is not a Ground, so the hunter simply steps back and stays
                    // in MapNode mode.
                    tr.position -= tr.forward * offset;
                }
            }
        }
        else if (characterState == CharacterState.新版道路普通模式)                      // 新版道路，非引导线
        {
            dist = tr.position.y - groundTrackInfo.GetCurrentTrackPosition().y;
            groundTrackInfo -= offset;
            // Stepping back went past the start of this Ground; deltaDistance holds the amount
            // still to cover on the previous map.
            if (groundTrackInfo.id == -1)
            {
                curGround = MapManager.Instance.preMap.GetComponent<Ground>();
                if (curGround != null)
                {
                    curGround.SetTrackInfo(curGround.trackNode.Length - 2, curGround.EndPoint.position, groundTrackInfo, false);
                    groundTrackInfo -= groundTrackInfo.deltaDistance;
                    tr.rotation = groundTrackInfo.GetCurrentTrackRotation();
                    tr.position = groundTrackInfo.GetCurrentTrackPosition() + tr.up * dist + Vector3.Cross(tr.up, groundTrackInfo.direct.normalized) * curOffX;

                    ChangeCharaterState(groundTrackInfo.id);
                }
                else
                {
                    // When the previous map is not a Ground it is read as a MapNode, and the
                    // hunter goes back to 旧版道路普通模式 using that map's start and end points.
                    MapNode mapNode = MapManager.Instance.preMap.GetComponent<MapNode>();
                    tr.rotation = mapNode.EndPoint.rotation;
                    tr.position -= mapNode.EndPoint.forward * groundTrackInfo.deltaDistance;
                    characterState = CharacterState.旧版道路普通模式;

                    mapStartPoint = mapNode.StartPoint.position;
                    mapEndPoint = mapNode.EndPoint.position;
                }
            }
            else
            {
                tr.rotation = groundTrackInfo.GetCurrentTrackRotation();
                tr.position = groundTrackInfo.GetCurrentTrackPosition() + tr.up * dist + Vector3.Cross(tr.up, groundTrackInfo.direct.normalized) * curOffX;
            }
        }

    }

    #endregion

    #region Move

    // 新道路引导线运动
    private void NewSplineRun()
    {
        // Advances along the spline by speed times deltaTime and places the hunter at that point.
        // Rotation eases toward the spline's rotation by a factor of 10 times deltaTime.
        curSplineDis += Time.deltaTime * GetCurSpeed();
        tr.position = spline.GetPointAtDistance(curSplineDis).position;
        Quaternion rot = spline.GetQuaternionAtDistance(curSplineDis);
        tr.rotation = Quaternion.Lerp(tr.rotation, rot, 10 * Time.deltaTime);

        // Runs after the position is taken from the spline, so the lateral, jump and slide offsets
        // are added on top of it again each frame.
        applyShift();

        //// 跳跃处理
        applyJump();

        //// 滑行处理
        applySlide();
    }

    // 新道路非引导线运动
    private void NewNormalRun()
    {
        // The forward velocity follows the current segment direction at GetCurSpeed.
        Vector3 move = groundTrackInfo.direct.normalized * GetCurSpeed();

        // Blends the current and next segment directions by the progress percent, so the heading
        // turns smoothly across segment joins.
        Vector3 roaddir = Vector3.Lerp(groundTrackInfo.direct, groundTrackInfo.nextDirect, groundTrackInfo.percent);
        roadRot = Quaternion.Lerp(roadRot, Quaternion.LookRotation(roaddir), Time.deltaTime * 10);
        Vector3 forward = roadRot * Vector3.forward;

        // The pitch is removed so the hunter stays upright; vertical motion comes only from
        // moveDirection.y.
        forward.y = 0;
        tr.rotation = Quaternion.LookRotation(forward.normalized, Vector3.up);

        // Cleared every frame because applyNormalShift sets it only while a lane change is in
        // progress.
        shiftDir = Vector3.zero;

        //奔跑修正
        applyNormalShift();

        //跳跃处理
        applyNormalJump();

        //滑行处理
        applyNormalSlide();
        // A single Move combines forward velocity, the lateral correction (a displacement, not
        // scaled by deltaTime) and vertical velocity.
        controller.Move(move * Time.deltaTime + shiftDir + Vector3.up * moveDirection.y * Time.deltaTime);
    }

    /// <summary>
    /// 旧道路正常运动
    /// </summary>
    private void NormalRun()
    {
        // moveDirection is in local space and is turned into world space before the move;
        // applyNormalShift uses the result to decide which world axis the road runs along.
        moveDirectionWorld = this.transform.TransformDirection(moveDirection);
        controller.Move(moveDirectionWorld * Time.deltaTime);

        ////奔跑修正
        applyNormalShift();

        //跳跃处理
        applyNormalJump();

        //滑行处理
        applyNormalSlide();

        // Once grounded and not jumping, the velocity is rebuilt from GetCurSpeed, so speed
        // changes from hunterState take effect only on the ground.
        if (controller.isGrounded && !isJump)
        {
            moveDirection.x = 0;
            moveDirection.y = 0;
            moveDirection.z = GetCurSpeed();
        }
    }

    /// <summary>
    /// 奔跑修正处理: 旧版道路 + 新版道路，非引导线
    /// </summary>
    private void applyNormalShift()
    {
        #region 处理换道动作
        // The lane-change or hit animation plays only on the frame its action fires, because
        // curMode is cleared every frame.
        if (curMode == HunterMode.Left)
            modeCtrl.playJumpLeft();
        else if (curMode == HunterMode.HitLeft)
            modeCtrl.playHitLeft();
        else if (curMode == HunterMode.Right)
            modeCtrl.playJumpRight();
        else if (curMode == HunterMode.HitRight)
            modeCtrl.playHitRight();
        #endregion

        // A shiftDirect of 0 means no lateral move is in progress, and curOffX stays where it is.
        if (shiftDirect != 0)
        {
            float newOffX;

            // In Playing2 the target is the replayed lane value times MaxShift; in a taunt outside
            // Playing2 it is the player's live offset.
            if (Master.gameState == GameState.Playing2)
            {
                newOffX = curPath * PlayerControl.self.MaxShift;
            }
            else
            {
                newOffX = PlayerControl.self.curOffX;
            }

            // Exponential easing: each frame covers deltaTime times shiftSpeed of the remaining
            // gap.
            curOffX = Mathf.Lerp(curOffX, newOffX, Time.deltaTime * PlayerControl.self.shiftSpeed);
            if (characterState == CharacterState.旧版道路普通模式)                       // 旧版道路
            {
                // On MapNode roads the dominant world axis of motion is chosen: at speed 30 with
                // |x| 25 > 15 the road runs along X, so Z is set from mapStartPoint plus the
                // offset.
                if (Mathf.Abs(moveDirectionWorld.x) > GetCurSpeed() / 2)
                {
                    tr.position = new Vector3(tr.position.x, tr.position.y, mapStartPoint.z + curOffX * Vector3.Normalize(tr.right).z);
                }
                else if (Mathf.Abs(moveDirectionWorld.z) > GetCurSpeed() / 2)
                {
                    tr.position = new Vector3(mapStartPoint.x + curOffX * Vector3.Normalize(tr.right).x, tr.position.y, tr.position.z);
                }
            }
            else if (characterState == CharacterState.新版道路普通模式)                  // 新版道路，非引导线
            {
                Vector3 dir = Vector3.Cross(tr.up, groundTrackInfo.direct.normalized);
                // The correction is the sideways part of the gap between the target lateral point
                // on the segment and the hunter; NewNormalRun applies it as displacement.
                shiftDir = dir * Vector3.Dot(dir, groundTrackInfo.start + dir * curOffX - tr.position);
            }

            // Within 0.05 of the target, the offset snaps to it, is applied one last time, and the
            // lane change ends.
            if (Mathf.Abs(curOffX - newOffX) < 0.05f)
            {
                curOffX = newOffX;
                shiftDirect = 0;

                if (characterState == CharacterState.旧版道路普通模式)                   // 旧版道路
                {
                    if (Mathf.Abs(moveDirectionWorld.x) > GetCurSpeed() / 2)
                    {
                        tr.position = new Vector3(tr.position.x, tr.position.y, mapStartPoint.z + curOffX * Vector3.Normalize(tr.right).z);
                    }
                    else if (Mathf.Abs(moveDirectionWorld.z) > GetCurSpeed() / 2)
                    {
                        tr.position = new Vector3(mapStartPoint.x + curOffX * Vector3.Normalize(tr.right).x, tr.position.y, tr.position.z);
                    }
                }
                else if (characterState == CharacterState.新版道路普通模式)              // 新版道路，非引导线
                {
                    Vector3 dir = Vector3.Cross(tr.up, groundTrackInfo.direct.normalized);
                    shiftDir = dir * Vector3.Dot(dir, groundTrackInfo.start + dir * curOffX - tr.position);
                }
            }
        }
    }

    /// <summary>
    /// 跳跃处理: 旧版道路 + 新版道路，非引导线
    /// </summary>
    private void applyNormalJump()
    {
        // A jump action starts a jump only when none is in progress, and it cancels any slide.
        if (curMode == HunterMode.Jump)
        {
            if (!isJump)
            {
                isSlide = false;
                isJump = true;
                modeCtrl.playJump();
                doingJumpTime = 0;
            }
        }

        // Landing is accepted only after 0.5 s, because the controller is still grounded on the
        // takeoff frame and the jump would otherwise end at once.
        if (controller.isGrounded && doingJumpTime > 0.5f)
        {
            doingJumpTime = 0;
            isJump = false;
        }

        if (isJump)
        {
            doingJumpTime += Time.deltaTime;
            // Vertical velocity falls linearly: with jumpSpeed 20 and gravity 40 it reaches zero
            // after 1 s.
            moveDirection.y = PlayerControl.self.jumpSpeed - 0.5f * PlayerControl.self.gravity * doingJumpTime;
        }
        else if (!controller.isGrounded)
        {
            moveDirection.y -= PlayerControl.self.gravity * Time.deltaTime;
        }
        else
        {
            // A steady -10 keeps the controller pressed to the ground so isGrounded stays true.
            moveDirection.y = -10;
            isJump = false;
        }
    }

    /// <summary>
    /// 滑行处理: 旧版道路 + 新版道路，非引导线
    /// </summary>
    private void applyNormalSlide()
    {
        // A slide action cancels a jump and starts the slide animation from time 0.
        if (curMode == HunterMode.Slide)
        {
            if (!isSlide)
            {
                isSlide = true;
                isJump = false;
                doingSlideTime = 0;
                modeCtrl.playSlide(0);
            }
        }

        if (isSlide)
        {
            doingSlideTime += Time.deltaTime;
            // The slide ends when its elapsed time exceeds the length of the slide clip.
            if (doingSlideTime > modeCtrl.ani[modeCtrl.GetSlideName()].length)
            {
                isSlide = false;
            }

            // A large and growing downward velocity pulls the hunter back to the ground quickly
            // while sliding.
            moveDirection.y = -100 - 0.5f * PlayerControl.self.gravity * doingSlideTime;
            if (controller.isGrounded)
            {
                doingJumpTime = 0;
            }
        }
    }

    // 奔跑和修正
    private void applyShift()
    {
        #region 处理换道动作
        if (curMode == HunterMode.Left)
            modeCtrl.playJumpLeft();
        else if (curMode == HunterMode.HitLeft)
            modeCtrl.playHitLeft();
        else if (curMode == HunterMode.Right)
            modeCtrl.playJumpRight();
        else if (curMode == HunterMode.HitRight)
            modeCtrl.playHitRight();
        #endregion

        // Same target choice as applyNormalShift: the replayed lane in Playing2, otherwise the
        // player's live offset.
        if (Master.gameState == GameState.Playing2)
        {
            curOffX = Mathf.Lerp(curOffX, curPath * PlayerControl.self.MaxShift, Time.deltaTime * PlayerControl.self.shiftSpeed);

        }
        else
        {
            curOffX = Mathf.Lerp(curOffX, PlayerControl.self.curOffX, Time.deltaTime * PlayerControl.self.shiftSpeed);
        }
        tr.position += tr.right * curOffX;
    }

    // 跳跃处理
    private void applyJump()
    {
        // Spline-mode jump: the hunter's position is raised directly instead of moved through the
        // CharacterController.
        if (curMode == HunterMode.Jump)
        {
            if (!isJump)
            {
                isJump = true;
                modeCtrl.playJump();
                doingJumpTime = 0;
            }
        }

        if (isJump)
        {
            doingJumpTime += Time.deltaTime; //距离决定的速度
            // Uses a 0.3 factor and ends the jump when the value reaches 0: with jumpSpeed 20 and
            // gravity 40 that happens at about 1.67 s.
            float jumpy = PlayerControl.self.jumpSpeed - 0.3f * PlayerControl.self.gravity * doingJumpTime;
            if (jumpy <= 0)
            {
                jumpy = 0;
                isJump = false;
            }
            // Each frame adds jumpy times the elapsed time as an upward displacement.
            tr.position += tr.up * jumpy * doingJumpTime;
        }
    }

    // 滑行处理
    private void applySlide()
    {
        // A slide cannot start during a jump in spline mode.
        if (curMode == HunterMode.Slide)
        {
            if (!isJump && !isSlide)
            {
                isSlide = true;
                isJump = false;
                doingSlideTime = 0;
                modeCtrl.playSlide(0);
            }
        }

        if (isSlide)
        {
            doingSlideTime += Time.deltaTime;
            if (doingSlideTime > modeCtrl.ani[modeCtrl.GetSlideName()].length)
            {
                isSlide = false;
            }
            // Lowers the model's local Y quadratically with slide time, clamped at 0; X and Z are
            // also set back to 0.
            float y = hunter.transform.localPosition.y - 0.5f * PlayerControl.self.gravity * doingSlideTime * doingSlideTime;
            if (y <= 0)
            {
                y = 0;
            }
            hunter.transform.localPosition = new Vector3(0, y, 0);
        }
    }
    #endregion

    /// <summary>
    /// Unity callback raised when CharacterController.Move touches a collider; triggers any
    /// ObstacleTrigger or DishuControl on the object that was hit.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        ObstacleTrigger obstacle = hit.gameObject.GetComponent<ObstacleTrigger>();
        if (obstacle) obstacle.SetTrigger();

        DishuControl dishu = hit.gameObject.GetComponent<DishuControl>();
        if (dishu) dishu.SetTrigger();
    }

    /// <summary>
    /// 计算上一段路线末尾和下一段路线开始的方向趋势
    /// </summary>
    /// <returns>方向向量</returns>
    public TrackInfo GetMoveDirection(Vector3 position)
    {
        // Resets the static Ground.serchNum counter before searching. It tries the current Ground,
        // then MapManager's current Ground if there is none, then the next and previous Grounds.
        // The shared trackInfo field is returned in every case, so a failed search returns its
        // last values.
        Ground.serchNum = 0;

        if (curGround != null && curGround.MoveDirectionBehindPlayer(position, ref trackInfo))
            return trackInfo;
        else
        {
            if (curGround == null)
            {
                GetMoveDirectionByGround(position, MapManager.Instance.curGround);
                return trackInfo;
            }
            if (curGround.nextGround)
                if (GetMoveDirectionByGround(position, curGround.nextGround))
                    return trackInfo;
            if (curGround.preGround)
                if (GetMoveDirectionByGround(position, curGround.preGround))
                    return trackInfo;
            return trackInfo;
        }
    }
    /// <summary>
    /// Succeeds only for a Ground that is not old, that MapManager reports as containing the
    /// position, and that yields track info; on success it adopts that Ground and chooses the
    /// movement mode from waypoint 0.
    /// </summary>
    public bool GetMoveDirectionByGround(Vector3 position, Ground ground)
    {
        if (ground != null && !ground.isOld && MapManager.Instance.InGround(ground, position))
        {
            if (ground.MoveDirectionBehindPlayer(position, ref trackInfo))
            {
                curGround = ground;
                ChangeCharaterState(0);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Switches to spline mode only when the waypoint falls in a spline range; otherwise the
    /// current mode stays. A range of 3 to 7 copies five nodes, starting at index 3, from
    /// trackNodes[roadID - 1].
    /// </summary>
    public void CheckSplineState(int waypointIndex)
    {
        int[] startIndex_endIndex = curGround.GetSplineNodesInfo(waypointIndex);
        if (startIndex_endIndex != null)
        {
            spline = curGround.GetComponent<Spline>();
            spline.nodes = new Transform[startIndex_endIndex[1] - startIndex_endIndex[0] + 1];
            spline.startIndex = startIndex_endIndex[0];
            System.Array.Copy(curGround.trackNodes[curGround.roadID - 1].nodes, startIndex_endIndex[0], spline.nodes, 0, spline.nodes.Length);
            OnCharacterStateChange(CharacterState.新版道路引导线模式);
        }
    }

    /// <summary>
    /// 改变路面类型
    /// </summary>
    /// <param name="waypointIndex"></param>
    public void ChangeCharaterState(int waypointIndex)
    {
        int[] startIndex_endIndex = curGround.GetSplineNodesInfo(waypointIndex);
        if (startIndex_endIndex == null)
        {
            OnCharacterStateChange(CharacterState.新版道路普通模式);
        }
        else
        {
            spline = curGround.GetComponent<Spline>();
            spline.nodes = new Transform[startIndex_endIndex[1] - startIndex_endIndex[0] + 1];
            spline.startIndex = startIndex_endIndex[0];
            System.Array.Copy(curGround.trackNodes[curGround.roadID - 1].nodes, startIndex_endIndex[0], spline.nodes, 0, spline.nodes.Length);

            OnCharacterStateChange(CharacterState.新版道路引导线模式);
        }
    }

    /// <summary>
    /// 设置Spline控制器
    /// </summary>
    /// <param name="_isSpline"></param>
    /// <param name="_splineControl"></param>
    public void SetSplineController(bool _isSpline, SplineController _splineControl = null)
    {
        characterState = _isSpline ? CharacterState.新版道路引导线模式 : CharacterState.新版道路普通模式;
        curGround = null;
    }

    /// <summary>
    /// 调整玩家位置
    /// </summary>
    /// <param name="pos"></param>
    public void AdjustPlayerPos(Vector3 pos)
    {
        // Resets the MapNode reference points that distance and lane calculations measure from.
        mapStartPoint = pos;
        mapEndPoint = MapManager.Instance.curMap.GetComponent<MapNode>().EndPoint.position;
    }

    /// <summary>
    /// 改变道路引导线状态
    /// </summary>
    /// <param name="characterState"></param>
    public void OnCharacterStateChange(CharacterState characterState)
    {
        // In normal mode the smoothed rotation and track info are refreshed from where the hunter
        // stands. In spline mode the spline is reinitialised from distance 0 and one step runs at
        // once, which needs spline to be assigned beforehand.
        this.characterState = characterState;
        //非引导线模式
        if (characterState == CharacterState.新版道路普通模式)
        {
            roadRot = transform.rotation;
            groundTrackInfo = GetMoveDirection(tr.position);
        }
        else
        {
            spline.Init();
            curSplineDis = 0;
            NewSplineRun();
        }
    }

    /// <summary>
    /// 判断是否已经生成了当前地图
    /// </summary>
    /// <param name="roadName"></param>
    /// <returns></returns>
    public bool isGeneredCurMap(string roadName)
    {
        // Returns true only when roadName equals the name passed on the previous call; otherwise
        // it stores the new name and returns false.
        if (curRoadName == roadName)
            return true;
        else
        {
            curRoadName = roadName;
            return false;
        }
    }
}
