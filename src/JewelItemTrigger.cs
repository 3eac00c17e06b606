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

    // Its colour is drawn from JewelManager's table when it shows; the runner's touch counts it
    // there (within the colour's daily limit) and hides it.
    void OnEnable()
    {
        jewelType = JewelManager.instance.GetRandomItem();
        isEnable = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if (!isEnable || !col.gameObject.CompareTag("Player"))
            return;
        isEnable = false;
        JewelManager.instance.AddJewelInGame(jewelType);
        gameObject.SetActive(false);
    }

    Transform tr;
}
