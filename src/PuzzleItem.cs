/*
 * A pickup that, on touching the player, plays the award effect and the box animation, then
 * destroys itself; normalObj is forced active on load.
 */
using UnityEngine;

public class PuzzleItem : MonoBehaviour {
    public GameObject normalObj;
    public GameObject FIFAObj;

    GameObject curObj;

	void Awake () {
        normalObj.SetActive(true);
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            PlayerControl.self.createAwardSpard();
            if (PriviVelManager.getInstance().mInf != null)
                PriviVelManager.getInstance().mInf.PlayBoxAni();
            Destroy(gameObject);
        }
    }
}
