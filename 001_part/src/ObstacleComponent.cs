using UnityEngine;

/// <summary>
/// Copied onto the generated Trigger_Box transform and its BoxCollider when a trigger-activated
/// obstacle is deserialized.
/// </summary>
[System.Serializable]
public class TriggerTargetInfo
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    /// <summary>
    /// center and size are in the collider's local space and are scaled by localScale.
    /// </summary>
    public Vector3 center;
    public Vector3 size;
}

[System.Serializable]
public class TriggerResultData
{
    public ObstacleAnimClip triggerAnimClip = new ObstacleAnimClip();
    public GameObject newPrefab;
    public float upSpeed = 15;
    public float flySpeed = 15;
    public float gravity = 15f;
    public Transform bounceTarget;
    public Transform bounceStart;
    public float shiftAngle = 0;
    public Transform openMechanism1;
    public Transform openMechanism2;
    public Transform openMechanism3;
    public Transform openMechanism4;
    public float accSpeed = 3;
    public float accTime = 0.7f;
    public int mechanismCount;
    public bool isCanShift;
    public GameObject[] pickupTrigger;
}

[System.Serializable]
public class ObstacleAnimClip
{
	public string name;
	public float startTime;
    public float speed = 1f;
	public WrapMode wrapMode = WrapMode.Default;
}

[System.Serializable]
public class BrokenLineAnimEvent
{
    public BrokenLineType type;
    public string animName;
    public float animSpeed;
	public bool loop;
	public float moveSpeed;
	public bool isExpend;
}

[System.Serializable]
public class CatchObstacleInfo
{
	public Vector3 localPosition;
	public Vector3 localRotation;
	public Vector3 localScale; 
}
