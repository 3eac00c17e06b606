/*
 * Moves an obstacle's child transform along a Hermite spline built from guide-point transforms,
 * through a SplineObstacleInterpolator component on the container. Init or Reset rebuilds the
 * interpolator from mTransforms and starts it. Update then samples position and rotation at
 * updateTime and advances it by deltaTime times speed up to Duration, where it either wraps or
 * stops. For the 关键帧激活 type, Update can hold the movement while a keyframe animation plays. The
 * Deserialize overloads rebuild the guide points from saved info, and editor context menus rename,
 * sort or reverse them.
 */
using System;
using UnityEngine;

/// <summary>
/// 曲线移动障碍脚本
/// </summary>
[Serializable]
public class SplineObstacleAttribute
{
    /// <summary>
    /// speed scales how fast spline time advances against real time: with Duration 10 and speed 2,
    /// the path ends after 5 seconds.
    /// </summary>
    public float speed = 1;
	public float Duration = 10;
	public ObstacleWrapMode WrapMode = ObstacleWrapMode.ONCE;
	public bool isLoop = false;
	public bool AutoClose = true;
	[HideInInspector]public bool HideOnExecute = true;
	[HideInInspector]public bool drawGizmos = true;
	public ActiveType activeType = ActiveType.距离激活;
	public float ActiveDistance = 50;
    public int pathId = 1;
	public bool isLocal = false;

    /// <summary>
    /// 初始化，将障碍和本脚本绑定
    /// </summary>
    /// <param name="tr">障碍container实例transform</param>
    /// <param name="child">障碍prefab实例transform</param>
	public void Init(Transform tr, Transform child)
	{
		// mTransforms must already be set, since SetupSplineInterpolator reads its Length.
		this.Self = tr;
        this.Child = child;

		// An interpolator already on the container is reused; otherwise one is added.
		mSplineInterp = Self.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
		if (mSplineInterp == null)
			mSplineInterp = Self.gameObject.AddComponent<SplineObstacleInterpolator>();
		SetupSplineInterpolator(mSplineInterp, mTransforms);
		mSplineInterp.StartInterpolation( true, WrapMode);
		drawGizmos = true;
		updateTime = 0;
		// This may be null; Update checks it before raising MoveToEndEvent.
		targetObs = tr.GetComponent<ObstacleComponent>();
	}

    public Transform Self;
    public Transform Child;

    private SplineObstacleInterpolator mSplineInterp;

    /// <summary>
    /// 移动障碍引导点
    /// </summary>
    public Transform[] mTransforms;

    /// <summary>
    /// 关键帧动画信息
    /// </summary>
    public KeyframeAnimAttribute keyframeAttribute;

    /// <summary>
    /// 远近障碍标识
    /// </summary>
    public bool openDistanceMode;

    /// <summary>
    /// 触发器box
    /// </summary>
    public Transform triggerTarget;

    /// <summary>
    /// time counts real seconds toward keyframeAttribute.time, and keyframeAnimPlayed makes the
    /// keyframe animation start once per Reset.
    /// </summary>
    private float time;
    private bool keyframeAnimPlayed;
    private ObstacleComponent targetObs;
    /// <summary>
    /// Measured in spline time (0 to Duration), not in seconds.
    /// </summary>
    public float updateTime;

    /// <summary>
    /// 重置方法
    /// </summary>
    public void Reset()
	{
        // Before Init has set Self, Reset only clears the keyframe state.
        if (Self != null)
        {
            updateTime = 0;
		    // Relies on an interpolator already being on Self, as Init adds one.
		    if(mSplineInterp==null)
                mSplineInterp = Self.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
		    SetupSplineInterpolator(mSplineInterp, mTransforms);
		    mSplineInterp.StartInterpolation( true, WrapMode);
        }
        time = 0f;
        keyframeAnimPlayed = false;
	}

