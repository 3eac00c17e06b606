/*
 * Captures the editable settings of one obstacle from its scene component into a flat,
 * serializable record, and converts that record to and from an ObstacleComponentFieldInfoData
 * object. CreateObstacleComponentInfo fills a new record in a fixed order. First come the shared
 * transform, animation and display settings. Next come the motion settings chosen by the
 * obstacle's type, and last the settings chosen by its trigger result. Serialize copies each field
 * into the data object, turning enums into ints and rebuilding nested objects as their data types,
 * and Deserialize reverses this. A field that no setter on the path writes keeps its initializer
 * value, so those defaults end up in the saved result.
 */
using UnityEngine;
using System;

[Serializable]
public class ObstacleComponentFieldInfo {

    #region 共有变量
    /// <summary>
    /// Neither Serialize nor Deserialize reads or writes isSpawned and isHide, and no setter in
    /// this class assigns them.
    /// </summary>
    public bool isSpawned;
    public bool isHide;
    //带容器的障碍物属性
     public int containerId;
    //障碍物属性
    public int obstacleID;
    /// <summary>
    /// Only the two-point and spline setters write moveSpeed; other obstacle types keep 0 unless
    /// Deserialize sets it.
    /// </summary>
    public float moveSpeed;
    public float activeDistance;
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    /// <summary>
    /// No setter copies the collider radius, center or size from the component, so these
    /// initializer values are what Serialize writes unless Deserialize has replaced them.
    /// </summary>
    public float colliderRadius = 1f;
    public Vector3 colliderCenter = Vector3.zero;
    public Vector3 colliderSize = new Vector3(3f, 3f, 1f);
    public ActiveType activeType;
    /// <summary>
    /// Among the setters, only the trigger-activation branches create this object, so it stays null
    /// for distance- and keyframe-activated obstacles; Serialize checks for null before copying it.
    /// </summary>
    public TriggerTargetInfo triggerTargetInfo;
    //移动轨迹
    public MoveSpaceType spaceType;
    /// <summary>
    /// For two-point movement moveStart and moveEnd come from the attribute's pointA and pointB,
    /// while PointB is copied from the attribute's separate PointB member.
    /// </summary>
    public Vector3 moveStart;
    public Vector3 moveEnd;
    public Vector3 PointB;
    public float rotationSmooth = 0f;
    public bool isLoop = false;
    public bool AutoClose = true;
    /// <summary>
    /// resurrectPos is written only when the component has a resurrection point, so otherwise it
    /// keeps its previous value, which is Vector3.zero on a fresh record.
    /// </summary>
    public ResurrectionType resurrentType;
    public Vector3 resurrectPos;
    //曲线点列表(相对容器)
    public Vector3[] splineNodePos;
    public Quaternion[] splineNodeRot;
    /// <summary>
    /// openType and spawnType hold the attribute enums cast to int, so the numeric enum values are
    /// what gets stored.
    /// </summary>
    public int openType;
    public Vector3[] brokenLinePos;
    public BrokenLineAnimEvent[] brokenLineAnimEvent;
    /// <summary>
    /// catchObsInfo stores the catch transform's rotation as Euler angles in a Vector3, unlike the
    /// quaternions used elsewhere in this record.
    /// </summary>
    public CatchObstacleInfo catchObsInfo;
    public int spawnType;
    public int spawnID;
    public int catchAnimID;
    public float startSpeed;
    public Vector3 bounceTarget;
    public Vector3 bounceStart;
    public Vector3 openMechanism1;
    public Vector3 openMechanism2;
    public Vector3 openMechanism3;
    public Vector3 openMechanism4;
    /// <summary>
    /// mechanismCount is a bit mask rather than a count: bit 0 to bit 3 are set when openMechanism1
    /// to openMechanism4 exist and their GameObjects are active. For example, with only mechanisms
    /// 1 and 3 active it is 1 + 4 = 5.
    /// </summary>
    public int mechanismCount;
    public bool isCanShift;
    /// <summary>
    /// These speeds, gravity and acceleration defaults stay in the record when the trigger result
    /// is not one that overwrites them.
    /// </summary>
    public float upSpeed = 15f;
    public float flySpeed = 15f;
    public float gravity = 15f;
    public float accSpeed = 3f;
    public float accTime = 0.7f;
    public float shiftAngle = 0f;
    public float triggerAnimClipSpeed = 1f;
    //障碍物特效属性
    public bool random;
    public float randomRate;
    public int cameraShakeID;
    public float activeAnimDis = 1f;
    public float standDelay;
    public bool isActiveTargetEffect = true;
    public ObstacleAnimType animType;
    public ObstacleAnimClip animClip;
    public ObstacleAnimClip activeAnimClip;
    /// <summary>
    /// Assigned by reference from the component, so this record, the component and any serialized
    /// data share one string array.
    /// </summary>
    public string[] idleAnimNames;
    public float minRandomTime;
    public float maxRandomTime;
    public ParticleType particleType;
    public float activeParticleDis;
    public bool isRender = true;
    public bool openDistanceMode;

