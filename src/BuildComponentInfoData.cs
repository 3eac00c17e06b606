/*
 * Serializable motion settings: three int mode codes, a target vector, three floats and an
 * ObstacleAnimClipData.
 */
using UnityEngine;

[System.Serializable]
public class BuildComponentInfoData
{
    public int moveType, rotateType, cameraParamType;
    public Vector3 target;
    public float speed, acceration, activeDis;
    public ObstacleAnimClipData animClip;
}
