/*
 * Moves a ball up and down through a series of shrinking parabolic hops, one hop per bounce. Init
 * sets up the first hop from a drop height, and OnUpdate must then be called once per frame until
 * it returns true. Each later hop is scaled down again by attenuation.
 */
using UnityEngine;
using System;

[Serializable]
public class BallBounceData {

    [Range(0, 1f)]
    public float attenuation;//衰减
    public float bounceGravity;//反弹重力
    public int bounceCount;//反弹次数

    private Transform ball;//球
    private float curHeight;//当前高度
    private float curTime;//当前时间
    private float totalTime;//当前总时长
    private float startSpeed;//初始的速度

    private int count;

    public void Init(Transform ball, float height)
    {
        this.ball = ball;
        // Example: height 10 with attenuation 0.5 gives a hop of height 5; with bounceGravity 10
        // that makes totalTime 2 and startSpeed 10. bounceGravity must be positive.
        curHeight = height * attenuation;
        // The hop lasts twice the free-fall time from curHeight, covering the rise plus the fall.
        totalTime = 2 * Mathf.Sqrt(2 * curHeight / bounceGravity);
        // This launch speed, equal to sqrt(2·g·h), makes the ball peak at curHeight halfway
        // through the hop.
        startSpeed = bounceGravity * totalTime / 2;

        curTime = 0;

        count = bounceCount;
    }

    /// <summary>
    /// 运动，返回值true表示运动结束
    /// </summary>
    /// <returns></returns>
    public bool OnUpdate()
    {
        if(count > 0)
        {
            if(curTime < totalTime) 
            {
                // The last step of a hop is clipped to the time that remains, so the hop's moves
                // add up to zero and the ball lands back at its start height.
                float timeSlice = (curTime + Time.deltaTime < totalTime) ? Time.deltaTime : (totalTime - curTime);
                float move = startSpeed * timeSlice - 0.5f * bounceGravity * timeSlice * timeSlice;

                startSpeed -= bounceGravity * timeSlice;
                curTime += Time.deltaTime;

                if (curTime >= totalTime)
                {
                    // The final hop still applies its last move and returns false on that frame.
                    // OnUpdate returns true only on the next call.
                    if (--count > 0)
                    {
                        curTime = 0;
                        curHeight *= attenuation;
                        totalTime = 2 * Mathf.Sqrt(2 * curHeight / bounceGravity);
                        startSpeed = bounceGravity * totalTime / 2;
                    }
                }

                ball.position += Vector3.up * move;
            }

            return false;
        }

        return true;        
    }
}