    //触发收集物属性
    public GameObject[] pickupTrigger;
    //关键帧属性
    public KeyframeAnimAttribute keyframeAttribute;
    //轨道配置类型
    public CameraParamType cameraParamType;
    //摄像机参数
    public CameraParameterRecorderData cameraParameterRecorderData;

    //免疫技能
    public bool skillProtected;

    //障碍物单独设置显示距离
    public bool useOwnShowDistance;
    public float showDistance;
    #endregion

    /// <summary>
    /// Builds a complete record from a scene component. The call order matters because later
    /// setters overwrite fields written by earlier ones, gravity included.
    /// </summary>
    public static ObstacleComponentFieldInfo CreateObstacleComponentInfo(ObstacleComponent obstacleComponent)
    {
        ObstacleComponentFieldInfo obsInfo = new ObstacleComponentFieldInfo();

        obsInfo.SetStaticObstacleInfo(obstacleComponent);
        obsInfo.SetObstacleAttribute(obstacleComponent);
        // Broken-line obstacles skip the trigger-result step, so the gravity set by
        // SetBrokenLineObstacleInfo is kept instead of being replaced by trigger-result data.
        if (obstacleComponent.type != ObstacleType.折线移动)
        {
            obsInfo.SetTriggerResultData(obstacleComponent.triggerResult, obstacleComponent.triggerData);
        }

        return obsInfo;
    }

    /// <summary>
    /// Copies the settings common to every obstacle type. The component's transform must have a
    /// parent, because that parent is dereferenced to look for a container.
    /// </summary>
    public void SetStaticObstacleInfo(ObstacleComponent obstacleComp)
    {
        Transform tempTrans = obstacleComp.transform;

        ObstacleContainer container = tempTrans.parent.GetComponent<ObstacleContainer>();
        // containerId is 0 when the parent has no ObstacleContainer, which marks an obstacle with
        // no container.
        this.containerId = container == null ? 0 : container.containerId;
        this.obstacleID = obstacleComp.obstacleID;

        this.localPosition = tempTrans.localPosition;
        this.localRotation = tempTrans.localRotation;
        this.localScale = tempTrans.localScale;

        this.random = obstacleComp.random;
        this.randomRate = obstacleComp.randomRate;
        this.cameraShakeID = obstacleComp.cameraShakeID;
        this.isRender = obstacleComp.isRender;
        this.activeAnimDis = obstacleComp.activeAnimDis;
        this.standDelay = obstacleComp.standDelay;
        this.animType = obstacleComp.animType;
        this.animClip = obstacleComp.animClip;
        this.activeAnimClip = obstacleComp.activeAnimClip;
        this.idleAnimNames = obstacleComp.idleAnimNames;
        this.resurrentType = obstacleComp.resurrentType;
        if (obstacleComp.resurrectionPoint != null)
        {
            this.resurrectPos = obstacleComp.resurrectionPoint.localPosition;
        }
        this.isActiveTargetEffect = obstacleComp.isActiveTargetEffect;
        this.minRandomTime = obstacleComp.minRandomTime;
        this.maxRandomTime = obstacleComp.maxRandomTime;
        this.particleType = obstacleComp.particleType;
        this.activeParticleDis = obstacleComp.activeParticleDis;

        this.cameraParamType = obstacleComp.cameraParamType;
        // Camera parameters are captured only when a CameraParameterRecorder sits on the same
        // GameObject; otherwise cameraParameterRecorderData stays null.
        CameraParameterRecorder recorder = obstacleComp.GetComponent<CameraParameterRecorder>();
        if (recorder != null)
        {
            this.cameraParameterRecorderData = recorder.Serialize();
        }

        this.skillProtected = obstacleComp.skillProtected;

        this.useOwnShowDistance = obstacleComp.useOwnShowDistance;
        this.showDistance = obstacleComp.showDistance;
    }

