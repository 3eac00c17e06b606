/*
 * Plays a bus animation once the player comes within distance, and makes its collider a trigger
 * while the player is invincible or the game is paused.
 */
using UnityEngine;

public class BusControl : MonoBehaviour {
	public string animName = "Idle";
	public float distance = 500;
	public GameObject bus;

	Transform targetTrans;
	Animation ani;
	Collider col;
	float sqrtDistance;
	Transform self;
	float curSqrtDistance;

	void Awake ()
	{
		// Squared to match SqrMagnitude, e.g. 500 gives 250000.
		sqrtDistance = distance * distance;
		self = transform;
	}

	void OnEnable() {
		if (ani == null) {
			ani = bus.GetComponent<Animation> ();
		}
		// A player must already exist whenever this is enabled.
		targetTrans = PlayerControl.self.transform;
		ani [animName].time = 0;
		// Rewinds and samples so the bus shows the first frame until playback starts.
		ani.Sample ();
		if (col == null) {
			col = GetComponent<Collider> ();
		}
	}
	
	void Update () {
		curSqrtDistance = Vector3.SqrMagnitude (self.position - targetTrans.position);
		if (curSqrtDistance < sqrtDistance) {
			ani.Play (animName);
		}

		if (col != null) {
			if (PlayerControl.self.invincible || Master.gameState == GameState.Pause)
				col.isTrigger = true;
			else
				col.isTrigger = false;
		}
	}
}
