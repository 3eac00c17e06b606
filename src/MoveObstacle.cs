using UnityEngine;

public class MoveObstacle : MonoBehaviour {
	public float speed = 0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Moves only while running and only within 100 units of the player.
		if(Master.gameState != GameState.run) return;

		if(Vector3.Distance(transform.position,PlayerControl.self.transform.position) < 100)
		{
			transform.Translate( new Vector3(0,0,speed * Time.deltaTime));
		}
	}

	void OnTriggerEnter(Collider other)
	{
	}
}