    /// <summary>
    /// Fills the motion settings for the three moving types. Any other type leaves the motion
    /// fields and activeType at their defaults.
    /// </summary>
    public void SetObstacleAttribute(ObstacleComponent obstacleComponent)
    {
        switch (obstacleComponent.type)
        {
            case ObstacleType.曲线移动:
                this.SetSplineObstacleInfo(obstacleComponent.splineObstacleAttribute);
                break;
            case ObstacleType.两点移动:
                this.SetMoveObstacleInfo(obstacleComponent.moveObstacleAttribute);
                break;
            case ObstacleType.折线移动:
                this.SetBrokenLineObstacleInfo(obstacleComponent.brokenLineAttribute);
                break;
        }
    }
    /// <summary>
    /// Copies two-point motion settings, then fills only the activation-specific group that matches
    /// activeType: distance values, keyframe settings, or the trigger target's transform and box.
    /// </summary>
    public void SetMoveObstacleInfo(MoveObstacleAttribute attribute)
    {
        this.spaceType = attribute.spaceType;
        this.moveStart = attribute.pointA;
        this.moveEnd = attribute.pointB;
        this.PointB = attribute.PointB;
        this.moveSpeed = attribute.Speed;
        this.rotationSmooth = attribute.RoationSmooth;
        this.isLoop = attribute.isLoop;

        this.activeType = attribute.activeType;
        if (activeType == ActiveType.距离激活)
        {
            this.activeDistance = attribute.ActiveDistance;
            this.openDistanceMode = attribute.openDistanceMode;
        }
        else if (activeType == ActiveType.关键帧激活)
        {
            this.keyframeAttribute = attribute.keyframeAttribute;
        }
        else if (activeType == ActiveType.触发器激活)
        {
            // The trigger target must carry a BoxCollider, because its center and size are read
            // straight from GetComponent.
            triggerTargetInfo = new TriggerTargetInfo();
            triggerTargetInfo.localPosition = attribute.triggerTarget.localPosition;
            triggerTargetInfo.localRotation = attribute.triggerTarget.localRotation;
            triggerTargetInfo.localScale = attribute.triggerTarget.localScale;
            triggerTargetInfo.center = attribute.triggerTarget.GetComponent<BoxCollider>().center;
            triggerTargetInfo.size = attribute.triggerTarget.GetComponent<BoxCollider>().size;
        }
    }
    /// <summary>
    /// Copies broken-line motion, the catch transform and spawn settings. brokenLinePoints,
    /// catchTrans and, for non-distance activation, triggerTarget must all be set, because each is
    /// dereferenced.
    /// </summary>
    public void SetBrokenLineObstacleInfo(BrokenLineAttribute attribute)
    {
        // The array has one entry per broken-line point, holding each point's local position in
        // order.
        this.brokenLinePos = new Vector3[attribute.brokenLinePoints.Length];
        for (int i = 0; i < this.brokenLinePos.Length; i++)
        {
            this.brokenLinePos[i] = attribute.brokenLinePoints[i].localPosition;
        }
        this.brokenLineAnimEvent = attribute.brokenLineEvent;
        this.catchObsInfo = new CatchObstacleInfo();
        this.catchObsInfo.localPosition = attribute.catchTrans.localPosition;
        this.catchObsInfo.localRotation = attribute.catchTrans.localRotation.eulerAngles;
        this.catchObsInfo.localScale = attribute.catchTrans.localScale;
        this.openType = (int)attribute.openType;
        this.spawnType = (int)attribute.spawnType;
        this.spawnID = attribute.spawnID;
        this.catchAnimID = attribute.catchAnimID;
        this.startSpeed = attribute.startSpeed;
        this.gravity = attribute.gravity;
        this.activeType = attribute.activeType;
        // Here every activation type other than distance, keyframe included, takes the
        // trigger-target branch.
        if (activeType == ActiveType.距离激活)
        {
            this.activeDistance = attribute.activeDistance;
            this.openDistanceMode = attribute.openDistanceMode;
        }
        else
        {
            triggerTargetInfo = new TriggerTargetInfo();
            triggerTargetInfo.localPosition = attribute.triggerTarget.localPosition;
            triggerTargetInfo.localRotation = attribute.triggerTarget.localRotation;
            triggerTargetInfo.localScale = attribute.triggerTarget.localScale;
            triggerTargetInfo.center = attribute.triggerTarget.GetComponent<BoxCollider>().center;
            triggerTargetInfo.size = attribute.triggerTarget.GetComponent<BoxCollider>().size;
        }
    }
    /// <summary>
    /// Copies spline motion: loop and auto-close flags, speed, the guide nodes and the activation
    /// settings, in the same way as the two-point setter.
    /// </summary>
    public void SetSplineObstacleInfo(SplineObstacleAttribute attribute)
    {
        this.isLoop = attribute.isLoop;
        this.AutoClose = attribute.AutoClose;
        this.moveSpeed = attribute.speed;
        // With no guide transforms it only logs. The node arrays are left as they were (null on a
        // fresh record), while loop, speed and activation are still recorded.
        if (attribute.mTransforms == null || attribute.mTransforms.Length == 0)
        {
            HowinLog.Log("移动障碍没有设置引导点，obstacleID = " + this.obstacleID);
        }
        else
        {
            // Positions and rotations go into two parallel arrays, so index i in both describes
            // the same guide transform.
            this.splineNodePos = new Vector3[attribute.mTransforms.Length];
            for (int i = 0; i < this.splineNodePos.Length; i++)
            {
                this.splineNodePos[i] = attribute.mTransforms[i].localPosition;
            }
            this.splineNodeRot = new Quaternion[attribute.mTransforms.Length];
            for (int i = 0; i < this.splineNodeRot.Length; i++)
            {
                this.splineNodeRot[i] = attribute.mTransforms[i].localRotation;
            }
        }
        this.activeType = attribute.activeType;
        if (activeType == ActiveType.距离激活)
        {
            this.activeDistance = attribute.ActiveDistance;
            this.openDistanceMode = attribute.openDistanceMode;
        }
        else if (activeType == ActiveType.关键帧激活)
        {
            this.keyframeAttribute = attribute.keyframeAttribute;
        }
        else if (activeType == ActiveType.触发器激活)
        {
            triggerTargetInfo = new TriggerTargetInfo();
            triggerTargetInfo.localPosition = attribute.triggerTarget.localPosition;
            triggerTargetInfo.localRotation = attribute.triggerTarget.localRotation;
            triggerTargetInfo.localScale = attribute.triggerTarget.localScale;
            triggerTargetInfo.center = attribute.triggerTarget.GetComponent<BoxCollider>().center;
            triggerTargetInfo.size = attribute.triggerTarget.GetComponent<BoxCollider>().size;
        }
    }

