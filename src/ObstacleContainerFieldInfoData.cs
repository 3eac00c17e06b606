/*
 * Container-level counterpart of the component record: placement, trigger box, two movement end
 * points and spline nodes, with type and activeType held as ints.
 */
using UnityEngine;

/// <summary>ObstacleContainerFieldInfo as stored in level data (enums as ints).</summary>
[System.Serializable]
public class ObstacleContainerFieldInfoData
{
    public int containerId, type, activeType;
    public Vector3 localPosition, localScale, center, size, moveStart, moveEnd, PointB;
    public Quaternion localRotation;
    public bool openDistanceMode, isLoop, AutoClose;
    public float activeDistance, moveSpeed, rotationSmooth;
    public Vector3[] splineNodePos;
    public Quaternion[] splineNodeRot;
}
