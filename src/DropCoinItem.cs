/*
 * Animates one dropped coin: it rises 120 units, falls back once, then flies to targetPos while
 * spinning and destroys itself. PlayCoinAni starts the rise, spin and scale tweens. OnMoveEndA
 * reverses the rise only once, guarded by playBack. OnScaleEnd starts tpCurveB toward targetPos
 * and turns the rotation into a loop. OnMoveEndB destroys the object. SetCoinTargetPos must be
 * called before OnScaleEnd runs, or the default target is used.
 */
using UnityEngine;

public class DropCoinItem : MonoBehaviour {

    public TweenPosition tpCurveA;
    public TweenPosition tpCurveB;
    public TweenRotation trCurve;
    public TweenScale tsCurve;
    public bool isHide;

    /// <summary>
    /// Default destination, used only if SetCoinTargetPos is never called.
    /// </summary>
    private Vector3 targetPos =  new Vector3(-361,-621,0);
    /// <summary>
    /// Set when the fall-back starts, so a later OnMoveEndA call (for example when the reversed
    /// tween finishes) does nothing until PlayCoinAni clears it.
    /// </summary>
    private bool playBack = false;


    public void PlayCoinAni()
    {
        playBack = false;
        tpCurveA.SetStartToCurrentValue();
        // The rise ends 120 units above the current position, with an ease-out; the reverse in
        // OnMoveEndA switches to ease-in so the fall speeds up.
        tpCurveA.to = this.transform.localPosition + new Vector3(0, 120, 0);
        tpCurveA.method = UITweener.Method.EaseOut;
        tpCurveA.ResetToBeginning();
        tpCurveA.PlayForward();
        trCurve.ResetToBeginning();
        trCurve.PlayForward();
        tsCurve.ResetToBeginning();
        tsCurve.PlayForward();

        

    }
    public void SetCoinTargetPos(Vector3 position)
    {
        this.targetPos = position;

    }

    public void OnMoveEndA()
    {

        if (!playBack)
        {
            playBack = true;
            tpCurveA.method = UITweener.Method.EaseIn;
            tpCurveA.enabled = true;
            tpCurveA.PlayReverse();
        }

        

    }
    public void OnMoveEndB()
    {
       
        
        GameObject.Destroy(gameObject);//销毁

    }

    public void OnScaleEnd()
    {
        tpCurveB.delay = 0.2f;
        // tpCurveA.from was captured by SetStartToCurrentValue in PlayCoinAni, so the flight
        // starts from the coin's spawn point after it has fallen back.
        tpCurveB.from = tpCurveA.from;
        tpCurveB.to = this.targetPos;
        tpCurveB.ResetToBeginning();
        tpCurveB.PlayForward();
        trCurve.SetStartToCurrentValue();
        trCurve.to = new UnityEngine.Vector3(0, 359, 0);
        trCurve.duration = 0.6f;
        trCurve.style = UITweener.Style.Loop;
        trCurve.PlayForward();
    }

   

}