    /// <summary>
    /// Writes only the fields used by the given trigger result. Any other result changes nothing
    /// and leaves the defaults in place.
    /// </summary>
    public void SetTriggerResultData(TriggerResult result, TriggerResultData data)
    {
        switch (result)
        {
            case TriggerResult.弹跳:
                this.bounceTarget = data.bounceTarget.localPosition;
                this.bounceStart = data.bounceStart.localPosition;
                this.flySpeed = data.flySpeed;
                this.gravity = data.gravity;
                // The mask is cleared first, and each mechanism then adds its own distinct bit, so
                // the additions act as bitwise OR.
                this.mechanismCount = 0;
                this.isCanShift = data.isCanShift;
                // A missing mechanism leaves both its position and its bit unchanged. A mechanism
                // that exists but is inactive still has its position recorded, but adds no bit.
                if (data.openMechanism1 != null)
                {
                    this.openMechanism1 = data.openMechanism1.localPosition;
                    this.mechanismCount += data.openMechanism1.gameObject.activeSelf ? 1 : 0;
                }
                if (data.openMechanism2 != null)
                {
                    this.openMechanism2 = data.openMechanism2.localPosition;
                    this.mechanismCount += (data.openMechanism2.gameObject.activeSelf ? 1 : 0) << 1;
                }
                if (data.openMechanism3 != null)
                {
                    this.openMechanism3 = data.openMechanism3.localPosition;
                    this.mechanismCount += (data.openMechanism3.gameObject.activeSelf ? 1 : 0) << 2;
                }
                if (data.openMechanism4 != null)
                {
                    this.openMechanism4 = data.openMechanism4.localPosition;
                    this.mechanismCount += (data.openMechanism4.gameObject.activeSelf ? 1 : 0) << 3;
                }
                break;
            // Both knock-away results share these settings. data.triggerAnimClip must be non-null,
            // because its speed is read.
            case TriggerResult.碰撞击飞:
            case TriggerResult.上跳击飞加不上跳角色受伤:
                this.flySpeed = data.flySpeed;
                this.upSpeed = data.upSpeed;
                this.gravity = data.gravity;
                this.triggerAnimClipSpeed = data.triggerAnimClip.speed;
                this.shiftAngle = data.shiftAngle;
                break;
            case TriggerResult.加速:
                this.accSpeed = data.accSpeed;
                this.accTime = data.accTime;
                break;
            case TriggerResult.生成收集物组:
                this.pickupTrigger = data.pickupTrigger;
                break;
        }
    }


