/*
 * Base for track items that move forward once the player is near. Each enable restores the pose
 * saved in Awake and re-arms the item. Update skips the item while MapManager pauses build logic
 * at its position.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour
{
	private Vector3 initLocation;
	private Quaternion initRot;

	protected Transform self;
	protected float sqrtDistance;
	public int distance = 300;
	protected float curSqrtDistance;
	public float speed = 20;
	protected bool active = false;			
	
	public virtual void Awake()
	{
		self = transform;
		initLocation = new Vector3 (self.localPosition.x, self.localPosition.y, self.localPosition.z);
		initRot = Quaternion.Euler (self.localEulerAngles.x, self.localEulerAngles.y, self.localEulerAngles.z);
		// Squared so UpdateItem can compare against SqrMagnitude without a root; distance 300
		// gives 90000.
		sqrtDistance = distance * distance;
	}
	
	void Start()
	{

	}

	void OnEnable()
	{	
		Reset ();
	}

	public void Reset()
	{
		self.localPosition = initLocation;
		self.localRotation = initRot;
		active = true;
	}
	
	void Update()
	{
		if(!MapManager.Instance.PauseBuildLogic(self.position))
		{
			UpdateItem();
		}
	}
	
	public void UpdateItem()
	{
		if (Master.gameState == GameState.游戏进行中 && active)
		{
			curSqrtDistance = Vector3.SqrMagnitude (self.position - PlayerControl.self.tr.position);
			if(curSqrtDistance < sqrtDistance)
			{
				self.Translate (speed * self.forward * Time.deltaTime, Space.World);

				// A positive dot product means the item is ahead of the player along its own
				// forward axis; it then stops, but only when distance exceeds 300.
				if (Vector3.Dot (self.position - PlayerControl.self.tr.position, self.forward) > 0 && distance > 300)
				{
					active = false;		
				}
			}
		}
	}	
}
