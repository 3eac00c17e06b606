/*
 * When the player enters this trigger, pushes its multipliers and shift to CameraFollow; the
 * default 360 eases like 0.
 */
using UnityEngine;

/// <summary>
/// 切换相机属性值
/// </summary>
public class ChangeCameraAttri : MonoBehaviour {
    public float disMulti;
    public float heightMulti;
    public float shiftAngle = 360;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CameraFollow.self.SetCameraAttri(disMulti, heightMulti);
            CameraFollow.self.SetShiftAngle(shiftAngle);
        }
    }
}
