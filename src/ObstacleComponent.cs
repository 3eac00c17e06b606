/*
 * Holds the serializable settings an obstacle carries and the MonoBehaviour that runs one
 * obstacle. Deserialize copies saved info into fields, helper transforms and the collider. Init
 * then clears the per-pass flags and arms the mover that matches type. Each Update either flies a
 * knocked-away obstacle under gravity or, while the game is running, waits for activation and then
 * steps that mover. The movers call back through MoveToEndEvent and onGetTargetPos, and
 * GetObstacle picks the outcome of a hit from triggerResult.
 */
using UnityEngine;

/// <summary>
/// Copied onto the generated Trigger_Box transform and its BoxCollider when a trigger-activated
/// obstacle is deserialized.
/// </summary>
[System.Serializable]
public class TriggerTargetInfo
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    /// <summary>
    /// center and size are in the collider's local space and are scaled by localScale.
    /// </summary>
    public Vector3 center;
    public Vector3 size;
}

[System.Serializable]
public class TriggerResultData
{
    public ObstacleAnimClip triggerAnimClip = new ObstacleAnimClip();
    public GameObject newPrefab;
    /// <summary>
    /// upSpeed and flySpeed set the starting velocity of a knocked-away obstacle, and gravity pulls
    /// it down each frame. flySpeed and gravity are also handed to the runner's high jump on a
    /// bounce.
    /// </summary>
    public float upSpeed = 15;
    public float flySpeed = 15;
    public float gravity = 15f;
    public Transform bounceTarget;
    public Transform bounceStart;
    public float shiftAngle = 0;
    public Transform openMechanism1;
    public Transform openMechanism2;
    public Transform openMechanism3;
    public Transform openMechanism4;
    /// <summary>
    /// Passed unchanged to the runner's StartAcc when the trigger result is acceleration.
    /// </summary>
    public float accSpeed = 3;
    public float accTime = 0.7f;
    public int mechanismCount;
    public bool isCanShift;
    /// <summary>
    /// Each entry's PickupSpawnGroup is shown once at most, because GetObstacle marks it isSpawned
    /// and skips it after that.
    /// </summary>
    public GameObject[] pickupTrigger;
}

[System.Serializable]
public class ObstacleAnimClip
{
	public string name;
	public float startTime;
    /// <summary>
    /// PlayClip applies speed and wrapMode only when the Animation has a state of this name.
    /// </summary>
    public float speed = 1f;
	public WrapMode wrapMode = WrapMode.Default;
}

[System.Serializable]
public class BrokenLineAnimEvent
{
    public BrokenLineType type;
    public string animName;
    public float animSpeed;
	public bool loop;
	public float moveSpeed;
	public bool isExpend;
}

[System.Serializable]
public class CatchObstacleInfo
{
	public Vector3 localPosition;
	public Vector3 localRotation;
	public Vector3 localScale; 
}

/// <summary>
/// A pooled road obstacle. ObstacleGroup spawns it from SpawnManager, Deserialize lays it out from
/// its ObstacleComponentFieldInfo (place, collider, movement), Init arms it, and the runner meeting
/// its collider asks GetObstacle for the result of the hit.
/// </summary>
public class ObstacleComponent : MonoBehaviour
{
    public int obstacleID;
    public ObstacleType type;
    public TriggerType triggerType;
    public TriggerResult triggerResult;
    public TriggerResultData triggerData;
    public TriggerEffectType triggerEffectType;
    public TriggerEffectRangeType triggerEffectRangeType;
    public float triggerEffectRange;
    public bool random;
    public float randomRate;
    public int cameraShakeID;
    public bool isRender = true;
    public float activeAnimDis = 1f;
    public float standDelay;
    public ObstacleAnimType animType;
    public ObstacleAnimClip animClip;
    public ObstacleAnimClip activeAnimClip;
    public string[] idleAnimNames;
    public ResurrectionType resurrentType;
    /// <summary>
    /// Deserialize creates it as a child named ResurrectionPoint for any resurrentType other than
    /// the default.
    /// </summary>
    [System.NonSerialized] public Transform resurrectionPoint;
    public bool isActiveTargetEffect = true;
    public float minRandomTime;
    public float maxRandomTime;
    public ParticleType particleType;
    public float activeParticleDis;
    public CameraParamType cameraParamType;
    public bool skillProtected;
    public bool useOwnShowDistance;
    public float showDistance;
    public MoveObstacleAttribute moveObstacleAttribute;
    public SplineObstacleAttribute splineObstacleAttribute;
    public BrokenLineAttribute brokenLineAttribute;