    public void Update()
    {
        if (activeType == ActiveType.关键帧激活)
        {
            if(keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
            {
                if (!keyframeAnimPlayed)
                {
                    time += Time.deltaTime;
                    if(time >= keyframeAttribute.time)
                    {
                        // The run animation is queued so it starts when the keyframe animation
                        // finishes.
                        targetObs.anim.Play(keyframeAttribute.keyframeAnimName);
                        targetObs.anim.PlayQueued(keyframeAttribute.runAnimName);
                        keyframeAnimPlayed = true;
                    }
                }

                // While the keyframe animation plays, the method returns before sampling, so the
                // child holds still and updateTime does not advance.
                if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName))
                    if (targetObs.anim.IsPlaying(keyframeAttribute.keyframeAnimName))
                        return;                  
                
            }
           
        }

        Child.position = getPointAtTime(updateTime);
        Child.rotation = GetQuaternionAtTime(updateTime);

        // Without isLoop, updateTime stays at or above Duration after the end, so the event fires
        // once and the child stays on the last sample. With isLoop, the value wraps: 9.9 + 0.3 =
        // 10.2 becomes 0.2 for Duration 10, and the event fires on every wrap.
        if(updateTime < Duration)
        {
            updateTime += Time.deltaTime * speed;

            if (updateTime >= Duration)
            {
                if (isLoop)
                    updateTime -= Duration;

                if (targetObs)
                    targetObs.MoveToEndEvent();

            }
        }
    }

    /// <summary>
    /// 设置控制点信息
    /// </summary>
    /// <param name="tans"></param>
    public void SetupSplineController(Transform[] tans)
    {
        mTransforms = tans;
    }

    /// <summary>
    /// 清除方法
    /// </summary>
    public void Clear()
    {
        mTransforms = null;
    }

    /// <summary>
    /// 绘制gizmos
    /// </summary>
    public void DrawGizmos(Transform tr)
    {
        // Drawing needs at least two guide points and no null entry among them.
        if (!drawGizmos || mTransforms == null || mTransforms.Length < 2)
            return;
        foreach (Transform t in mTransforms)
        {
            if (t == null)
            {
                return;
            }
        }
        
        // Uses the interpolator on tr rather than mSplineInterp, so the path can be drawn before
        // Init has run.
        SplineObstacleInterpolator temInterp = tr.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
        if (temInterp == null)
            return;
        SetupSplineInterpolator(temInterp, mTransforms);
        temInterp.StartInterpolation(false, WrapMode);

        // The path is sampled every 0.01 time units, so Duration 10 draws about 1000 segments.
        Vector3 prePos = mTransforms[0].position;
        float time = 0.0f;
        while (time < Duration)
        {
            time += .01f;
            Vector3 pos = temInterp.GetHermiteAtTime(time);
            // When tr is not the guide points' parent, samples are rotated by the first point's
            // rotation. With isLocal, they are also shifted by its world position.
            if (tr != mTransforms[0].parent)
            {
                pos = mTransforms[0].rotation * pos;
            }
            
            if (isLocal)
            {
                pos += mTransforms[0].position;
            }
            Gizmos.color = Color.green;
            Gizmos.DrawLine(prePos, pos);
            prePos = pos;
        }
    }

    private void SetupSplineInterpolator(SplineObstacleInterpolator interp, Transform[] trans)
	{
		interp.Reset();

		// With AutoClose, the duration is split over Length segments including the closing one;
		// otherwise over Length - 1. For 5 points and Duration 10, that gives key times 0, 2, 4,
		// 6, 8 (closing at 10), or 0, 2.5, 5, 7.5, 10.
		float timePart = AutoClose ? Duration / trans.Length : Duration / (trans.Length - 1);
        Quaternion rot = Quaternion.identity;
        for (int i = 0; i < trans.Length; i++ )
        {
            // Each point faces the next one using its own up vector. The last point faces the
            // first only under AutoClose; otherwise it keeps the previous point's rotation.
            if(i != trans.Length - 1)
                rot = Quaternion.LookRotation(trans[i + 1].position - trans[i].position, trans[i].up);
            else
                if(AutoClose)
                    rot = Quaternion.LookRotation(trans[0].position - trans[i].position, trans[i].up);
            interp.AddPoint(isLocal ? trans[i].localPosition : trans[i].position, rot, timePart * i, new Vector2(0, 1));
        }

		// The closing time equals timePart times Length, which is Duration.
		if (AutoClose)
			interp.SetAutoCloseMode(timePart * trans.Length);
        
    }

    /// <summary>
    /// 根据曲线移动障碍的总持续时间根据时间百分比计算点的坐标
    /// 注意：其中包含持续时间与速度的计算
    /// </summary>
    /// <param name="percent">时间百分比0-1</param>
    /// <returns>相对坐标</returns>
	public Vector3 getPoint(float percent)
	{
		// percent maps linearly onto spline time: 0.5 with Duration 10 samples time 5.
		return mSplineInterp.GetHermiteAtTime(percent*Duration);
	}

    /// <summary>
    /// 根据运行时间计算点的坐标
    /// 注意：其中包含持续时间与速度的计算
    /// </summary>
    /// <param name="time">运行时间</param>
    /// <returns>相对坐标</returns>
    public Vector3 getPointAtTime(float time)
    {
        // time is in spline units, the same scale as updateTime.
        return mSplineInterp.GetHermiteAtTime(time);
    }

    /// <summary>
    /// 根据曲线移动障碍的总持续时间根据时间百分比计算四元数值
    /// 注意：其中包含持续时间的计算
    /// </summary>
    /// <param name="percent">时间百分比</param>
    /// <returns>四元数值</returns>
	public Quaternion getQuaternion (float percent)
	{
		return mSplineInterp.GetQuaternionAtTime(percent*Duration);
	}

    /// <summary>
    /// 根据曲线移动障碍运行的时间计算四元数值
    /// </summary>
    /// <param name="time">运行时间</param>
    /// <returns>四元数值</returns>
    public Quaternion GetQuaternionAtTime(float time)
    {
        return mSplineInterp.GetQuaternionAtTime(time);
    }
	
	[ContextMenu("rename children")]
	private void RenameChildren()
	{
		for (int i = 0; i < mTransforms.Length; ++ i)
		{
			// Produces names pivot01, pivot02, and so on, which is the same scheme Deserialize
			// uses.
			mTransforms[i].name = "pivot" + string.Format("{0:D2}", i + 1);
		}
	}
	
	[ContextMenu("Sort children")]
	private void Sort()
	{
        // Each entry's rank is the number of names with a smaller number after the "ScenePoint__"
        // prefix: ScenePoint__3, ScenePoint__1, ScenePoint__2 get ranks 2, 0, 1 and are placed in
        // those slots. Every name must carry that prefix followed by an integer, or int.Parse
        // throws.
        string[] names = new string[mTransforms.Length];
        
        int[] ids = new int[mTransforms.Length];

        for (int i = 0; i < mTransforms.Length; ++i)
        {
            string name = mTransforms[i].name;
            int id = 0;
            for (int j = 0; j < mTransforms.Length; j++)
            {
                if (CompareString(name, mTransforms[j].name) > 0)
                {
                    id++;
                }
            }
            
            ids[i] = id;

            HowinLog.Log("id:" + id);

        }

        Transform[] temParents = new Transform[mTransforms.Length];

        for (int i = 0; i < mTransforms.Length; i++ )
            temParents[ids[i]] = mTransforms[i];
        

        mTransforms = null;

        mTransforms = temParents;
	}

    /// <summary>
    /// Returns 1 only when the first number is strictly greater, and -1 otherwise, including when
    /// the two are equal.
    /// </summary>
    private int CompareString(string strA, string strB)
    {
        if (int.Parse(strA.Substring("ScenePoint__".Length)) > int.Parse(strB.Substring("ScenePoint__".Length)))
            return 1;
        else
            return -1;
    }

	[ContextMenu("Inverse")]
	private void Inverse()
	{
		// Reverses the order of the guide points: A, B, C becomes C, B, A.
		Transform[] transes = new Transform[mTransforms.Length];
		for (int i = 0; i < mTransforms.Length; ++ i)
		{
			transes[mTransforms.Length - i - 1] = mTransforms[i];
		}
		mTransforms = null;
		mTransforms = transes;
	}

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="obsInfo">序列器</param>
    /// <param name="trans">障碍容器transform</param>
    public void Deserialize(ObstacleComponentFieldInfo obsInfo, Transform trans)
	{	
		// Copies settings, destroys the old guide objects immediately, then creates new children
		// under trans from the saved local poses. splineNodeRot must be at least as long as
		// splineNodePos.
		isLoop = obsInfo.isLoop;
		AutoClose = obsInfo.AutoClose;
		speed = obsInfo.moveSpeed;
		
		ActiveDistance = obsInfo.activeDistance;
		
		openDistanceMode = obsInfo.openDistanceMode;
		
		keyframeAttribute = obsInfo.keyframeAttribute;
		
		//清除已经存在的移动节点
		if (mTransforms != null)
		{
			for (int i = 0; i < mTransforms.Length; i++)
	        {
				UnityEngine.Object.DestroyImmediate(mTransforms[i].gameObject);
			}
		}
		mTransforms = new Transform[obsInfo.splineNodePos.Length];
		
		//创建新的节点
		for (int i = 0; i < mTransforms.Length; i++)
        {
			GameObject pointPover = new GameObject();
			mTransforms[i] = pointPover.transform;
			mTransforms[i].parent = trans;
			
			mTransforms[i].localPosition = obsInfo.splineNodePos[i];
			mTransforms[i].localRotation = obsInfo.splineNodeRot[i];

            mTransforms[i].name = "pivot" + string.Format("{0:D2}", i + 1);       // 曲线移动障碍命名规则
		}
		
		//创建触发器
		activeType = obsInfo.activeType;
		// Only the trigger activation type builds a box. An existing triggerTarget is reused and
		// re-posed from triggerTargetInfo, and it gets a trigger BoxCollider on the "Obstacle"
		// layer plus an ActiveTrigger.
		if (activeType == ActiveType.触发器激活)
		{
			//创建box
			if(triggerTarget == null)
			{
				triggerTarget = new GameObject("Trigger_Box").transform;
			}
			
			triggerTarget.parent = trans;
			triggerTarget.localPosition = obsInfo.triggerTargetInfo.localPosition;
			triggerTarget.localRotation = obsInfo.triggerTargetInfo.localRotation;
			triggerTarget.localScale = obsInfo.triggerTargetInfo.localScale;
			
			BoxCollider temCollider = triggerTarget.gameObject.AddComponent<BoxCollider>();
			temCollider.center = obsInfo.triggerTargetInfo.center;
			temCollider.size = obsInfo.triggerTargetInfo.size;
            temCollider.isTrigger = true;
			
			temCollider.gameObject.layer = LayerMask.NameToLayer("Obstacle");
			
			//装上脚本
			temCollider.gameObject.AddComponent<ActiveTrigger>();
		}
		
	}

    /// <summary>
    /// Unlike the other overload, this one copies no keyframe or trigger data and leaves the
    /// inherited trigger box alone.
    /// </summary>
    public void Deserialize(ObstacleContainerFieldInfo obsInfo, Transform trans)
    {
        isLoop = obsInfo.isLoop;
        AutoClose = obsInfo.AutoClose;

        speed = obsInfo.moveSpeed;

        ActiveDistance = obsInfo.activeDistance;

        openDistanceMode = obsInfo.openDistanceMode;


        //清除已经存在的移动节点
        if (mTransforms != null)
        {
            for (int i = 0; i < mTransforms.Length; i++)
            {
                UnityEngine.Object.DestroyImmediate(mTransforms[i].gameObject);
            }
        }

        // Makes sure an interpolator exists on trans, so Init and KeyFrameAnimLogic find one
        // later.
        if(!trans.GetComponent<SplineObstacleInterpolator>())
        {
            trans.gameObject.AddComponent<SplineObstacleInterpolator>();
        }

        //创建新的节点
        mTransforms = new Transform[obsInfo.splineNodePos.Length];
        for (int i = 0; i < mTransforms.Length; i++)
        {
            GameObject pointPover = new GameObject();
            mTransforms[i] = pointPover.transform;
            mTransforms[i].parent = trans;

            mTransforms[i].localPosition = obsInfo.splineNodePos[i];
            mTransforms[i].localRotation = obsInfo.splineNodeRot[i];

            mTransforms[i].name = "pivot" + string.Format("{0:D2}", i + 1);       // 曲线移动障碍命名规则
        }

        activeType = obsInfo.activeType;
    }

    /// <summary>
    /// 更新关键帧动画的逻辑
    /// </summary>
    /// <param name="trans">障碍容器transform</param>
    /// <param name="anim">障碍模型animation</param>
    public void KeyFrameAnimLogic(Transform trans, Animation anim)
    {
        // A fresh setup of the container's interpolator is used here. allTime converts Duration to
        // seconds, so Duration 10 with speed 2 gives 5, and a speed of 0 gives 0.
        SplineObstacleInterpolator temInterp = trans.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
        SetupSplineInterpolator(temInterp, mTransforms);
        temInterp.StartInterpolation(false, WrapMode);
        //获取总时长
        float allTime = speed != 0 ? Duration / speed : 0;           
        //关键帧时间
        if (keyframeAttribute.time < 0f)
            keyframeAttribute.time = 0f;
        else if (keyframeAttribute.time > allTime)
            keyframeAttribute.time = allTime;

        //角色速度
        if (keyframeAttribute.playerSpeed < 0f)
            keyframeAttribute.playerSpeed = 0f;

        //计算拐弯时间
        float curTime;

        //起点到拐点时间
        float startTime = 0f;
        
        if (keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
        {
            if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName))
            {
                // The lead time is respondTime minus the part of the keyframe animation before its
                // key frame. With respondTime 1.5, a 2-second clip and key frame 15 of 30, the
                // result is 1.5 - 1 = 0.5; negative values are clamped to 0.
                startTime = PlayerControl.self.respondTime - anim[keyframeAttribute.keyframeAnimName].length * keyframeAttribute.keyframe / keyframeAttribute.totalFrame;
            }
            else
            {
                startTime = PlayerControl.self.respondTime;
            }
            if (startTime < 0f)
                startTime = 0f;

        }
        else
            startTime = PlayerControl.self.respondTime;

        //拐点时间 = 关键帧时间 + 起点到拐点时间（上一个锚点到松开按键的时间） - 动画相应时间
        if ((keyframeAttribute.time + startTime) > allTime)
        {
            curTime = allTime;
        }
        else
            curTime = keyframeAttribute.time + startTime;

        keyframeAttribute.position = temInterp.GetHermiteAtTime(curTime * speed);     //曲线
        //逆世界坐标以及相对弓箭物体(即障碍表现物体)坐标
        keyframeAttribute.position = Quaternion.Inverse(trans.rotation) * (keyframeAttribute.position - trans.position);

        // pathId is 1-based, so it is passed on as a 0-based index.
        keyframeAttribute.KeyFrameAnimLogic(trans, anim, pathId - 1);
    }
    
    /// <summary>
    /// 更新障碍容器local坐标并返回障碍容器是否运行结束
    /// 用于飞机障
    /// </summary>
    /// <param name="localOffsetPos">local偏移坐标</param>
    /// <returns>运行是否结束</returns>
    public bool UpdateLocalPos(ref Vector3 localOffsetPos)
    {
        // The position is sampled before updateTime advances, so each call returns the pose for
        // the previous time.
        localOffsetPos = getPointAtTime(updateTime);//计算新的位置

        //若移动障碍为原点，引导点作为父物体的情况，无须考虑物体旋转
        if (Self != mTransforms[0].parent)
        {
            // This applies the same first-point rotation rule as DrawGizmos.
            localOffsetPos = mTransforms[0].rotation * localOffsetPos;
        }

        //计算本次执行时间
        updateTime += Time.deltaTime * speed;

        if (isLoop)
        {
            // A single subtraction wraps the time, which is enough while one frame's step stays
            // under Duration.
            if (updateTime >= Duration)
                updateTime -= Duration;
        }
        else
        {
            // Without isLoop, true is returned on every call once Duration is reached, and
            // updateTime keeps growing.
            if (updateTime >= Duration)
            {
                return true;
            }
        }
        return false;
    }
}
