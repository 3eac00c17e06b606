/*
 * Stores a resurrect offset relative to this trigger, and saves or rebuilds the trigger's
 * transform and box collider through DeadTriggerData.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour {

	public Vector3 resurrectPosition;

	void OnTriggerEnter(Collider collider){
		if(collider.CompareTag("Player")){
		}
	}

	/// <summary>
	/// Rotates the local offset by the trigger's rotation, ignoring scale, and adds the trigger's
	/// position. With a 90° Y rotation, an offset of (0,0,5) becomes (5,0,0) from the trigger.
	/// </summary>
	public Vector3 GetResurrectPosition(){
		//计算逆时针旋转后位置
		return transform.rotation * resurrectPosition + transform.position;
	}

	public DeadTriggerData Serialize(){
		DeadTriggerData data = new DeadTriggerData();
		data.name = name;
		data.localPosition = transform.localPosition;
		data.localRotation = transform.localRotation;
		data.localScale = transform.localScale;
		BoxCollider collider = GetComponent<BoxCollider>();
		data.colliderCenter = collider.center;
		data.colliderSize = collider.size;
		data.resurrectPosition = resurrectPosition;
		return data;
	}

	/// <summary>
	/// Adds a new BoxCollider on each call, set up as a trigger on the Obstacle layer. Serialize in
	/// turn needs a BoxCollider to be present.
	/// </summary>
	public void Deserialize(DeadTriggerData data){
		name = data.name;
		transform.localPosition = data.localPosition;
		transform.localRotation = data.localRotation;
		transform.localScale = data.localScale;
		BoxCollider collider = gameObject.AddComponent<BoxCollider>();
		collider.gameObject.layer = LayerMask.NameToLayer("Obstacle");
		collider.isTrigger = true;
		collider.center = data.colliderCenter;
		collider.size = data.colliderSize;
		resurrectPosition = data.resurrectPosition;
	}
}