    [System.NonSerialized] public Animation anim;
    [System.NonSerialized] public ObstacleRecycle obstacleRecycle;
    [System.NonSerialized] public Transform obstacleTrans;
    /// <summary>
    /// Set to true two seconds into a hit-fly and cleared again by Init.
    /// </summary>
    [System.NonSerialized] public bool isRecycle;
    /// <summary>
    /// Stops mover stepping in Update, but a hit-fly in progress keeps moving.
    /// </summary>
    [System.NonSerialized] public bool isPause;

    public Transform ObstacleTrans { get { return obstacleTrans; } }

    /// <summary>
    /// Null until Deserialize runs, and distance activation is skipped while it is null.
    /// </summary>
    private ObstacleComponentFieldInfo info;
    /// <summary>
    /// Gates mover stepping in Update. Init clears it and Activate sets it.
    /// </summary>
    private bool isActive;
    private bool isHitFly;
    private Vector3 flyVelocity;
    private float flyTime;

    void Awake()
    {
        obstacleTrans = transform;
        anim = GetComponentInChildren<Animation>();
        // Adding an empty Animation when none is found gives PlayClip and the movers a non-null
        // anim to call into.
        if (anim == null) anim = gameObject.AddComponent<Animation>();
        obstacleRecycle = GetComponent<ObstacleRecycle>();
    }

    public ObstacleComponentFieldInfo Serialized()
    {
        return ObstacleComponentFieldInfo.CreateObstacleComponentInfo(this);
    }

    /// <summary>Lays the obstacle out from its saved info: place, collider, camera zone and movement.</summary>
    public void Deserialize(ObstacleComponentFieldInfo info, bool isRunning)
    {
        this.info = info;
        transform.localPosition = info.localPosition;
        transform.localRotation = info.localRotation;
        // A saved zero scale is read as unset and becomes one.
        transform.localScale = info.localScale == Vector3.zero ? Vector3.one : info.localScale;
        obstacleID = info.obstacleID;
        random = info.random;
        randomRate = info.randomRate;
        cameraShakeID = info.cameraShakeID;
        activeAnimDis = info.activeAnimDis;
        standDelay = info.standDelay;
        isActiveTargetEffect = info.isActiveTargetEffect;
        animType = info.animType;
        animClip = info.animClip;
        activeAnimClip = info.activeAnimClip;
        idleAnimNames = info.idleAnimNames;
        minRandomTime = info.minRandomTime;
        maxRandomTime = info.maxRandomTime;
        particleType = info.particleType;
        activeParticleDis = info.activeParticleDis;
        isRender = info.isRender;
        resurrentType = info.resurrentType;
        cameraParamType = info.cameraParamType;
        skillProtected = info.skillProtected;
        useOwnShowDistance = info.useOwnShowDistance;
        showDistance = info.showDistance;
        // Only the numeric trigger settings are copied from info. The bounce transforms, newPrefab
        // and pickupTrigger keep whatever the component already holds.
        if (triggerData == null) triggerData = new TriggerResultData();
        triggerData.upSpeed = info.upSpeed;
        triggerData.flySpeed = info.flySpeed;
        triggerData.gravity = info.gravity;
        triggerData.shiftAngle = info.shiftAngle;
        triggerData.accSpeed = info.accSpeed;
        triggerData.accTime = info.accTime;
        triggerData.isCanShift = info.isCanShift;
        triggerData.mechanismCount = info.mechanismCount;
        // triggerResult is not read from info, so this test uses the component's own serialized
        // value. The same holds for type in the switch below.
        if (triggerResult == TriggerResult.弹跳)
        {
            // Point reuses an existing transform, so deserializing a pooled obstacle again moves
            // these points instead of adding more children.
            triggerData.bounceStart = Point(triggerData.bounceStart, "BounceStart", info.bounceStart);
            triggerData.bounceTarget = Point(triggerData.bounceTarget, "BounceTarget", info.bounceTarget);
        }
        if (resurrentType != ResurrectionType.默认) resurrectionPoint = Point(resurrectionPoint, "ResurrectionPoint", info.resurrectPos);

        BoxCollider box = GetComponent<BoxCollider>();
        // A BoxCollider is added only when the object has no collider at all. An existing collider
        // of another shape is left unconfigured.
        if (box == null && GetComponent<Collider>() == null) box = gameObject.AddComponent<BoxCollider>();
        if (box != null)
        {
            box.center = info.colliderCenter;
            box.size = info.colliderSize;
            box.isTrigger = true;
        }
        // Any tag other than the two obstacle tags is replaced with Obstacle.
        if (gameObject.tag != "Obstacle" && gameObject.tag != "Obstacle_Interective") gameObject.tag = "Obstacle";

        if (info.cameraParameterRecorderData != null)
        {
            CameraParameterRecorder recorder = GetComponent<CameraParameterRecorder>();
            if (recorder == null) recorder = gameObject.AddComponent<CameraParameterRecorder>();
            recorder.Deserialize(info.cameraParameterRecorderData);
            // The saved pose is applied again after the recorder is deserialized, so it is what
            // remains whatever that call did to the transform.
            transform.localPosition = info.localPosition;
            transform.localRotation = info.localRotation;
        }

        switch (type)
        {
            case ObstacleType.两点移动:
                moveObstacleAttribute.Deserialize(info, transform);
                break;
            case ObstacleType.曲线移动:
                splineObstacleAttribute.Deserialize(info, transform);
                break;
            case ObstacleType.折线移动:
                brokenLineAttribute.Deserialize(info, transform, isRunning);
                break;
        }
    }

