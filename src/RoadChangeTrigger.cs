/*
 * Passes a preset swipe direction to the player on contact, and saves or rebuilds its transform
 * and trigger box through RoadChangeData.
 */
using UnityEngine;

public class RoadChangeTrigger : MonoBehaviour {

	public Gesture swipeDir;

	void OnTriggerEnter (Collider collider)
	{
		// Both the tag and the object name must be Player, so other colliders that carry the tag
		// are ignored.
		if (collider.CompareTag("Player") && collider.name.Equals("Player"))
		{
			PlayerControl.self.SetGestureId(swipeDir);
		}
	}
	
	public RoadChangeData Serialize(){
		RoadChangeData data = new RoadChangeData();
		data.swipeDir = (int)swipeDir;
		data.localPosition = transform.localPosition;
		data.localRotation = transform.localRotation;
		data.localScale = transform.localScale;
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		data.colliderCenter = boxCollider.center;
		data.colliderSize = boxCollider.size;
		return data;
	}

	public void Deserialize(RoadChangeData data){
		swipeDir = (Gesture)data.swipeDir;
		transform.localPosition = data.localPosition;
		transform.localRotation = data.localRotation;
		transform.localScale = data.localScale;
		// Each call adds a new BoxCollider, set up as a trigger on the Obstacle layer. Serialize
		// reads back whichever BoxCollider GetComponent returns.
		BoxCollider collider = gameObject.AddComponent<BoxCollider>();
		collider.gameObject.layer = LayerMask.NameToLayer("Obstacle");
		collider.center = data.colliderCenter;
		collider.size = data.colliderSize;
		collider.isTrigger = true;
	}
}
