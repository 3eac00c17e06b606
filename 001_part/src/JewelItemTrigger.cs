using UnityEngine;

public class JewelItemTrigger : MonoBehaviour {

    public int dropProb = 100;
    JewelType jewelType = JewelType.NONE;

    public GameObject jewelModel;

    bool isEnable = false;
    Vector3 playerAngle = Vector3.zero;
    Material mat = null;

	// Use this for initialization
	void Awake ()
    {
        // Caches the transform once so per-frame code avoids the property lookup.
        tr = transform;
	}

    Transform tr;
}
