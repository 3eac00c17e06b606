/*
 * When the player enters this trigger, it sets the player's rotation to this object's rotation,
 * calls SetSplineController(false, null) and adjusts the player to this position. If shift is
 * locked, it unlocks it and sets curPath to trackID.
 */
using UnityEngine;

/// <summary>
/// 1.4.0新加的脚本 控制换路线、换赛道
/// </summary>
public class EndSpline : MonoBehaviour
{
    public int trackID;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerControl.self.tr.rotation = transform.rotation;
            PlayerControl.self.SetSplineController(false, null);
            PlayerControl.self.AdjustPlayerPos(transform.position);
            if (PlayerControl.self.IsLockShift())
            {
                PlayerControl.self.UnlockShift();
                PlayerControl.self.curPath = trackID;
            }
        }
    }
}
