/*
 * Moves an object toward the player with a CharacterController once the player is within distance.
 * The gunshi child plays Idle during START and stops otherwise. Awake, OnEnable and Reset all
 * restore the recorded starting pose.
 */
using UnityEngine;

public class MutongCtrol : MonoBehaviour
{
    public GameObject gunshi;
    public string animName = "Idle";
    public int distance = 300;
    public float speed = 20f;

    Vector3 initLocation;
    Quaternion initRot;
	float upTime;
	public CharacterController ctrol;
    Vector3 moveDirectionWorld = Vector3.zero;
    Vector3 moveDirection = Vector3.zero;

    Transform self;
    Animation gunshiAni;
    float curSqrtDistance;
    float sqrtDistance;

    void Awake()
    {
        self = transform;
        initLocation = new Vector3(self.localPosition.x, self.localPosition.y, self.localPosition.z);
        initRot = Quaternion.Euler(self.localEulerAngles.x, self.localEulerAngles.y, self.localEulerAngles.z);
		// Random.Range with ints returns 0 to 99, and integer division by 50 gives 0 or 1, so
		// upTime starts at 0 or π.
		upTime = UnityEngine.Random.Range(0,100)/50*Mathf.PI;
        ctrol = GetComponent<CharacterController>();

        gunshiAni = gunshi.GetComponent<Animation>();
        sqrtDistance = distance * distance;
    }

    void OnEnable()
    {
        self.localPosition = initLocation;
        self.localRotation = initRot;
        upTime = UnityEngine.Random.Range(0, 100) / 50 * Mathf.PI;
    }


    public void Reset()
    {
        self.localPosition = initLocation;
        self.localRotation = initRot;
        upTime = UnityEngine.Random.Range(0, 100) / 50 * Mathf.PI;
    }

    void Update()
    {
        if (Master.gameState == GameState.START)
        {
            gunshiAni.Play("Idle");
            // 判断和player的距离。
            curSqrtDistance = Vector3.SqrMagnitude(self.position - PlayerControl.self.tr.position);
            if (curSqrtDistance < sqrtDistance)
            {
                upTime += Time.deltaTime *2.0f;
				// The local direction adds a -100 downward part to the forward speed. For speed 20
				// and deltaTime 0.02, the controller is asked to move (0, -2, 0.4) in local terms,
				// turned into world space first.
				moveDirection = new Vector3(0f, -100f, speed);
				moveDirectionWorld = self.TransformDirection(moveDirection);
                ctrol.Move(moveDirectionWorld * Time.deltaTime);
            }
        }
        else
            gunshiAni.Stop();
    }
}
