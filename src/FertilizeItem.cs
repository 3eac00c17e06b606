/*
 * One-shot pickup: player contact plays an effect, notifies mInf and a sound, then destroys
 * itself.
 */
using UnityEngine;

public class FertilizeItem : MonoBehaviour
{

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{

			DortanorLog.Error("接到化肥");
			PlayerControl.self.createAwardSpard();
			PriviVelManager.getInstance().mInf.PlayerGetFertilize();
			MusicManager.instance.PlayGetFertilize();
			Destroy(gameObject);
		}
	}
}
