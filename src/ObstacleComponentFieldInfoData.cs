/*
 * A plain serializable record made of value fields plus nested records: trigger targets, catch
 * info, two animation clips, keyframe settings and camera parameters. Array fields carry paths:
 * spline node positions and rotations, and broken-line points with their animation events. The
 * record has no behaviour of its own.
 */
using UnityEngine;

/// <summary>ObstacleComponentFieldInfo as stored in level data (enums as ints).</summary>
[System.Serializable]
public class ObstacleComponentFieldInfoData
{
    public int containerId, obstacleID, activeType, spaceType, openType, spawnType, spawnID, catchAnimID, mechanismCount;
    public int cameraShakeID, animType, particleType, resurrectionType, cameraParamType;
    public float moveSpeed, activeDistance, colliderRadius, rotationSmooth, startSpeed, upSpeed, flySpeed, gravity;
    public float shiftAngle, triggerAnimClipSpeed, accSpeed, accTime, randomRate, activeAnimDis, standDelay;
    public float minRandomTime, maxRandomTime, activeParticleDis, showDistance;
    /// <summary>
    /// Field names act as the serialized keys, so renaming one, PointB or AutoClose included, drops
    /// that value from data already saved.
    /// </summary>
    public Vector3 localPosition, localScale, colliderCenter, colliderSize, moveStart, moveEnd, PointB;
    public Vector3 bounceTarget, bounceStart, openMechanism1, openMechanism2, openMechanism3, openMechanism4, resurrectPos;
    public Quaternion localRotation;
    public bool isLoop, AutoClose, isCanShift, random, isActiveTargetEffect, isRender, openDistanceMode;
    public bool skillProtected, useOwnShowDistance;
    public TriggerTargetData triggerTargetInfo;
    public Vector3[] splineNodePos, brokenLinePos;
    public Quaternion[] splineNodeRot;
    public BrokenLineAnimEventData[] brokenLineAnimEvent;
    public CatchObstacleInfoData catchObsInfo;
    public ObstacleAnimClipData animClip, activeAnimClip;
    public string[] idleAnimNames;
    public KeyframeAnimAttributeData keyframeAttribute;
    public CameraParameterRecorderData cameraParameterRecorderData;
}
