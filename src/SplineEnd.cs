/*
 * Any collider entering this trigger sets the player's rotation to this object's rotation.
 */
using UnityEngine;

public class SplineEnd : MonoBehaviour {

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    void OnTriggerEnter()
    {
        PlayerControl.self.transform.rotation = transform.rotation;
    }
}
