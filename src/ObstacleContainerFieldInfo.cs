/*
 * Copies an ObstacleContainer's transform, BoxCollider bounds and movement settings into one flat
 * record, and converts that record to and from ObstacleContainerFieldInfoData.
 * CreateObstacleContainerInfo fills the fixed part first. It then fills the movement part that
 * matches the container's type. Serialize and Deserialize copy every field one for one, with the
 * two enums stored as ints. Movement fields that the chosen branch does not set keep their field
 * defaults.
 */
using System;
using UnityEngine;

/// <summary>
/// 障碍容器Info及序列化
/// </summary>
[Serializable]
public class ObstacleContainerFieldInfo
{
	public int containerId;
	public ObstacleContainerType type;
	public Vector3 localPosition;
	public Quaternion localRotation;
	public Vector3 localScale;
	public bool openDistanceMode;
	public Vector3 center;
	public Vector3 size;
	public ActiveType activeType;
	public float activeDistance;
	public float moveSpeed;
	public Vector3 moveStart;
	public Vector3 moveEnd;
	/// <summary>
	/// Kept apart from moveEnd: moveEnd takes the attribute's pointB, while this field takes its
	/// separate PointB member.
	/// </summary>
	public Vector3 PointB;
	public float rotationSmooth;
	public Vector3[] splineNodePos;
	public Quaternion[] splineNodeRot;
	/// <summary>
	/// These defaults survive into serialized data when the container type matches neither movement
	/// branch.
	/// </summary>
	public bool isLoop = false;
	public bool AutoClose = true;

    /// <summary>
    /// 障碍容器Info类的构造方法
    /// </summary>
    /// <param name="obstacleContainer">障碍容器脚本实例</param>
    /// <returns>障碍容器Info</returns>
	public static ObstacleContainerFieldInfo CreateObstacleContainerInfo(ObstacleContainer obstacleContainer)
	{
		ObstacleContainerFieldInfo obstacleContainerInfo = new ObstacleContainerFieldInfo();

		// Must run before SetObstacleAttribute, because the spline branch logs containerId when
		// guide points are missing.
		obstacleContainerInfo.SetStaticObstacleInfo(obstacleContainer);
		obstacleContainerInfo.SetObstacleAttribute(obstacleContainer);
		
		return obstacleContainerInfo;
	}

    /// <summary>
    /// 根据障碍容器，设置障碍容器fieldinfo中固定的几项
    /// </summary>
    /// <param name="obstacleContainer">障碍容器脚本实例</param>
	public void SetStaticObstacleInfo (ObstacleContainer obstacleContainer)
	{
		//障碍容器 
		Transform tr = obstacleContainer.transform;

		containerId = obstacleContainer.containerId;
		type = obstacleContainer.type;

		localPosition = tr.localPosition;
		localRotation = tr.localRotation;
		localScale = tr.localScale;

		//障碍中碰撞区域
		BoxCollider boxCollider = tr.GetComponent<BoxCollider>();

		center = boxCollider.center;
		size = boxCollider.size;
	}


    /// <summary>
    /// 设置障碍绑定脚本
    /// </summary>
    /// <param name="obstacleContainer">障碍容器脚本</param>
	public void SetObstacleAttribute (ObstacleContainer obstacleContainer)
	{
		//根据容器的类型设置
		switch (obstacleContainer.type)
		{
		    // Types other than these two cases leave every movement field untouched.
		    case ObstacleContainerType.曲线移动:
			    SetSplineObstacleInfo(obstacleContainer.splineObstacleAttribute);
		    	break;
		    
		    case ObstacleContainerType.两点移动:
			    SetMoveObstacleInfo(obstacleContainer.moveObstacleAttribute);
                break;
		}
	}


