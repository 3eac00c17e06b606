/*
 * Drives the shooter's animation through a fixed sequence: slow down, restore, then strike. Each
 * stage fires at a normalized keyframe and calls the registered callbacks. PlayShootAnim starts
 * the sequence, and OnUpdate must then run every frame. RestoreAnimSpeed can end the slow phase
 * early.
 */
using UnityEngine;
using System;

[Serializable]
public class ShootAnimData
{
    private const int State_None = 0;
    private const int State_SlowDown = 1;
    private const int State_Restore = 2;
    private const int State_Shoot = 3;

    public string shootAnimName; //射门动画名
    [Range(0, 1f)]
    public float slowDownKeyframe;      // 降速关键帧
    [Range(0, 1f)]
    public float restoreKeyframe;       // 复原关键帧
    [Range(0, 1f)]
    public float shootkeyframe;         // 击球关键帧
    [Range(0, 1f)]
    public float slowAnimSpeed;         // 动画降速值

    private Animation playerAnim;       // 射门角色的播放动画控件
    private int curState;               // 当前状态

    // 回调事件
    private Action slowDownCallBack;
    private Action restoreAnimCallBack;
    private Action shootBallCallBack;
    private Action<float> cameraAnimCallBack;

    public void Init()
    {
        curState = State_None;
    }

    /// <summary>
    /// Each Register method replaces the previously registered callback; it does not add another
    /// one.
    /// </summary>
    public void RegisterSlowDownCallBack(Action _callback)
    {
        slowDownCallBack = _callback;
    }

    public void RegisterRestoreAnimCallBack(Action _callback)
    {
        restoreAnimCallBack = _callback;
    }

    public void RegisterShootBallCallBack(Action _callback)
    {
        shootBallCallBack = _callback;
    }

    public void RegisterCameraAnimCallBack(Action<float> _callback)
    {
        cameraAnimCallBack = _callback;
    }

    /// <summary>
    /// 播放射门动画，设置状态
    /// </summary>
    public void PlayShootAnim()
    {
        // The animation component is cached here, so SetShootAnimSpeed and OnUpdate depend on this
        // call having run first.
        playerAnim = PlayerControl.self.modeCtrl.ani;
        playerAnim[shootAnimName].speed = 1;
        playerAnim.Play(shootAnimName);
        curState = State_SlowDown;
    }

    public void SetShootAnimSpeed(float speed)
    {
        playerAnim[shootAnimName].speed = speed;
    }

    /// <summary>
    /// 设置降速动画及关键帧事件
    /// </summary>
    public void OnUpdate()
    {
        if (curState == State_SlowDown)
        {
            if (playerAnim[shootAnimName].normalizedTime >= slowDownKeyframe)
            {
                // Pinning normalizedTime to the keyframe undoes any overshoot from a large frame
                // step. The stage therefore always starts from the exact frame.
                playerAnim[shootAnimName].normalizedTime = slowDownKeyframe;
                playerAnim[shootAnimName].speed = slowAnimSpeed;

                if (cameraAnimCallBack != null)
                    cameraAnimCallBack(slowAnimSpeed);

                // The state advances before slowDownCallBack runs, so the callback sees the
                // Restore stage already active.
                curState = State_Restore;

                if (slowDownCallBack != null)
                    slowDownCallBack();
            }
        }
        else if (curState == State_Restore)
        {
            if (playerAnim[shootAnimName].normalizedTime >= restoreKeyframe)
            {
                playerAnim[shootAnimName].normalizedTime = restoreKeyframe;

                if (restoreAnimCallBack != null)
                    restoreAnimCallBack();

                playerAnim[shootAnimName].speed = 1;

                if (cameraAnimCallBack != null)
                    cameraAnimCallBack(1);

                curState = State_Shoot;
            }
        }
        else if (curState == State_Shoot)
        {
            if (playerAnim[shootAnimName].normalizedTime >= shootkeyframe)
            {
                playerAnim[shootAnimName].normalizedTime = shootkeyframe;
                // The state returns to None before the shoot callback, which leaves the callback
                // free to start a new shot.
                curState = State_None;

                if (shootBallCallBack != null)
                    shootBallCallBack();
            }
        }
    }

    public void RestoreAnimSpeed()
    {
        // This does nothing outside the Restore stage. Within it, the speed and callbacks match
        // the OnUpdate restore branch, except that normalizedTime is left where it is.
        if (curState == State_Restore)
        {
            if (restoreAnimCallBack != null)
                restoreAnimCallBack();

            playerAnim[shootAnimName].speed = 1;

            if (cameraAnimCallBack != null)
                cameraAnimCallBack(1);

            curState = State_Shoot;
        }
    }
}
