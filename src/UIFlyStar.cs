/*
 * Moves this object to a target position while scaling it, then destroys it when the move
 * completes. SetParams must run before the object is enabled, because OnEnable reads the stored
 * values to start both tweens.
 */
using UnityEngine;
using System.Collections;

public class UIFlyStar : MonoBehaviour {

    private float delay;//动画停留时长
    private Vector3 targetposition;//飞行的目标位置
    private float movetime;
    iTween.EaseType moveType;

    Vector3 changescale;
    //设置参数
    public void SetParams(Vector3 postion, iTween.EaseType type, float time, float delay, Vector3 Scale)
    {
        targetposition = postion;
        moveType = type;
        movetime = time;
        this.delay = delay;
        this.changescale = Scale;
    }
    void OnEnable()
    {
        Hashtable table = new Hashtable();
        table.Add("easeType", moveType);
        table.Add("time", movetime);
        table.Add("delay", delay);
        // iTween calls the completion method by name, so renaming AnimationEnd stops the destroy.
        table.Add("oncomplete", "AnimationEnd");
        table.Add("position", targetposition);
        iTween.MoveTo(gameObject, table);
        // The scale tween is given no delay, so it starts at once while the move waits out its
        // delay.
        iTween.ScaleTo(gameObject, changescale, movetime);
    }
    void AnimationEnd()
    {
        Destroy(gameObject);
    }
}
