/*
 * Pushes this object's parent along this object's backward direction once the player is within
 * range during play. Each enable resets the object's and its parent's local positions, so a reused
 * object starts again where it was placed.
 */
using UnityEngine;

public class CarControl : MonoBehaviour {
	public int distance = 300;
	public float speed = 20f;
	private Vector3 initLocation;
	private Vector3 initParentLocation;

	void Awake()
	{
		initLocation = new Vector3(transform.localPosition.x,
		                           transform.localPosition.y,
		                           transform.localPosition.z);
		if(transform.parent != null)
			initParentLocation = transform.parent.localPosition;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable()
	{
		transform.localPosition = initLocation;
		if(transform.parent != null)
			transform.parent.localPosition = initParentLocation;
	}

	// Update is called once per frame
	void Update (){
		if(Master.gameState == GameState.Gaming)
		{
			if(Vector3.Distance(transform.position, PlayerControl.self.transform.position) < distance)
				transform.parent.Translate(-speed * transform.forward * Time.deltaTime, Space.World);
		}
	}
}
