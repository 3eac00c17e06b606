/*
 * Starts the player on a spline once per enable, either from a Player trigger or from a direct
 * TriggerResult call. It aligns rotation, activates and assigns splineCtrl, and snaps the player
 * to this marker.
 */
using UnityEngine;

public class StartSpline : MonoBehaviour
{

    public SplineController splineCtrl;
    public int pathID = 1;
    public bool isLockShift;

    bool isTriggered = false;

    void OnEnable()
    {
        isTriggered = false;
    }



    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            TriggerResult();
        }

    }

    public void TriggerResult() {
        if (!isTriggered)
        {
            isTriggered = true;
            PlayerControl.self.tr.rotation = transform.rotation;
            splineCtrl.gameObject.SetActive(true);
            PlayerControl.self.SetSplineController(true, splineCtrl);
            // Only with isLockShift is the player centred on path 0 and MapManager asked to change
            // to the parent segment with pathID; the position snap comes after that.
            if(isLockShift)
            {
                PlayerControl.self.curPath = 0;
                PlayerControl.self.LockShiftPath(0);
                PlayerControl.self.curOffX = 0;
                MapManager.Instance.ChangeMap(transform.parent.name, pathID, true);
            }
            PlayerControl.self.AdjustPlayerPos(transform.position);
        }
    }
}
