/*
 * Destroys its entire game object whenever this component gets disabled.
 */
using UnityEngine;

public class OnDisableDestroy : MonoBehaviour {
	void OnDisable ()
	{
		Destroy(gameObject);
	}
}
