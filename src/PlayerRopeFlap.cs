/*
 * Drives a rope-swing sequence for the player as a small state machine stepped by OnUpdate.
 * OnEnter starts a vertical hop (Jump). A press handled by OnStart throws the rope and switches to
 * a pendulum arc around a pivot ahead of and above the player. Leaving the arc, by reaching the
 * angle limit or leaving the allowed height band, turns the motion into a ballistic fall until the
 * character controller lands, and OnFinished then returns control. Tutorial and resurrection runs
 * insert holds that pause the swing or the animations until the player presses long enough, and
 * they steer the guide UI and repeating audio cues along the way.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

[Serializable]
public class PlayerRopeFlap
{
    [HowinInspectorLabel("熊绳子名称")]
    public string bearRopeName = "藤蔓绳子";
    [HowinInspectorLabel("光头强绳子名称")]
    public string qiangRopeName = "藤蔓绳子（光头强）";

    /// <summary>
    /// Character animation clip names; each set has a throw, swing loop, release and fall loop
    /// variant, and animId chooses set 1 (value 0) or set 2.
    /// </summary>
    private string playerThrow1Name = "荡绳子_扔出绳子一";
    private string playerSwing1Name = "荡绳子_抓住绳子空中循环一";
    private string playerLoosen1Name = "荡绳子_松开绳子后动作一";
    private string playerFall1Name = "荡绳子_松开绳子后下落循环一";

    private string playerThrow2Name = "荡绳子_扔出绳子二";
    private string playerSwing2Name = "荡绳子_抓住绳子空中循环二";
    private string playerLoosen2Name = "荡绳子_松开绳子后动作二";
    private string playerFall2Name = "荡绳子_松开绳子后下落循环二";

    private string playerGroundName = "荡绳子_落地缓冲动作";

    /// <summary>
    /// Clip names on the rope object's own Animation component, played alongside the matching
    /// character clips.
    /// </summary>
    private string ropeThrowName = "扔出绳子";
    private string ropeSwingName = "抓住绳子空中循环";
    private string ropeLoosenName = "松开绳子后动作";

    /// <summary>
    /// Values for curState; OnUpdate branches on them every frame.
    /// </summary>
    private const int State_None = 0;
    private const int State_Jump = 1;
    private const int State_Pendulum = 2;
    private const int State_Fall = 3;
    private const int State_Resurrect = 4;

    /// <summary>
    /// Pivot position relative to the player when the rope is thrown: x along the player's forward,
    /// y straight up. Its magnitude is the pendulum radius.
    /// </summary>
    [HowinInspectorLabel("绳子支点偏移")]
    public Vector2 offset;
    /// <summary>
    /// Arc speed at the start of the swing, in world units per second along the arc.
    /// </summary>
    [HowinInspectorLabel("单摆初速度")]
    public float m_startSpeed = 200;
    /// <summary>
    /// Tangential acceleration while the player swings down to the lowest point. The same magnitude
    /// decelerates the rise on the far side.
    /// </summary>
    [HowinInspectorLabel("单摆加速度")]
    public float accelerate;
    /// <summary>
    /// Degrees the swing may rise past the lowest point before the rope is released automatically.
    /// </summary>
    [HowinInspectorLabel("单摆最大角度")]
    public float maxAngle;

    [HowinInspectorLabel("下落加速度")]
    public float gravity;
    /// <summary>
    /// Chooses how the forward fall speed is derived at release; see InitFall.
    /// </summary>
    [HowinInspectorLabel("下落向前方向速度方式")]
    public FallForwrdSpeedStyle fallForwardSpeedStyle;
    [HowinInspectorLabel("自定义下落向前速度")]
    public float velocity;

    [HowinInspectorLabel("主角倾斜变化速度")]
    public float playerDirDamping = 5;

    /// <summary>
    /// Peak height of the hop started by OnEnter. Together with gravity it fixes jumpTime in Init.
    /// </summary>
    [HowinInspectorLabel("上跳高度")]
    public float jumpHeight = 10;
    [HowinInspectorLabel("最大相机距离偏移")]
    public float maxCameraDistanceoffset;
    [HowinInspectorLabel("恢复相机距离偏移加速度")]
    public float restoreCameraAccelerate;
    [HowinInspectorLabel("相机偏移角度")]
    public float maxCameraSphereAngle;
    [HowinInspectorLabel("相机偏移角度变化速度")]
    public float cameraSphereAngleSpeed;
    [HowinInspectorLabel("相机高度")]
    public float cameraHeight = 25;
    [HowinInspectorLabel("游戏下潜动画关键帧")]
    public float slideAnimKeyframe = 0.25f;
    [HowinInspectorLabel("相机变化时间")]
    public float cameraTime = 2;
    [HowinInspectorLabel("教学点击时间")]
    public float tutorialTouchTime = 0.2f;
    [HowinInspectorLabel("复活变化速度")]
    public float resurrectDamping = 10f;
    // 绳子物体
    private GameObject rope;
    /// <summary>
    /// Child named "bottom" on the rope; the camera target is kept at a fixed offset from it during
    /// the swing.
    /// </summary>
    private Transform ropeEnd;
    private PlayerControl m_playerControl;
    private ModelControl modelControl;
    private Animation ropeAni;

    [HideInInspector]
    public bool isRopeFlap;
    [HideInInspector]
    public bool isPressed;
    [HideInInspector]
    public bool isAutoResurrect;

    /// <summary>
    /// World-space pivot fixed by InitPendulum for the whole swing.
    /// </summary>
    private Vector3 ropeTopPoint;
    /// <summary>
    /// Always set to 0 in OnEnter, so the first animation set is the one played.
    /// </summary>
    private int animId;

    /// <summary>
    /// Vertical band passed to OnEnter; the swing can only start or continue while the player's y
    /// lies inside it.
    /// </summary>
    private float minHeight;
    private float maxHeight;

    /// <summary>
    /// Arc length from the start point down to the lowest point; the acceleration phase covers
    /// exactly this distance.
    /// </summary>
    private float arcLength;
    private float accTime;
    private float maxSpeed;
    private float curTime;
    private float length;

    /// <summary>
    /// Unit vector from the player to the pivot at throw time; its negation is rotated to place the
    /// player on the arc.
    /// </summary>
    private Vector3 startDir;
    private float accAngle;
    private float curAngle;

    /// <summary>
    /// Arc speed at the moment of release, computed in InitFall.
    /// </summary>
    private float lastSpeed;

    /// <summary>
    /// Total hop duration. The upward speed is chosen so the hop peaks at jumpHeight halfway
    /// through.
    /// </summary>
    private float jumpTime;
    private float jumpStartSpeed;

    private int curState;

    private float curFallStartSpeed;
    private float curFallVelocity;

    /// <summary>
    /// Rest position of the camera target, captured in Init; the fall and landing bring the target
    /// back to it.
    /// </summary>
    private Vector3 startCameraTargetPos;
    private float restoreCameraTime;
    private bool isPendulumDec;
    private bool isRestoreCamera;
    private bool isGrounded;
    private float curCameraDistanceOffset;
    private Vector3 startRestoreCameraPos;
    private Vector3 startPoint;
    [HideInInspector]
    public float curCameraSphereAngle;
    /// <summary>
    /// Offset between the camera target and the rope end at entry. It is kept constant while
    /// swinging so the camera tracks the rope end.
    /// </summary>
    private Vector3 ropeEndOffset;
    /// <summary>
    /// Seconds the press has been held in tutorial or resurrection runs; it is compared with
    /// tutorialTouchTime.
    /// </summary>
    private float curTouchTime;

    /// <summary>
    /// While true, presses are ignored. It is cleared when the hop starts descending and the
    /// tutorial panel appears.
    /// </summary>
    private bool isBeforeTutorial;

    private bool showFallEffect;

    // 是否复活流程
    private bool isResurrect;
    /// <summary>
    /// Height the player and camera must rise during resurrection so the player ends at the hop's
    /// peak height.
    /// </summary>
    private float yOffsetResurrect;
    private Vector3 startPlayerPosResurrect;
    private Vector3 startCameraPosResurrect;
    private float curOffsetY;

    // 动画名字
    private string curRoleAnim;
    private string curRopeAnim;
    private float curRoleAnimTime;
    private float curRopeAnimTime;

    // 播放音效下标
    private int playSoundIndex;
    // 播放音效延时时间
    private float playSoundTime;
    // 是否暂停单摆
    private bool isPendulumPause;
    private string playerAnimName;
    // 是否暂停游戏
    private bool isTutorialPause;
    // 是否关卡时
    public bool IsTutorial { get; set; }

    /// <summary>
    /// During a swing, draws a red line from the pivot to the corner of the rope mesh bounds
    /// furthest along the root bone axes (center plus extents).
    /// </summary>
    public void OnDrawGizmos()
    {
        if (curState == State_Pendulum)
        {
            Gizmos.color = Color.red;

            SkinnedMeshRenderer smr = rope.GetComponentInChildren<SkinnedMeshRenderer>();
            Vector3 ropePoint = smr.rootBone.TransformPoint(smr.localBounds.center + smr.localBounds.extents);
            Gizmos.DrawLine(ropeTopPoint, ropePoint);
        }
    }

    /// <summary>
    /// Must run before OnEnter, because OnEnter reads ropeEnd and the camera rest position captured
    /// here. Example: jumpHeight 10 and gravity 20 give 2·√(20/20) = 2 seconds; gravity must be
    /// positive for a finite time.
    /// </summary>
    public void Init(PlayerControl playerControl)
    {
        CreateRope();
        m_playerControl = playerControl;
        modelControl = playerControl.modeCtrl;

        rope.SetActive(false);

        ropeAni = rope.GetComponent<Animation>();

        curState = State_None;
        startCameraTargetPos = CameraFollow.self.target.localPosition;
        isRopeFlap = false;
        isResurrect = false;
        curTouchTime = 0;

        jumpTime = 2 * Mathf.Sqrt(2 * jumpHeight / gravity);
    }
    /// <summary>
    /// Builds the rope for the current character. An existing rope with the same name is reused;
    /// otherwise it is destroyed and a new one is loaded from Resources under "Rope/", parented to
    /// the player with a zero local transform.
    /// </summary>
    private void CreateRope()
    {
        string name = PlayerControl.self.IsRoleQiang() ? qiangRopeName : bearRopeName;
        if (rope)
        {
            if (rope.name == name)
                return;

            UnityEngine.Object.Destroy(rope);
            rope = null;
        }
        rope = UnityEngine.Object.Instantiate(Resources.Load("Rope/" + name)) as GameObject;
        rope.name = name;
        rope.transform.parent = PlayerControl.self.tr;
        rope.transform.localPosition = Vector3.zero;
        rope.transform.localRotation = Quaternion.identity;
        ropeEnd = PlayerControl.FindChildByName(rope.transform, "bottom");
    }

    /// <summary>
    /// Starts the sequence at startPoint's height. A repeated call during an active sequence is
    /// ignored, so per-run flags and the camera offset are reset only once.
    /// </summary>
    public void OnEnter(Vector3 startPoint, float minHeight, float maxHeight)
    {
        if (isRopeFlap)
            return;
        isRopeFlap = true;
        isPressed = false;
        isPendulumPause = false;
        isGrounded = false;
        isRestoreCamera = false;
        isTutorialPause = false;
        restoreCameraTime = 0;
        this.startPoint = startPoint;
        this.minHeight = minHeight;
        this.maxHeight = maxHeight;
        animId = 0;
        curCameraSphereAngle = 0;
        ropeEndOffset = CameraFollow.self.target.localPosition - PlayerControl.self.tr.InverseTransformPoint(ropeEnd.position);
        InitJump();

        // In a tutorial run, presses are held back until the hop starts falling, and the run is
        // marked as auto-resurrect.
        isBeforeTutorial = MapManager.Instance.isRunRopeTutorial;
        isAutoResurrect = isBeforeTutorial;
        playSoundIndex = 0;
    }

    /// <summary>
    /// Clears the active flag and, if a swing is in progress, forces a plain release into the fall
    /// with no tutorial pause.
    /// </summary>
    public void OnExit()
    {
        isRopeFlap = false;
        OnPendulumEnd(false);
    }
        

    /// <summary>
    /// Called for a press. It does nothing during an active swing or resurrection rise unless the
    /// swing is paused, and nothing outside the height band.
    /// </summary>
    public void OnStart()
    {
        if (isBeforeTutorial || !isRopeFlap)
            return;
        if ((curState == State_Pendulum || curState == State_Resurrect) && !isPendulumPause)
            return;
        if (!CheckPlayerHeight())
            return;
        // 需要点击时间
        if ((MapManager.Instance.isRunRopeTutorial || isResurrect) && (curTouchTime < tutorialTouchTime || tutorialTouchTime == 0) || isPendulumPause)
        {
            if (tutorialTouchTime > 0)
            {
                curTouchTime += Time.deltaTime;
                if (curTouchTime < tutorialTouchTime)
                    return;
            }
            if (isResurrect || isPendulumPause)
            {
                if (PriviVelManager.getInstance().mInf != null)
                {
                    PriviVelManager.getInstance().mInf.GuideUIHide();
                }
            }
            else
            {
                HideTutorialPanel();
            }
            playSoundIndex = 0;
            // 播放单摆动画
            if (isPendulumPause)
            {
                isPendulumPause = false;

                PlayerControl.self.modeCtrl.ani[curRoleAnim].time = curRoleAnimTime;
                PlayerControl.self.modeCtrl.ani.Play(curRoleAnim);

                ropeAni[curRopeAnim].time = curRopeAnimTime;
                ropeAni.Play(curRopeAnim);
                return;
            }
        }
        // A fresh throw from Jump, Fall or None starts a new pendulum from the player's current
        // position.
        InitPendulum();
        modelControl.StopAllCoroutines();

        curRoleAnim = animId == 0 ? playerThrow1Name : playerThrow2Name;
        modelControl.ani.Play(curRoleAnim);

        rope.SetActive(true);
        curRopeAnim = ropeThrowName;
        ropeAni.Play(ropeThrowName);
        if (MusicManager.self)
            MusicManager.self.PlayRopeFlap();
    }

    /// <summary>
    /// Snaps the player to startPoint's height so the hop always starts from that level. The upward
    /// speed g·T/2 reaches zero exactly at T/2; with g 20 and T 2 it is 20, giving a peak of
    /// 20²/(2·20) = 10.
    /// </summary>
    private void InitJump()
    {
        curState = State_Jump;
        curTime = 0;
        m_playerControl.StartRopeJump();
        Vector3 playerPos = m_playerControl.tr.position;
        playerPos.y = startPoint.y;
        m_playerControl.tr.position = playerPos;
        jumpStartSpeed = gravity * jumpTime / 2;
    }

    /// <summary>
    /// The pivot is placed relative to the player's current position and facing. accAngle is the
    /// angle between straight up and the direction to the pivot, which is the angle the player
    /// travels to reach the lowest point.
    /// </summary>
    private void InitPendulum()
    {
        curState = State_Pendulum;
        // Example: offset (3,4) gives length 5, startDir (0.6,0.8) in the forward-up plane,
        // accAngle ≈ 36.87° and arcLength ≈ 3.22.
        length = offset.magnitude;
        ropeTopPoint = m_playerControl.tr.position + m_playerControl.tr.forward * offset.x + Vector3.up * offset.y;
        startDir = (ropeTopPoint - m_playerControl.tr.position).normalized;
        float cosAngle = Vector3.Dot(Vector3.up, startDir);
        accAngle = Mathf.Acos(cosAngle) * Mathf.Rad2Deg;
        // 计算圆弧长，s = Ra
        arcLength = accAngle * Mathf.PI * length / 180f;
        if (accelerate == 0)
        {
            // Without acceleration the descent runs at constant speed; with m_startSpeed 200 the
            // example arc takes about 0.016 seconds.
            accTime = arcLength / m_startSpeed;
        }
        else
        {
            // t = (-v0 + Sqrt(v0^2 + 2as)/a
            accTime = (-m_startSpeed + Mathf.Sqrt(m_startSpeed * m_startSpeed + 2 * accelerate * arcLength)) / accelerate;
        }
        // Speed at the lowest point; the deceleration phase starts from it.
        maxSpeed = m_startSpeed + accelerate * accTime;
        curTime = 0;
        isPendulumDec = false;
        isRestoreCamera = false;
        isGrounded = false;
        restoreCameraTime = 0;
    }

    /// <summary>
    /// Called with isReleased true on a press release, or internally with false when the swing ends
    /// by itself. curTouchTime is reset in every case so the next hold starts from zero.
    /// </summary>
    public void OnPendulumEnd(bool isReleased)
    {
        curTouchTime = 0;
        if (curState != State_Pendulum)
            return;
        isPressed = false;
        // In tutorial or resurrection runs, a release inside the height band does not end the
        // swing. Instead both animations freeze at their current frame, the hold guide and the
        // timeout cue start, and the player stays in Pendulum state until OnStart resumes.
        if (isReleased && (MapManager.Instance.isRunRopeTutorial || isResurrect) && isRopeFlap && CheckPlayerHeight())
        {
            if (!isPendulumPause)
            {
                if (PriviVelManager.getInstance().mInf != null)
                {
                    PriviVelManager.getInstance().mInf.GuideUIShow(Gesture.Hold);
                }
                isPendulumPause = true;
                curTouchTime = tutorialTouchTime;
                curRoleAnimTime = PlayerControl.self.modeCtrl.ani[curRoleAnim].time;
                PlayerControl.self.modeCtrl.ani.Sample();
                PlayerControl.self.modeCtrl.ani.Stop();

                curRopeAnimTime = ropeAni[curRopeAnim].time;
                ropeAni.Sample();
                ropeAni.Stop();

                playSoundIndex = 2;
                playSoundTime = 0;
                MusicManager.PlayOneShotUI("ropeLackTime");
            }
            return;
        }
        if (PriviVelManager.getInstance().mInf != null)
        {
            PriviVelManager.getInstance().mInf.GuideUIHide();
        }
        playSoundIndex = 0;
        MapManager.Instance.EndTutorial();
        isResurrect = false;

        // Any other end of a swing closes the tutorial, then computes the release velocity and
        // starts moving the camera target back.
        curState = State_Fall;
        InitFall();
        StartRestoreCamera();
    }

    /// <summary>
    /// Poses the character on a mid-air frame, sampled and stopped so it holds still. The player
    /// and camera then rise by yOffsetResurrect over the following frames.
    /// </summary>
    public void OnResurrection()
    {
        Master.gameState = GameState.Attenuate1;
        PlayerControl.self.modeCtrl.ani["JumpInSky"].normalizedTime = 0.5f;
        PlayerControl.self.modeCtrl.ani.Play("JumpInSky");
        PlayerControl.self.modeCtrl.ani.Sample();
        PlayerControl.self.modeCtrl.ani.Stop();

        startPlayerPosResurrect = PlayerControl.self.tr.position;
        startCameraPosResurrect = CameraFollow.self.transform.position;
        yOffsetResurrect = startPoint.y + jumpHeight - startPlayerPosResurrect.y;
        if (PriviVelManager.getInstance().mInf != null)
        {
            PriviVelManager.getInstance().mInf.GuideUIShow(Gesture.Hold);
        }
        curState = State_Resurrect;
        playSoundIndex = 0;
        isResurrect = true;
        curOffsetY = 0;
    }

    /// <summary>
    /// Called every frame. Exactly one state branch runs, then the shared camera-restore timer.
    /// </summary>
    public void OnUpdate()
    {
        if (curState == State_Jump)
        {
            // The last step is cut so the hop ends exactly at jumpTime. Example: jumpTime 2,
            // curTime 1.99 and a 0.02 frame give a 0.01 step.
            float deltaTime = curTime + Time.deltaTime <= jumpTime ? Time.deltaTime : jumpTime - curTime;
            curTime += Time.deltaTime;
            float deltaHeight = jumpStartSpeed * deltaTime - 0.5f * gravity * deltaTime * deltaTime;
            jumpStartSpeed -= gravity * deltaTime;
            // The first frame with no upward gain is the peak; in a tutorial run the hold prompt
            // appears here and presses start to count.
            if (deltaHeight <= 0 && isBeforeTutorial)
            {
                // 显示单摆教学
                isBeforeTutorial = false;
                ShowTutorialPanel();

                playSoundIndex = 1;
                playSoundTime = 0;
                MusicManager.PlayOneShotUI("ropeTouchHold");
            }
            m_playerControl.controller.Move(m_playerControl.tr.forward * m_playerControl.curSpeed * deltaTime + m_playerControl.tr.up * deltaHeight);
            // When the hop ends without a press, the player falls, keeping the remaining downward
            // speed and the current forward speed.
            if (curTime >= jumpTime)
            {
                curState = State_Fall;
                curFallStartSpeed = jumpStartSpeed;
                curFallVelocity = m_playerControl.curSpeed;
                
                showFallEffect = false;
            }
        }
        else if (curState == State_Pendulum)
        {
            if (!isPendulumPause)
            {
                // The swing loop takes over once the throw clip has finished.
                if (!modelControl.ani.isPlaying)
                {
                    curRoleAnim = animId == 0 ? playerSwing1Name : playerSwing2Name;
                    modelControl.ani.Play(curRoleAnim);

                    curRopeAnim = ropeSwingName;
                    ropeAni.Play(ropeSwingName);
                }
                curTime += Time.deltaTime;
                PendulumMotion(curTime);
                if (curCameraSphereAngle != maxCameraSphereAngle)
                {
                    // During the swing, the camera's sphere angle eases toward
                    // maxCameraSphereAngle; outside the swing it eases back to 0.
                    curCameraSphereAngle = Mathf.MoveTowards(curCameraSphereAngle, maxCameraSphereAngle, cameraSphereAngleSpeed * Time.deltaTime);
                }
            }
        }
        else if (curState == State_Resurrect)
        {
            curOffsetY = Mathf.Lerp(curOffsetY, yOffsetResurrect, resurrectDamping * Time.deltaTime);
            // The Lerp approaches the target only asymptotically, so it snaps within 0.1. After
            // that the state becomes None and a new press throws the rope.
            if (Mathf.Abs(curOffsetY - yOffsetResurrect) < 0.1f)
            {
                curOffsetY = yOffsetResurrect;
                curState = State_None;

                playSoundIndex = 1;
                playSoundTime = 0;
                MusicManager.PlayOneShotUI("ropeTouchHold");
            }
            PlayerControl.self.tr.position = startPlayerPosResurrect + Vector3.up * curOffsetY;
            CameraFollow.self.transform.position = startCameraPosResurrect + Vector3.up * curOffsetY;
        }
        else
        {
            if (curState == State_Fall)
            {
                UpdateFall();
            }
            if (curCameraSphereAngle != 0)
            {
                curCameraSphereAngle = Mathf.MoveTowards(curCameraSphereAngle, 0, cameraSphereAngleSpeed * Time.deltaTime);
            }
        }
        // Ends the restore once the offset grows to the distance recorded in StartRestoreCamera,
        // or at once when that distance is zero.
        if (isRestoreCamera)
        {
            if (curCameraDistanceOffset == 0)
            {
                isRestoreCamera = false;
            }
            else
            {
                restoreCameraTime += Time.deltaTime;
                float offset = 0.5f * restoreCameraAccelerate * restoreCameraTime * restoreCameraTime;
                if (offset >= curCameraDistanceOffset)
                {
                    offset = curCameraDistanceOffset;
                    isRestoreCamera = false;
                }
            }
        }
    }
    /// <summary>
    /// Repeats the active cue every 7 seconds: index 1 is the hold prompt and index 2 is the
    /// timeout cue. Index 0 stays silent.
    /// </summary>
    public void UpdateSound()
    {
        // 播放摆缝音效
        if (playSoundIndex == 1)
        {
            playSoundTime += Time.deltaTime;
            if (playSoundTime >= 7f)
            {
                playSoundTime = 0;
                MusicManager.PlayOneShotUI("ropeTouchHold");
            }
        }
        else if (playSoundIndex == 2)
        {
            playSoundTime += Time.deltaTime;
            if (playSoundTime >= 7f)
            {
                playSoundTime = 0;
                MusicManager.PlayOneShotUI("ropeLackTime");
            }
        }
    }
    /// <summary>
    /// Freezes every playing character clip by setting its speed to 0 and remembers the last one
    /// found. Nothing happens when the guide UI object is absent.
    /// </summary>
    private void ShowTutorialPanel()
    {
        if (PriviVelManager.getInstance().mInf != null)
        {
            isTutorialPause = true;
            playerAnimName = null;
            foreach (AnimationState anim in PlayerControl.self.modeCtrl.ani)
            {
                if (PlayerControl.self.modeCtrl.ani.IsPlaying(anim.name))
                {
                    anim.speed = 0;
                    playerAnimName = anim.name;
                }
            }
            PriviVelManager.getInstance().mInf.GuideUIShow(Gesture.Hold);
        }
    }
    /// <summary>
    /// Both pause queries report a pause only in Story mode.
    /// </summary>
    public bool IsTutorialPause()
    {
        return Master.gameMode == GameMode.Story && isTutorialPause;
    }
    public bool IsGamePause()
    {
        return Master.gameMode == GameMode.Story && (isTutorialPause || isResurrect || isPendulumPause);
    }
    /// <summary>
    /// Sets the remembered clip back to normal speed and hides the guide.
    /// </summary>
    public void HideTutorialPanel()
    {
        if (PriviVelManager.getInstance().mInf != null)
        {
            isTutorialPause = false;
            if (!string.IsNullOrEmpty(playerAnimName))
            {
                PlayerControl.self.modeCtrl.ani[playerAnimName].speed = 1;
            }
            PriviVelManager.getInstance().mInf.GuideUIHide();
        }
    }
    /// <summary>
    /// Converts elapsed time into distance along the arc: constant acceleration up to accTime, then
    /// a mirror-image deceleration from maxSpeed.
    /// </summary>
    private void PendulumMotion(float time)
    {
        float t1 = time < accTime ? time : accTime;
        float t2 = time > accTime ? time - accTime : 0;
        float s1 = m_startSpeed * t1 + 0.5f * accelerate * t1 * t1;
        float s2 = maxSpeed * t2 - 0.5f * accelerate * t2 * t2;
        float s = s1 + s2;
        // If the speed would hit zero before the angle limit is reached, the swing ends early and
        // the angle from the previous frame is kept.
        if (t2 > 0 && maxSpeed - accelerate * t2 < 0)
        {
            OnPendulumEnd(false);
            Debug.LogError("不能到达最大角度" + maxAngle);
        }
        else
        {
            // The distance is turned into degrees (s·180/(π·R)). Clamping before OnPendulumEnd
            // matters, because InitFall reads curAngle to work out the release speed.
            curAngle = s * 180f / (Mathf.PI * length);
            if (curAngle >= accAngle + maxAngle)
            {
                curAngle = accAngle + maxAngle;
                OnPendulumEnd(false);
            }
            else if (!CheckPlayerHeight())
            {
                OnPendulumEnd(false);
            }
            // Rotates the pivot-to-player direction about the player's right axis and moves the
            // controller to pivot plus radius. The rope and model are aligned so their up vector
            // points at the pivot and their forward vector is the arc tangent.
            Quaternion dir = Quaternion.AngleAxis(-curAngle, m_playerControl.tr.right);
            Vector3 dir1 = dir * -startDir;
            Vector3 pos = ropeTopPoint + dir1 * length;
            m_playerControl.controller.Move(pos - m_playerControl.tr.position);
            rope.transform.rotation = Quaternion.LookRotation(Vector3.Cross(m_playerControl.tr.right, -dir1), -dir1);

            // The camera starts moving back once the player passes the lowest point.
            if (t2 > 0)
            {
                if (!isPendulumDec)
                {
                    isPendulumDec = true;
                    StartRestoreCamera();
                }
            }
            // Net effect: the target becomes the rope end's local position plus ropeEndOffset, so
            // the camera follows the rope end.
            CameraFollow.self.target.localPosition += ropeEndOffset - (CameraFollow.self.target.localPosition - PlayerControl.self.tr.InverseTransformPoint(ropeEnd.position));
            m_playerControl.modeCtrl.transform.rotation = Quaternion.LookRotation(Vector3.Cross(m_playerControl.tr.right, -dir1), -dir1);
        }
    }

    /// <summary>
    /// Inclusive on both ends.
    /// </summary>
    private bool CheckPlayerHeight()
    {
        return m_playerControl.tr.position.y >= minHeight && m_playerControl.tr.position.y <= maxHeight;
    }

    /// <summary>
    /// Records the start and the distance to the rest position only once per restore; calls made
    /// while a restore is running have no effect.
    /// </summary>
    private void StartRestoreCamera()
    {
        if (!isRestoreCamera)
        {
            isRestoreCamera = true;
            startRestoreCameraPos = CameraFollow.self.target.localPosition;
            curCameraDistanceOffset = (startRestoreCameraPos - startCameraTargetPos).magnitude;
        }
    }

    /// <summary>
    /// Recovers the release speed from v² = v0² + 2as before the lowest point, or v² = vmax² − 2a(s
    /// − arcLength) after it. The speed is split along the rope's forward tangent into an upward
    /// part and a part along the player's facing.
    /// </summary>
    private void InitFall()
    {
        float s = curAngle * Mathf.PI * length / 180f;
        if (s <= arcLength)
        {
            lastSpeed = Mathf.Sqrt(m_startSpeed * m_startSpeed + 2 * accelerate * s);
        }
        else
        {
            lastSpeed = Mathf.Sqrt(maxSpeed * maxSpeed - 2 * accelerate * (s - arcLength));
        }
        curFallStartSpeed = Vector3.Dot(Vector3.up, rope.transform.forward * lastSpeed);

        float curSpeed = Vector3.Dot(m_playerControl.tr.forward, rope.transform.forward * lastSpeed);
        // The branches in order use: the player's current run speed; the tangent part only; run
        // speed plus the tangent part; the custom velocity; the custom velocity plus the tangent
        // part.
        if (fallForwardSpeedStyle == FallForwrdSpeedStyle.默认主角速度)
        {
            curFallVelocity = m_playerControl.curSpeed;
        }
        else if (fallForwardSpeedStyle == FallForwrdSpeedStyle.分速度)
        {
            curFallVelocity = curSpeed;
        }
        else if (fallForwardSpeedStyle == FallForwrdSpeedStyle.默认主角速度加分速度)
        {
            curFallVelocity = m_playerControl.curSpeed + curSpeed;
        }
        else if (fallForwardSpeedStyle == FallForwrdSpeedStyle.自定义主角速度)
        {
            curFallVelocity = velocity;
        }
        else if (fallForwardSpeedStyle == FallForwrdSpeedStyle.自定义主角速度加分速度)
        {
            curFallVelocity = velocity + curSpeed;
        }

        modelControl.ani.Play(animId == 0 ? playerLoosen1Name : playerLoosen2Name);
        ropeAni.Play(ropeLoosenName);
        showFallEffect = false;
    }

    /// <summary>
    /// After landing, the player keeps running forward at normal speed until the landing clip ends
    /// and OnFinished runs. The rope hides once its clip ends.
    /// </summary>
    private void UpdateFall()
    {
        if (isGrounded)
        {
            if (!modelControl.ani.isPlaying)
            {
                OnFinished();
            }
            if (!ropeAni.isPlaying)
            {
                rope.SetActive(false);
            }
            m_playerControl.controller.Move(m_playerControl.tr.forward * m_playerControl.speed * m_playerControl.speedMulti() * Time.deltaTime);
        }
        else
        {
            // Once the release clip ends, the fall loop starts and the spark effect is spawned on
            // every frame that follows.
            if (!modelControl.ani.isPlaying)
            {
                showFallEffect = true;
                modelControl.ani.Play(animId == 0 ? playerFall1Name : playerFall2Name);
            }
            if (showFallEffect)
            {
                // 火花
                PlayerControl.self.CreateAccSpark();
            }

            // Same step rule as the hop: displacement v·dt − ½g·dt², then v reduced by g·dt.
            float deltaHeight = curFallStartSpeed * Time.deltaTime - 0.5f * gravity * Time.deltaTime * Time.deltaTime;
            curFallStartSpeed -= gravity * Time.deltaTime;
            float length = curFallVelocity * Time.deltaTime;
            m_playerControl.controller.Move(Vector3.up * deltaHeight + m_playerControl.tr.forward * length);

            if (m_playerControl.controller.isGrounded)
            {
                isGrounded = true;
                OnGrounded();
            }

            // The model's tilt and the camera target ease back to upright and rest at a rate set
            // by playerDirDamping.
            Vector3 axis = Vector3.Lerp(m_playerControl.modeCtrl.transform.up, Vector3.up, playerDirDamping * Time.deltaTime);
            m_playerControl.modeCtrl.transform.rotation = Quaternion.LookRotation(Vector3.Cross(m_playerControl.tr.right, axis), axis);
            CameraFollow.self.target.localPosition = Vector3.Lerp(CameraFollow.self.target.localPosition, startCameraTargetPos, playerDirDamping * Time.deltaTime);
        }
    }

    /// <summary>
    /// Resets the tilt and camera target at once. While invincible or swimming it finishes straight
    /// away; swimming also starts a slide from slideAnimKeyframe. Otherwise the landing clip plays.
    /// </summary>
    private void OnGrounded()
    {
        rope.SetActive(false);
        m_playerControl.modeCtrl.transform.rotation = Quaternion.identity;
        CameraFollow.self.target.localPosition = startCameraTargetPos;
        StartRestoreCamera();

        if (!PlayerControl.self.IsSwimming)
        {
            if (Master.gameState == GameState.Invincibility)
            {
                OnFinished();
            }
            else
            {
                modelControl.ani.Play(playerGroundName);
            }
        }
        else
        {
            OnFinished();
            PlayerControl.self.isSlide = true;
            PlayerControl.self.modeCtrl.playSlide(slideAnimKeyframe);
        }
    }
    /// <summary>
    /// Guarded so game mode is set back to Normal only once per sequence.
    /// </summary>
    public void OnFinished()
    {
        if (curState != State_None)
        {
            curState = State_None;
            Master.gameMode = GameMode.Normal;
        }
    }
    /// <summary>
    /// Entries are tested by InitFall in declaration order; see the comment there for each one's
    /// rule.
    /// </summary>
    public enum FallForwrdSpeedStyle
    {
        默认主角速度,
        分速度,
        默认主角速度加分速度,
        自定义主角速度,
        自定义主角速度加分速度,
    }
}
