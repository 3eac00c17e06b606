using UnityEngine;

public class DownDeadTrigger : MonoBehaviour {

	private Collider col;
	 
	private void Awake()
	{
		col = GetComponent<Collider>();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The collider only blocks while the player is jumping; in every other state it is a
		// trigger.
		if (PlayerControl.self.playerState != PlayerState.jump)
		{
			col.isTrigger = true;
		}
		else
		{
			col.isTrigger = false;
		}
	}
}
