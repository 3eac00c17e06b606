using UnityEngine;

/// <summary>A saved camera zone (CameraParameterRecorder) with its sphere trigger.</summary>
[System.Serializable]
public class CameraParameterRecorderData
{
    public string name;
    public Vector3 localPosition, localScale, colliderCenter;
    public Quaternion localRotation;
    public int type;
    public float distance, height, shiftAngle, rotationDamping, distanceDamping, heightDamping, colliderRadius;
    public bool restoreParam;
}
