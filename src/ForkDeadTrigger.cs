/*
 * On player contact, passes PlayerControl.ForkHurt a callback that restarts the player on one of
 * the splines, picked at random; splines must not be empty.
 */
using UnityEngine;

public class ForkDeadTrigger : MonoBehaviour {

	public StartSpline[] splines;

	void OnTriggerEnter(Collider collider){
		if(collider.CompareTag("Player")){
			PlayerControl.self.ForkHurt(Resurrection);
		}
	}

	void Resurrection(){
		StartSpline spline = splines[Random.Range(0, splines.Length)];
		spline.TriggerResult();
	}
}