	/// <summary>
	/// Produces the data form of this record. Enums become ints, and nested objects are rebuilt
	/// only when they are non-null, otherwise the data field keeps its default.
	/// </summary>
	public ObstacleComponentFieldInfoData Serialize()
	{
		ObstacleComponentFieldInfoData data = new ObstacleComponentFieldInfoData();
		data.containerId = this.containerId;
		data.obstacleID = this.obstacleID;
		data.moveSpeed = this.moveSpeed;
		data.activeDistance = this.activeDistance;
		data.localPosition = this.localPosition;
		data.localRotation = this.localRotation;
		data.localScale = this.localScale;
		data.colliderRadius = this.colliderRadius;
		data.colliderCenter = this.colliderCenter;
		data.colliderSize = this.colliderSize;
		data.activeType = (int)this.activeType;
		if(this.triggerTargetInfo != null)
		{
			data.triggerTargetInfo = new TriggerTargetData();
			data.triggerTargetInfo.localPosition = this.triggerTargetInfo.localPosition;
			data.triggerTargetInfo.localRotation = this.triggerTargetInfo.localRotation;
			data.triggerTargetInfo.localScale = this.triggerTargetInfo.localScale;
			data.triggerTargetInfo.center = this.triggerTargetInfo.center;
			data.triggerTargetInfo.size = this.triggerTargetInfo.size;
		}
		data.spaceType = (int)this.spaceType;
		data.moveStart = this.moveStart;
		data.moveEnd = this.moveEnd;
		data.PointB = this.PointB;
		data.rotationSmooth = this.rotationSmooth;
		data.isLoop = this.isLoop;
		data.AutoClose = this.AutoClose;
		// Arrays are assigned, not copied, so the data object and this record refer to the same
		// node and point arrays.
		data.splineNodePos = this.splineNodePos;
		data.splineNodeRot = this.splineNodeRot;
		data.openType = this.openType;
		data.brokenLinePos = this.brokenLinePos;
		// Each broken-line event is rebuilt as a data object with its type cast to int, so the
		// event array itself is a new array.
		if(this.brokenLineAnimEvent != null)
		{
			data.brokenLineAnimEvent = new BrokenLineAnimEventData[this.brokenLineAnimEvent.Length];
			for(int i = 0;i < data.brokenLineAnimEvent.Length; i ++)
			{
				data.brokenLineAnimEvent[i] = new BrokenLineAnimEventData();
				data.brokenLineAnimEvent[i].type = (int)brokenLineAnimEvent[i].type;
				data.brokenLineAnimEvent[i].animName = brokenLineAnimEvent[i].animName;
				data.brokenLineAnimEvent[i].animSpeed = brokenLineAnimEvent[i].animSpeed;
				data.brokenLineAnimEvent[i].loop = brokenLineAnimEvent[i].loop;
				data.brokenLineAnimEvent[i].moveSpeed = brokenLineAnimEvent[i].moveSpeed;
				data.brokenLineAnimEvent[i].isExpend = brokenLineAnimEvent[i].isExpend;
			}
		}
		if(this.catchObsInfo != null)
		{
			data.catchObsInfo = new CatchObstacleInfoData();
			data.catchObsInfo.localPosition = this.catchObsInfo.localPosition;
			data.catchObsInfo.localRotation = this.catchObsInfo.localRotation;
			data.catchObsInfo.localScale = this.catchObsInfo.localScale;
		}
		data.spawnType = this.spawnType;
		data.spawnID = this.spawnID;
		data.catchAnimID = this.catchAnimID;
		data.startSpeed = this.startSpeed;
		data.bounceTarget = this.bounceTarget;
		data.bounceStart = this.bounceStart;
		data.openMechanism1 = this.openMechanism1;
		data.openMechanism2 = this.openMechanism2;
		data.openMechanism3 = this.openMechanism3;
		data.openMechanism4 = this.openMechanism4;
		data.mechanismCount = this.mechanismCount;
		data.isCanShift = this.isCanShift;
		data.upSpeed = this.upSpeed;
		data.flySpeed = this.flySpeed;
		data.gravity = this.gravity;
		data.shiftAngle = this.shiftAngle;
		data.triggerAnimClipSpeed = this.triggerAnimClipSpeed;
		data.accSpeed = this.accSpeed;
		data.accTime = this.accTime;
		data.random = this.random;
		data.randomRate = this.randomRate;
		data.cameraShakeID = this.cameraShakeID;
		data.activeAnimDis = this.activeAnimDis;
		data.standDelay = this.standDelay;
		data.isActiveTargetEffect = this.isActiveTargetEffect;
		data.animType = (int)this.animType;
		// Each animation clip is converted only when present; a null clip leaves the data field at
		// its default.
		if(this.animClip!=null)
		{
			data.animClip = new ObstacleAnimClipData();
			data.animClip.name = this.animClip.name;
			data.animClip.speed = this.animClip.speed;
			data.animClip.wrapMode = (int)this.animClip.wrapMode;
		}
		if(this.activeAnimClip != null)
		{
			data.activeAnimClip = new ObstacleAnimClipData();
			data.activeAnimClip.name = this.activeAnimClip.name;
			data.activeAnimClip.speed = this.activeAnimClip.speed;
			data.activeAnimClip.wrapMode = (int)this.activeAnimClip.wrapMode;
		}
		data.idleAnimNames = this.idleAnimNames;
		data.minRandomTime = this.minRandomTime;
		data.maxRandomTime = this.maxRandomTime;
		data.particleType = (int)this.particleType;
		data.activeParticleDis = this.activeParticleDis;
		data.isRender = this.isRender;
		data.openDistanceMode = this.openDistanceMode;
		data.resurrectionType = (int)this.resurrentType;
		data.resurrectPos = this.resurrectPos;
		if(this.keyframeAttribute != null)
		{
			data.keyframeAttribute = new KeyframeAnimAttributeData();
			data.keyframeAttribute.keyframeAnimType = (int)this.keyframeAttribute.keyframeAnimType;
			data.keyframeAttribute.keyframe = this.keyframeAttribute.keyframe;
			data.keyframeAttribute.totalFrame = this.keyframeAttribute.totalFrame;
			data.keyframeAttribute.time = this.keyframeAttribute.time;
			data.keyframeAttribute.runAnimName = this.keyframeAttribute.runAnimName;
			data.keyframeAttribute.keyframeAnimName = this.keyframeAttribute.keyframeAnimName;
			data.keyframeAttribute.playerSpeed = this.keyframeAttribute.playerSpeed;
			data.keyframeAttribute.wayPointIndex = this.keyframeAttribute.wayPointIndex;
			data.keyframeAttribute.deltaDistance = this.keyframeAttribute.deltaDistance;
			data.keyframeAttribute.position = this.keyframeAttribute.position;
		}
		data.cameraParamType = (int)this.cameraParamType;
		data.cameraParameterRecorderData = this.cameraParameterRecorderData;
		data.skillProtected = this.skillProtected;
		data.useOwnShowDistance = this.useOwnShowDistance;
		data.showDistance = this.showDistance;
		return data;
	}

