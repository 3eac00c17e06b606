/*
 * Moves forward at speed while the game is in START and the player is closer than distance, using
 * the true distance rather than its square.
 */
using UnityEngine;

public class PiKaCtrol : MonoBehaviour {
    public GameObject piKaCar;
    public string animName = "Idle";
    public int distance = 300;
    public float speed = 20f;

    Vector3 initLocation;
    Quaternion initRot;
    bool active = false;

    void OnEnable()
    {
        transform.localPosition = initLocation;
        transform.localRotation = initRot;
        // Awake runs before the first OnEnable, so the restored pose is the one recorded there.
        // Update stays idle until active is set here.
        active = true;
    }

    void Awake()
    {
        initLocation = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        initRot = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }

	// Update is called once per frame
	void Update () {
        if (Master.gameState == GameState.START && active)
        {
            float dis = Vector3.Distance(transform.position, PlayerControl.self.transform.position);

            if (dis < distance)
            {
                transform.Translate(speed * transform.forward * Time.deltaTime, Space.World);
            }
        }
	}
}
