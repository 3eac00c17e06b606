/*
 * Applies per-volume camera settings when the player enters this trigger. On the first entry by
 * the object named Player after each enable, it builds a CameraParam from its fields and hands it
 * to CameraFollow.self. With restoreParam set, it instead asks CameraFollow to restore its
 * settings, passing only the damping values. Serialize and Deserialize copy the same fields, plus
 * the name and local transform, to and from CameraParameterRecorderData.
 */
using UnityEngine;

//摄像机参数记录器
public class CameraParameterRecorder : MonoBehaviour
{
    //使用类型 当前方案or所有
    public enum CameraRecorderType
    {
        仅适用当前障碍方案,
        适用于所有障碍方案,
    }

    public CameraRecorderType type;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float shiftAngle = 0;
    public float rotationDamping = 3.0f;
    public float distanceDamping = 10.0f;
    public float heightDamping = 3.0f;
    public bool restoreParam;

    bool isActived;  //记录是否被激活
    public void OnEnable()
    {
        // Clearing the flag on each enable lets the volume fire again after being re-enabled.
        isActived = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // The volume stays inert when it sits on the same object as an ObstacleComponent or
        // BuildComponent.
        if (this.GetComponent<ObstacleComponent>() || this.GetComponent<BuildComponent>()) return;

        if (other.CompareTag("Player"))
        {
            // Both the Player tag and the exact name Player are required, so other tagged objects
            // do not trigger it.
            if (other.gameObject.name.Equals("Player") && !isActived)
            {
                isActived = true;
                TriggerResult();
            }
        }
    }

    //触发摄像机变化
    public void TriggerResult()
    {
        UpdateCameraParameter();//修改全局参数
    }

    //改变摄像机参数  恢复摄像机参数
    public void UpdateCameraParameter()
    {
        // Nothing happens without a CameraFollow instance.
        if (CameraFollow.self != null)
        {
            if (!restoreParam)
            {
                CameraParam cameraParam = new CameraParam();
                cameraParam.distance = distance;
                cameraParam.height = height;
                cameraParam.shiftAngle = shiftAngle;
                cameraParam.rotationDamping = rotationDamping;
                cameraParam.distanceDamping = distanceDamping;
                cameraParam.heightDamping = heightDamping;

                CameraFollow.self.ReplaceCameraParam(cameraParam);
            }
            else
            {
                RestoreCameraParam();
            }
        }
    }

    public void RestoreCameraParam()
    {
        // Only the damping values are set; distance, height and shiftAngle keep CameraParam's
        // defaults.
        CameraParam cameraParam = new CameraParam();
        cameraParam.rotationDamping = rotationDamping;
        cameraParam.distanceDamping = distanceDamping;
        cameraParam.heightDamping = heightDamping;

        CameraFollow.self.RestoreCameraParam(cameraParam);
    }

    //Serialize
    public CameraParameterRecorderData Serialize()
    {
        // type is stored as its int value and cast back to the enum in Deserialize.
        return new CameraParameterRecorderData()
        {
            name = this.name,
            localPosition = this.transform.localPosition,
            localRotation = this.transform.localRotation,
            localScale = this.transform.localScale,
            type = (int)this.type,
            distance = this.distance,
            height = this.height,
            shiftAngle = this.shiftAngle,
            rotationDamping = this.rotationDamping,
            distanceDamping = this.distanceDamping,
            heightDamping = this.heightDamping,
            restoreParam = this.restoreParam

        };
    }

    //Deserialize
    public void Deserialize(CameraParameterRecorderData data)
    {
        name = data.name;
        transform.localPosition = data.localPosition;
        transform.localRotation = data.localRotation;
        transform.localScale = data.localScale;
        type = (CameraRecorderType)data.type;
        distance = data.distance;
        height = data.height;
        shiftAngle = data.shiftAngle;
        rotationDamping = data.rotationDamping;
        distanceDamping = data.distanceDamping;
        heightDamping = data.heightDamping;
        restoreParam = data.restoreParam;
    }
}