    /// <summary>
    /// Restores this record from data by casting ints back to enums. Several nested objects are
    /// replaced with fresh instances even when the data holds none for them.
    /// </summary>
    public void Deserialize(ObstacleComponentFieldInfoData data)
    {
        this.containerId = data.containerId;
        this.obstacleID = data.obstacleID;
        this.moveSpeed = data.moveSpeed;
        this.activeDistance = data.activeDistance;
        this.localPosition = data.localPosition;
        this.localRotation = data.localRotation;
        this.localScale = data.localScale;
        this.colliderRadius = data.colliderRadius;
        this.colliderCenter = data.colliderCenter;
        this.colliderSize = data.colliderSize;
        this.activeType = (ActiveType)data.activeType;
		// When the data has no trigger target, the current triggerTargetInfo is left as it was
		// rather than cleared.
		if(data.triggerTargetInfo != null)
		{
			this.triggerTargetInfo = new TriggerTargetInfo();
			this.triggerTargetInfo.localPosition = data.triggerTargetInfo.localPosition;
			this.triggerTargetInfo.localRotation = data.triggerTargetInfo.localRotation;
			this.triggerTargetInfo.localScale = data.triggerTargetInfo.localScale;
			this.triggerTargetInfo.center = data.triggerTargetInfo.center;
			this.triggerTargetInfo.size = data.triggerTargetInfo.size;
		}
        this.spaceType = (MoveSpaceType)data.spaceType;
        this.moveStart = data.moveStart;
        this.moveEnd = data.moveEnd;
        this.PointB = data.PointB;
        this.rotationSmooth = data.rotationSmooth;
        this.isLoop = data.isLoop;
        this.AutoClose = data.AutoClose;
        this.splineNodePos = data.splineNodePos;
        this.splineNodeRot = data.splineNodeRot;
        this.openType = data.openType;
        this.brokenLinePos = data.brokenLinePos;
        if (data.brokenLineAnimEvent != null)
        {
            this.brokenLineAnimEvent = new BrokenLineAnimEvent[data.brokenLineAnimEvent.Length];
            for (int i = 0; i < this.brokenLineAnimEvent.Length; i++)
            {
                this.brokenLineAnimEvent[i] = new BrokenLineAnimEvent();
                this.brokenLineAnimEvent[i].type = (BrokenLineType)data.brokenLineAnimEvent[i].type;
                this.brokenLineAnimEvent[i].animName = data.brokenLineAnimEvent[i].animName;
                this.brokenLineAnimEvent[i].animSpeed = data.brokenLineAnimEvent[i].animSpeed;
                this.brokenLineAnimEvent[i].loop = data.brokenLineAnimEvent[i].loop;
                this.brokenLineAnimEvent[i].moveSpeed = data.brokenLineAnimEvent[i].moveSpeed;
                this.brokenLineAnimEvent[i].isExpend = data.brokenLineAnimEvent[i].isExpend;
            }
        }
        else this.brokenLineAnimEvent = new BrokenLineAnimEvent[0];
        // A new CatchObstacleInfo is always created, and when the data has none it keeps that
        // type's defaults; because it is non-null, a later Serialize will write a catch entry.
        this.catchObsInfo = new CatchObstacleInfo();
		if(data.catchObsInfo != null)
		{
			this.catchObsInfo.localPosition = data.catchObsInfo.localPosition;
			this.catchObsInfo.localRotation = data.catchObsInfo.localRotation;
			this.catchObsInfo.localScale = data.catchObsInfo.localScale;
		}
        this.spawnType = data.spawnType;
        this.spawnID = data.spawnID;
        this.catchAnimID = data.catchAnimID;
        this.startSpeed = data.startSpeed;
        this.bounceTarget = data.bounceTarget;
        this.bounceStart = data.bounceStart;
        this.openMechanism1 = data.openMechanism1;
        this.openMechanism2 = data.openMechanism2;
        this.openMechanism3 = data.openMechanism3;
        this.openMechanism4 = data.openMechanism4;
        this.mechanismCount = data.mechanismCount;
        this.isCanShift = data.isCanShift;
        this.upSpeed = data.upSpeed;
        this.flySpeed = data.flySpeed;
		this.gravity = data.gravity;
        this.shiftAngle = data.shiftAngle;
        this.triggerAnimClipSpeed = data.triggerAnimClipSpeed;
        this.accSpeed = data.accSpeed;
        this.accTime = data.accTime;
        this.random = data.random;
        this.randomRate = data.randomRate;
        this.cameraShakeID = data.cameraShakeID;
        this.activeAnimDis = data.activeAnimDis;
        this.standDelay = data.standDelay;
        this.isActiveTargetEffect = data.isActiveTargetEffect;
        this.animType = (ObstacleAnimType)data.animType;
		// Both animation clips are always recreated, so a record loaded from data without clips
		// still has non-null default clips.
		this.animClip = new ObstacleAnimClip();
		if(data.animClip != null)
		{
			this.animClip.name = data.animClip.name;
			this.animClip.speed = data.animClip.speed;
			this.animClip.wrapMode = (WrapMode)data.animClip.wrapMode;
		}
		this.activeAnimClip = new ObstacleAnimClip();
        if (data.activeAnimClip != null)
        {
            this.activeAnimClip.name = data.activeAnimClip.name;
            this.activeAnimClip.speed = data.activeAnimClip.speed;
            this.activeAnimClip.wrapMode = (WrapMode)data.activeAnimClip.wrapMode;
        }
        this.idleAnimNames = data.idleAnimNames;
        this.minRandomTime = data.minRandomTime;
        this.maxRandomTime = data.maxRandomTime;
        this.particleType = (ParticleType)data.particleType;
        this.activeParticleDis = data.activeParticleDis;
        this.isRender = data.isRender;
        this.openDistanceMode = data.openDistanceMode;
        this.resurrentType = (ResurrectionType)data.resurrectionType;
        this.resurrectPos = data.resurrectPos;
		// keyframeAttribute is likewise always non-null after loading, so Serialize will later
		// write a keyframe entry even for obstacles that had none.
		this.keyframeAttribute = new KeyframeAnimAttribute();
		if(data.keyframeAttribute != null)
		{
			this.keyframeAttribute.keyframeAnimType = (KeyframeAnimType)data.keyframeAttribute.keyframeAnimType;
			this.keyframeAttribute.keyframe = data.keyframeAttribute.keyframe;
			this.keyframeAttribute.totalFrame = data.keyframeAttribute.totalFrame;
			this.keyframeAttribute.time = data.keyframeAttribute.time;
			this.keyframeAttribute.runAnimName = data.keyframeAttribute.runAnimName;
            this.keyframeAttribute.keyframeAnimName = data.keyframeAttribute.keyframeAnimName;
            this.keyframeAttribute.playerSpeed = data.keyframeAttribute.playerSpeed;
            this.keyframeAttribute.wayPointIndex = data.keyframeAttribute.wayPointIndex;
            this.keyframeAttribute.deltaDistance = data.keyframeAttribute.deltaDistance;
            this.keyframeAttribute.position = data.keyframeAttribute.position;
        }
        this.cameraParamType = (CameraParamType)data.cameraParamType;
        this.cameraParameterRecorderData = data.cameraParameterRecorderData;
        this.skillProtected = data.skillProtected;
        this.useOwnShowDistance = data.useOwnShowDistance;
        this.showDistance = data.showDistance;
    }
}
