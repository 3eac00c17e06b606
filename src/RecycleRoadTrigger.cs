/*
 * Reacts to the player once per enable by snapping the player to this point. It then either ends
 * recycle-road mode and destroys the preMap set by other code, or asks MapManager to change map
 * using the parent's name.
 */
using UnityEngine;

public class RecycleRoadTrigger : MonoBehaviour {

	private bool isTriggerOver = false;
	[HideInInspector]
	public GameObject preMap;
	void OnEnable(){
		isTriggerOver = false;
		preMap = null;
	}
	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Player")){
			if(isTriggerOver)return;
			isTriggerOver = true;
			PlayerControl.self.AdjustPlayerPos(transform.position);
			if(PlayerControl.self.isRecycleRoad){
				if(preMap){
					MapManager.Instance.DestroyMap(preMap);
					preMap = null;
				}
				PlayerControl.self.isRecycleRoad = false;
			}else{
				MapManager.Instance.ChangeMap(transform.parent.name, 1, true);
			}
		}
	}
	/// <summary>
	/// Disabling while recycle-road mode is on does the same cleanup, so neither the flag nor
	/// preMap outlives this object.
	/// </summary>
	void OnDisable(){
		if(PlayerControl.self && PlayerControl.self.isRecycleRoad){
			if(preMap){
				MapManager.Instance.DestroyMap(preMap);
				preMap = null;
			}
			PlayerControl.self.isRecycleRoad = false;
		}
	}
}
