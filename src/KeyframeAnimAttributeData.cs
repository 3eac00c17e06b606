/*
 * Plain serializable record of one keyframe animation's settings, path position and clip names.
 */
using UnityEngine;

[System.Serializable]
public class KeyframeAnimAttributeData
{
    public int keyframeAnimType, keyframe, totalFrame, wayPointIndex;
    public float time, playerSpeed, deltaDistance;
    public string runAnimName, keyframeAnimName;
    public Vector3 position;
}
