/*
 * A pickup that, when the Player-tagged collider enters, reports its PropType through mInf if mInf
 * exists and then destroys itself.
 */
using UnityEngine;

public class Prop : MonoBehaviour {

	public PropType type;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
        {
            if (PriviVelManager.getInstance().mInf != null)
                PriviVelManager.getInstance().mInf.GetProp(type);
            Destroy(gameObject);
        }
	}
}
