using UnityEngine;

public class WaterItem : MonoBehaviour
{

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Debug.LogError("接到水壶");
			PlayerControl.self.createAwardSpard();
			PriviVelManager.getInstance().mInf.PlayerGetWater();
			MusicManager.instance.PlayGetWater();
			Destroy(gameObject);
		}
	}
}
