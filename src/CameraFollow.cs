/*
 * A follow camera that, in each LateUpdate, sits behind its target at a damped distance and
 * height, slides sideways by an eased shift, and turns to look at the target. Awake publishes the
 * static self. Start snapshots the inspector values into initParam and then runs Init, which
 * rebuilds the pose from that snapshot. Init, RestoreHeight and RestoreCameraParam read initParam,
 * so they need Start to have run. Triggers such as ChangeCameraAttri change the multipliers and
 * shift, and Replace/RestoreCameraParam swap whole parameter sets. The shake calls forward to an
 * optional SmoothShakeEffect on the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 跟踪摄像头
/// </summary>
public class CameraFollow : MonoBehaviour
{
    // 离目标的距离
    public float distance = 10.0f;

    // 高度
    public float height = 5.0f;

    // 偏移偏移(绕y轴旋转偏移量)
    public float shiftAngle = 0.0f;

    // 高度阻尼
    public float heightDamping = 2.0f;

    // 旋转阻尼
    public float rotationDamping = 3.0f;

    // 距离阻尼
    public float distanceDamping = 10.0f;
    public Camera cam;
    //目标
    public Transform target;

    private Vector3 lookPosition = Vector3.zero;
    public static CameraFollow self;

    /// <summary>
    /// Baseline taken from the inspector values in Start; every restore returns to it.
    /// </summary>
    private CameraParam initParam;

    private Quaternion preRotate;

    void Awake()
    {
        self = this;
        
    }
    void Start ()
    {
        smoothShakeEffect = GetComponent<SmoothShakeEffect> ();
        InitParam();

        Init();
	}
    private void InitParam()
    {
        initParam = new CameraParam();
        initParam.distance = distance;
        initParam.height = height;
        initParam.shiftAngle = shiftAngle;
        initParam.rotationDamping = rotationDamping;
        initParam.distanceDamping = distanceDamping;
        initParam.heightDamping = heightDamping;
    }

    public void Init()
    {
        // Passing initParam also restores the three damping values, not only distance, height and
        // shift.
        RestoreCameraParam(initParam);

        currentDistance = distance;
        currentHeight = height;
        currentRotationAngle = 0.0f;
        shiftAngle = 0.0f;
        disMulti = 1f;
        heightMulti = 1f;

        // Snaps the camera behind the target along world −Z: with distance 10, height 5 and the
        // target at the origin, the camera goes to (0, 5, −10).
        Vector3 pos = target.position;
        pos -= Vector3.forward * currentDistance;
        pos = new Vector3(pos.x, target.position.y + currentHeight, pos.z);
        transform.position = pos;
        preRotate = transform.rotation;

        // systemMemorySize is in megabytes, so devices with 512 MB or less get a shorter far plane
        // and nearer fog.
        if (SystemInfo.systemMemorySize <= 512){
            cam.farClipPlane = 1000f;
            RenderSettings.fogStartDistance = 500f;
            RenderSettings.fogEndDistance = 800f;
        }
    }
    /// <summary>
    /// Makes the next RopeFlapUrgency height blend start again from zero.
    /// </summary>
    public void ResetTime()
    {
        curRopeTime = 0;
    }
    float currentHeight;
    float currentDistance;
    float disMulti;
    float heightMulti;
    float currentRotationAngle;
    float uptime = 0;
    float curRopeTime = 0;
    private void LateUpdate()
    {
        if (Master.gameState == GameState.Finish)
            return;
       
        if (!target) return; // 如果没有目标返回空


        if (Master.gameMode == GameMode.BossFight)
        {
            // BossFight overrides any SetCameraAttri multipliers on every frame.
            disMulti = 1f;
            heightMulti = 1f;

        }
        else if(Master.gameMode == GameMode.Monkey)
        {
        }
        
        //沿Y轴偏移目标的旋转角度
        float wantedRotationAngle = target.eulerAngles.y + shiftAngle;

        //目标点上方height高度
        float wantedHeight = target.position.y + height * heightMulti;
        
        // The height blend restarts each frame from the camera's actual y.
        currentHeight = transform.position.y;
        // Mathf.LerpAngle wraps at 360, so a shift of 360 eases toward the same place as 0.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, shiftAngle, rotationDamping * Time.deltaTime);

        if (Master.gameMode == GameMode.RopeFlapUrgency)
        {
            if (curRopeTime < PlayerControl.self.ropeFlap.cameraTime)
            {
                curRopeTime += Time.deltaTime;
                if (curRopeTime > PlayerControl.self.ropeFlap.cameraTime)
                    curRopeTime = PlayerControl.self.ropeFlap.cameraTime;
            }
            // The blend factor rises linearly from 0 to 1 over cameraTime seconds. With cameraTime
            // 0.5 the camera covers half the remaining height gap per frame at 0.25 s, and locks
            // onto wantedHeight from 0.5 s on.
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, curRopeTime / PlayerControl.self.ropeFlap.cameraTime);
        }
        else
        {
            curRopeTime = 0;
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        }
        currentDistance = Mathf.Lerp(currentDistance, distance * disMulti, distanceDamping * Time.deltaTime);
        
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        Vector3 pos = target.position;

        if(PlayerControl.self.isMonkeyJumpTempFlag){
            // Cross(right, up) is the target's forward flattened to the horizontal, so the
            // target's pitch doesn't tilt the offset.
            pos -= Vector3.Cross(target.right, Vector3.up) * currentDistance;
        }else{
            pos -= target.forward * currentDistance;
        }
        pos = new Vector3(pos.x, currentHeight, pos.z);
        
        transform.position = pos;
        // The eased shift is used as a distance here: a shift of 1 moves the camera one unit along
        // target.right.
        transform.position += target.right * currentRotationAngle;

        Quaternion nextRotate = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
        // Orbits the camera about a vertical axis through the player at camera height and turns
        // the view by the same angle.
        if (PlayerControl.self.ropeFlap.curCameraSphereAngle != 0f)
        {
            Vector3 rotateCenter = PlayerControl.self.tr.position;
            rotateCenter.y = transform.position.y;
            transform.position = Quaternion.AngleAxis(-PlayerControl.self.ropeFlap.curCameraSphereAngle, Vector3.up) * (transform.position - rotateCenter) + rotateCenter;
            nextRotate = nextRotate * Quaternion.AngleAxis(-PlayerControl.self.ropeFlap.curCameraSphereAngle, Vector3.up);
        }
        // Rotation eases at about a sixth of the gap per frame at 60 fps.
        transform.rotation = Quaternion.Lerp(transform.rotation, nextRotate,
            Time.deltaTime * 10);
    }

    public void SetDistance(float _distance)
    {
        distance = _distance;
    }
    public void SetHeight(float _height)
    {
        height = _height;
    }
    public void RestoreHeight()
    {
        height = initParam.height;
    }
    //1:向左; -1:向右(以player为中心点)  ;0:垂直
    public void SetShiftAngle(float _shiftAngle)
    {
        shiftAngle = _shiftAngle;
    }

    /// <summary>
    /// 设置相机参数倍数
    /// </summary>
    /// <param name="_distanceMulti">距离倍数</param>
    /// <param name="_heightMulti">高度倍数</param>
    public void SetCameraAttri(float _distanceMulti, float _heightMulti)
    {
        disMulti = _distanceMulti;
        heightMulti = _heightMulti;
    }

    public void ReplaceCameraParam(CameraParam param)
    {
        shiftAngle = param.shiftAngle;
        distance = param.distance;
        height = param.height;
        rotationDamping = param.rotationDamping;
        heightDamping = param.heightDamping;
        distanceDamping = param.distanceDamping;
    }

    /// <summary>
    /// Distance, height and shift always come from initParam; param only supplies the damping
    /// values, and null keeps the current ones.
    /// </summary>
    public void RestoreCameraParam(CameraParam param)
    {
        shiftAngle = initParam.shiftAngle;
        distance = initParam.distance;
        height = initParam.height;
        if (param != null)
        {
            rotationDamping = param.rotationDamping;
            heightDamping = param.heightDamping;
            distanceDamping = param.distanceDamping;
        }
    }


    #region
    SmoothShakeEffect smoothShakeEffect;
    /// <summary>
    /// SmoothShakeEffect
    /// </summary>
    /// <param name="shakeId"></param>
    public void ShowSmoothCameraShake(int shakeId)
    {
        // These calls do nothing when the object has no SmoothShakeEffect.
        if (smoothShakeEffect != null)
        {
            smoothShakeEffect.ShowEffect(shakeId);
        }
    }

    public void StopSmoothCameraShake()
    {
        if (smoothShakeEffect != null)
        {
            smoothShakeEffect.StopEffect();
        }
    }

    public void SetSmoothCameraShakeOrigianlPos()
    {
        if (smoothShakeEffect != null)
        {
            smoothShakeEffect.SetOriginalPos();
        }
    }
    #endregion
}

/// <summary>
/// Holds one set of the six camera tuning values for Replace/RestoreCameraParam.
/// </summary>
public class CameraParam 
{
    public float distance;
    public float height;
    public float shiftAngle;
    public float rotationDamping;
    public float distanceDamping;
    public float heightDamping;
}
