/*
 * Moves an object along its own backward axis toward the player while the game is Loading and the
 * player is within distance. Each enable resets the object to its starting local pose. Its
 * collider becomes a trigger while the player is invincible, so the player passes through it.
 */
using UnityEngine;

public class ZaocancheControl : MonoBehaviour {

	Vector3 initLocation;

	Quaternion initRot;

	Transform self;

	public int distance =300;

	public float speed =20f;

	bool active = false;
	#region 自生命周期函数

	void Awake()
	{
		self = transform;
		// The start pose is saved once, and Reset returns to it on every enable.
		initLocation = new Vector3(self.localPosition.x,self.localPosition.y,self.localPosition.z);
		initRot = Quaternion.Euler(self.localEulerAngles.x,self.localEulerAngles.y,self.localEulerAngles.z);

		col = GetComponent<Collider>();
	}
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		Reset();
	}
	#endregion
	
	public void Reset()
	{
		self.localPosition = initLocation;
		self.localRotation = initRot;
		active = true;
	}
	// Update is called once per frame
	void Update () {

		UpdateItem();

		if(PlayerControl.self.invincible)col.isTrigger = true;
		else col.isTrigger = false;
	}

	public void UpdateItem()
	{
		if(Master.gameState==GameState.Loading&&active)
		{
			float dis = Vector3.Distance(self.position , PlayerControl.self.tr.position);
			if(dis < distance)
			{
				self.Translate(speed * -self.forward * Time.deltaTime, Space.World);
				// Movement stops once the object is past the player along its backward axis, but
				// only when distance exceeds 300.
				if(Vector3.Dot(self.position - PlayerControl.self.tr.position ,-self.forward) > 0 && distance > 300)
				{
					active = false;
				}
			}
		 }
	}

	Collider col ;
}
