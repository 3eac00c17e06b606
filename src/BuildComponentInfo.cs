using UnityEngine;

/// <summary>BuildComponent settings kept with a build (enums as ints).</summary>
[System.Serializable]
public class BuildComponentInfo
{
    public int moveType, rotateType, cameraParamType;
    public Vector3 target;
    public float speed, acceration, activeDis;
    public ObstacleAnimClip animClip;
}
