/*
 * Describes two ball paths for a goalkeeper save. The first is an inspector-drawn catch arc:
 * offset.x runs sideways, and the height follows 2·offset.y·(t−t²). The second is a saved-out
 * flight: Init fixes its start point, direction and drop height, and GetSavedOutBallPosition then
 * samples it over time.
 */
using UnityEngine;
using System;

[Serializable]
public class CatchBallData
{
    public Vector2 offset;                                  // 球的移动距离

    public Transform catchBallPoint;                        //进球挂载点

    public string catchBallAnimName; //扑球动画名
    public string hitFaceAnimName; //扑脸动画名
    public float catchKeyframeTime;                         // 进球关键帧

    public float savedOutBallDistance;                      //被守出球时球的移动距离
    public float savedOutBallAngle;                         // 角度
    public float savedOutTime;                              //被守出球时球移动时间

    [Range(0, 1f)]
    public float slowDownKeyframe;                          // 降速关键帧
    [Range(0, 1f)]
    public float restoreKeyframe;                           // 复原关键帧
    [Range(0, 1f)]
    public float slowAnimSpeed;                             // 动画降速值

    private Vector3 startPosition;
    private float savedOutGravity;
    private Vector3 savedOutBallForward;

    /// <summary>
    /// Draws the catch arc as 20 line segments over t from 0.05 to 1. The arc peaks at t=0.5 with a
    /// height of offset.y/2 and ends level with the start.
    /// </summary>
    public void OnDrawGizmos(Transform start)
    {
        float yValue = 2 * offset.y;
        float height = -yValue * 2;
        Gizmos.color = Color.red;
        var startPosition = start.position;
        for (int i = 0; i < 20; i++)
        {
            float normalTime = (i + 1) / 20.0f;
            var curPosition = start.position + start.right * offset.x * normalTime + start.up * (offset.y * normalTime - offset.y * normalTime * normalTime) * 2;
            Gizmos.DrawLine(startPosition, curPosition);
            startPosition = curPosition;
        }
    }

    /// <summary>
    /// Uses the same curve, but the sideways and vertical progress come from separate normalized
    /// times. The result is pulled back by forwardDis along the start's backward direction.
    /// </summary>
    public Vector3 GetGoalKeeperCatchPosition(Transform start, float normalTimeRight, float normalTimeHeight, float forwardDis)
    {
        return start.position + start.right * offset.x * normalTimeRight  + start.up * (offset.y * normalTimeHeight - offset.y * normalTimeHeight * normalTimeHeight) * 2 - start.forward * forwardDis;
    }

    public void Init(Vector3 position, Vector3 forward, float height)
    {
        startPosition = position;
        savedOutBallForward = forward;
        // This gravity makes the ball fall exactly height by savedOutTime. For example, height 1
        // and savedOutTime 0.5 give −8, and 0.5·(−8)·0.25 = −1. savedOutTime must be nonzero.
        savedOutGravity = -2 * height / Mathf.Pow(savedOutTime, 2);
    }

    public Vector3 GetSavedOutBallPosition(float time)
    {
        // The horizontal travel is linear and reaches savedOutBallDistance at time ==
        // savedOutTime.
        return startPosition + savedOutBallForward * savedOutBallDistance * time / savedOutTime + Vector3.up * 0.5f * savedOutGravity * time * time;
    }
}