    /// <summary>
    /// Creates a child with the given name when t is missing. The position is local, so it follows
    /// this obstacle's pose.
    /// </summary>
    Transform Point(Transform t, string pointName, Vector3 localPosition)
    {
        if (t == null)
        {
            t = new GameObject(pointName).transform;
            t.parent = transform;
        }
        t.localPosition = localPosition;
        return t;
    }

    /// <summary>Arms the obstacle for a new pass: idle animation, movement reset, not yet active.</summary>
    public void Init()
    {
        // Every per-pass flag is cleared here, because a recycled obstacle arrives with the values
        // from its last use.
        isRecycle = false;
        isPause = false;
        isHitFly = false;
        isActive = false;
        Collider col = GetComponent<Collider>();
        if (col != null) col.enabled = true;
        switch (type)
        {
            case ObstacleType.两点移动:
                moveObstacleAttribute.Init(this, transform);
                // Reset comes after Init so the mover's first Update captures its endpoints from
                // the current pose.
                moveObstacleAttribute.Reset();
                break;
            case ObstacleType.曲线移动:
                splineObstacleAttribute.Init(transform.parent, transform);
                splineObstacleAttribute.Reset();
                break;
            case ObstacleType.折线移动:
                brokenLineAttribute.Init(this);
                brokenLineAttribute.Reset();
                break;
        }
        if (animClip != null && !string.IsNullOrEmpty(animClip.name)) PlayClip(animClip);
    }

    void PlayClip(ObstacleAnimClip clip)
    {
        // The indexer gives null when no such state exists. Speed and wrap mode are then left
        // alone, but Play is still called.
        if (anim[clip.name] != null)
        {
            anim[clip.name].speed = clip.speed;
            anim[clip.name].wrapMode = clip.wrapMode;
        }
        anim.Play(clip.name);
    }

    void Update()
    {
        // A hit-fly ignores game state and pause. Example: upSpeed 15 and gravity 15 make the rise
        // stop after 1 s, and the obstacle is flagged for recycling once flyTime passes 2 s.
        if (isHitFly)
        {
            flyVelocity += Vector3.down * triggerData.gravity * Time.deltaTime;
            transform.position += flyVelocity * Time.deltaTime;
            flyTime += Time.deltaTime;
            if (flyTime > 2f) isRecycle = true;
            return;
        }
        if (Master.gameState != GameState.Running || PlayerControl.self == null || isPause) return;
        ActiveType active = ActiveTypeOfMove();
        // Only distance activation is handled here. Other activation types stay inactive until
        // ActiveTriggerResult is called.
        if (!isActive && active == ActiveType.距离激活 && info != null)
        {
            // ahead is the signed distance along the runner's forward. With activeDistance 50, an
            // obstacle 60 units ahead waits and one 49 ahead activates. An obstacle behind the
            // runner gives a negative value and activates as well.
            float ahead = Vector3.Dot(PlayerControl.self.tr.forward, transform.position - PlayerControl.self.tr.position);
            if (ahead < info.activeDistance) Activate();
        }
        if (!isActive) return;
        switch (type)
        {
            case ObstacleType.两点移动: moveObstacleAttribute.Update(); break;
            case ObstacleType.曲线移动: splineObstacleAttribute.Update(); break;
            case ObstacleType.折线移动: brokenLineAttribute.Logic(); break;
        }
    }