    /// <summary>
    /// 设置两点移动障碍fieldinfo
    /// </summary>
    /// <param name="attribute">两点移动障碍脚本</param>
	public void SetMoveObstacleInfo (MoveObstacleAttribute attribute)
	{
		moveStart =  attribute.pointA;
		moveEnd  =  attribute.pointB ;
		PointB = attribute.PointB;

		// RoationSmooth is read as named on the attribute and stored in rotationSmooth.
		moveSpeed = attribute.Speed;
		rotationSmooth = attribute.RoationSmooth;

		isLoop = attribute.isLoop;

		activeType = attribute.activeType;
		activeDistance = attribute.ActiveDistance;
		openDistanceMode = attribute.openDistanceMode;
	}

    /// <summary>
    /// 设置曲线移动障碍fieldinfo
    /// </summary>
    /// <param name="attribute">曲线移动障碍脚本</param>
    public void SetSplineObstacleInfo(SplineObstacleAttribute attribute)
	{

		isLoop = attribute.isLoop;
		AutoClose = attribute.AutoClose;
		
		moveSpeed = attribute.speed;

		// With no guide points, only a log line is written and the node arrays keep their current
		// values, which are null on a fresh instance, so Serialize then writes null arrays.
		if (attribute.mTransforms == null || attribute.mTransforms.Length == 0)
		{
			HowinLog.Log("移动障碍容器没有设置引导点，containerID = " + containerId);
		}
		else
		{

            // Both arrays stay index-aligned with mTransforms and hold local values, so each node
            // is relative to its own parent.
            splineNodePos = new Vector3[attribute.mTransforms.Length];
            for (int i = 0; i < splineNodePos.Length; i++)
            {
                splineNodePos[i] = attribute.mTransforms[i].localPosition;
            }

            splineNodeRot = new Quaternion[attribute.mTransforms.Length];
            for (int i = 0; i < splineNodeRot.Length; i++)
            {
                splineNodeRot[i] = attribute.mTransforms[i].localRotation;
            }
			
		}



		// The activation settings are copied whether or not guide points were found.
		activeType = attribute.activeType;
		activeDistance = attribute.ActiveDistance;
		openDistanceMode = attribute.openDistanceMode;
	}



    /// <summary>
    /// 序列化
    /// </summary>
    /// <returns>序列化的结果</returns>
	public ObstacleContainerFieldInfoData Serialize()
	{
		ObstacleContainerFieldInfoData data = new ObstacleContainerFieldInfoData();
		
		data.containerId = containerId;
        // The enum is stored as its int value and cast back in Deserialize, so reordering
        // ObstacleContainerType members changes what saved data means.
        data.type = (int)type;
		
		data.localPosition = localPosition;
		data.localRotation = localRotation;
		data.localScale = localScale;
		
		data.openDistanceMode = openDistanceMode;
		
		data.center = center;
		data.size = size;
		
		data.activeType = (int)activeType;
        data.activeDistance = activeDistance;
		
		data.moveSpeed = moveSpeed;
        data.moveStart = moveStart;
        data.moveEnd = moveEnd;
        data.PointB = PointB;
        data.rotationSmooth = rotationSmooth;
        data.isLoop = isLoop;
        data.AutoClose = AutoClose;
        // Arrays are assigned by reference, so this record and the data object share the same node
        // arrays.
        data.splineNodePos = splineNodePos;
        data.splineNodeRot = splineNodeRot;

		return data;
	}


    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="data"></param>
	public void Deserialize(ObstacleContainerFieldInfoData data)
	{
		containerId = data.containerId;
        type = (ObstacleContainerType)data.type;
		
		localPosition = data.localPosition;
		localRotation = data.localRotation;
		localScale = data.localScale;
		
		openDistanceMode = data.openDistanceMode;
		
		center = data.center;
		size = data.size;
		
		activeType = (ActiveType)data.activeType;
        activeDistance = data.activeDistance;
		
		moveSpeed = data.moveSpeed;
        moveStart = data.moveStart;
        moveEnd = data.moveEnd;
        PointB = data.PointB;
        rotationSmooth = data.rotationSmooth;
        isLoop = data.isLoop;
        AutoClose = data.AutoClose;
        // Arrays are taken by reference from data rather than copied.
        splineNodePos = data.splineNodePos;
        splineNodeRot = data.splineNodeRot;
	}
}
