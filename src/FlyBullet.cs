using UnityEngine;

public class FlyBullet : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	public float speed=80f;
	public float acc=20f;
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// Distance per frame is speed·dt plus time·acc, so growth is frame-rate dependent; the
		// bullet is destroyed after 3 seconds.
		transform.Translate (new Vector3(0,0,speed*Time.deltaTime+time*acc),Space.Self);
		if(time>3f)Destroy(gameObject);
	}
	float time;
}
