/*
 * Trips the player whenever an object tagged Player enters this trigger.
 */
using UnityEngine;

public class TripObstacle: MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			PlayerControl.self.TripByObstacle();
		}
	}
}