    ActiveType ActiveTypeOfMove()
    {
        switch (type)
        {
            case ObstacleType.两点移动: return moveObstacleAttribute.activeType;
            case ObstacleType.曲线移动: return splineObstacleAttribute.activeType;
            case ObstacleType.折线移动: return brokenLineAttribute.activeType;
        }
        // Types without a mover report trigger activation, so they are never distance-activated,
        // and the switch in Update steps nothing for them.
        return ActiveType.触发器激活;
    }

    void Activate()
    {
        isActive = true;
        if (activeAnimClip != null && !string.IsNullOrEmpty(activeAnimClip.name)) PlayClip(activeAnimClip);
    }

    /// <summary>Its trigger box met the runner.</summary>
    public void ActiveTriggerResult()
    {
        Activate();
    }

    /// <summary>A move reached one of its ends: back to the idle clip.</summary>
    public void MoveToEndEvent()
    {
        if (animClip != null && !string.IsNullOrEmpty(animClip.name)) PlayClip(animClip);
    }

    /// <summary>A keyframe move reached the place where the runner meets it.</summary>
    public void onGetTargetPos()
    {
        if (isActiveTargetEffect && activeAnimClip != null && !string.IsNullOrEmpty(activeAnimClip.name)) PlayClip(activeAnimClip);
    }

    public bool CheckHitFly()
    {
        return isHitFly;
    }

    /// <summary>The obstacle is knocked away along forward and up; it is recycled once it has flown off.</summary>
    public void OnHitFly(Vector3 forward, Vector3 up)
    {
        isHitFly = true;
        flyTime = 0;
        // Example: flySpeed 15 and upSpeed 15 with perpendicular unit vectors give a launch speed
        // of about 21.2 at 45 degrees.
        flyVelocity = forward.normalized * triggerData.flySpeed + up.normalized * triggerData.upSpeed;
        Collider col = GetComponent<Collider>();
        // The collider is disabled so a flying obstacle cannot be hit again. Init enables it
        // again.
        if (col != null) col.enabled = false;
    }

    public void ShowTriggerEffect()
    {
        if (activeAnimClip != null && !string.IsNullOrEmpty(activeAnimClip.name)) PlayClip(activeAnimClip);
    }

    /// <summary>What meeting the runner does, by the obstacle's trigger result.</summary>
    public void GetObstacle(PlayerControl player)
    {
        // The shake plays before the outcome, for every trigger result.
        if (cameraShakeID > 0 && CameraFollow.self != null) CameraFollow.self.ShowSmoothCameraShake(cameraShakeID);
        switch (triggerResult)
        {
            case TriggerResult.碰撞击飞:
                // An invincible runner knocks the obstacle away instead of taking the hit.
                if (player.invincible) OnHitFly(player.tr.forward, player.tr.up);
                else player.OnGetObstacle(this, 1);
                break;
            case TriggerResult.上跳击飞加不上跳角色受伤:
                // A runner who is jumping knocks the obstacle away, and one on the ground takes
                // the hit.
                if (player.isJump) OnHitFly(player.tr.forward, player.tr.up);
                else player.OnGetObstacle(this, 1);
                break;
            case TriggerResult.弹跳:
                // Uses the points Deserialize creates only when triggerResult was a bounce at that
                // time.
                player.StartHighJump(triggerData.bounceStart.position, triggerData.bounceTarget.position, triggerData.flySpeed, triggerData.gravity, GetComponent<CameraParameterRecorder>());
                break;
            case TriggerResult.加速:
                player.StartAcc(triggerData.accSpeed, triggerData.accTime);
                break;
            case TriggerResult.生成收集物组:
                // The null check sits in the loop condition, so a missing array skips the loop.
                for (int i = 0; triggerData.pickupTrigger != null && i < triggerData.pickupTrigger.Length; i++)
                {
                    PickupSpawnGroup group = triggerData.pickupTrigger[i] != null ? triggerData.pickupTrigger[i].GetComponent<PickupSpawnGroup>() : null;
                    if (group != null && !group.isSpawned)
                    {
                        group.ShowPickup();
                        group.isSpawned = true;
                    }
                }
                break;
            case TriggerResult.生成物体:
                if (triggerData.newPrefab != null)
                {
                    // The new object takes this obstacle's pose with no parent and is activated
                    // even if the prefab was saved inactive.
                    GameObject obj = (GameObject)Instantiate(triggerData.newPrefab, transform.position, transform.rotation);
                    obj.SetActive(true);
                }
                break;
            default:
                // Any other trigger result counts as a hit on the runner.
                player.OnGetObstacle(this, 1);
                break;
        }
    }
}
