/*
 * Moves a ball forward in world space while a game runs and the player is within distance,
 * optionally spinning a child object. When the player touches it, it hides itself and spawns
 * monkeyPrefab at its position and rotation with a KickFlyaway component added. It then tells the
 * player control to kick, plays a sound and, when available, a score animation.
 */
using UnityEngine;

public class FIFABallKickCtrol : MonoBehaviour {
	public GameObject monkeyPrefab;
	public float speed;
	private GameObject monkey;
	public float distance;
	private Vector3 initLocation;
	private Quaternion initRot;
	public bool isRoll = false;
	public GameObject rollObj;
	private Transform trans;
	private Transform playerTrans;
	void Awake()
	{
		initLocation = new Vector3(transform.localPosition.x,
		                           transform.localPosition.y,
		                           transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,
		                           transform.localEulerAngles.y,
		                           transform.localEulerAngles.z);
		trans = transform;
		// The player reference is taken once here, so PlayerControl.self must already be set when
		// this object wakes.
		playerTrans = PlayerControl.self.transform;
	}

	void Update ()
	{
		if(speed > 0 && Master.gameState == GameState.Gaming)
		{
			float tempDis = Vector3.Distance(trans.position, playerTrans.position);
			if(tempDis < distance)
			{
				// Moves speed units per second along the ball's own forward direction, and only
				// while the player is closer than distance.
				trans.Translate( trans.forward * Time.deltaTime * speed, Space.World);
			}

			if (isRoll)
				rollObj.transform.Rotate(Vector3.right * 10);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			trans.gameObject.SetActive(false);
			monkey = Instantiate(monkeyPrefab)as GameObject;
			monkey.transform.position = trans.position;
			monkey.transform.rotation = trans.rotation;
			PlayerControl.self.KickObject();
			monkey.AddComponent<KickFlyaway>();
			if(MusicManager.self) MusicManager.self.PlayFIFASound();
			if(PriviVelManager.getInstance().mInf!=null)
			{
				PriviVelManager.getInstance().mInf.PlayScoreAni();
			}
		}
	}
}
