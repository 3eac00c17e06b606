/*
 * Fires once for each time it is enabled. When the player enters, it turns off its own collider
 * and calls ActiveTriggerResult on the parent's ObstacleComponent.
 */
using UnityEngine;

public class ActiveTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider collider){
		if(collider.CompareTag("Player")){
			GetComponent<Collider>().enabled = false;
			transform.parent.GetComponent<ObstacleComponent>().ActiveTriggerResult();
		}
	}
	void OnEnable(){
		GetComponent<Collider>().enabled = true;
	}
}
