using UnityEngine;

public class SnowManItem : MonoBehaviour
{

	void OnTriggerEnter(Collider other)
	{
		// Player contact grants the snowman reward and removes the pickup.
		if(other.tag == "Player")
		{
			Debug.LogError("接到雪人");
			PlayerControl.self.createAwardSpard();
			PriviVelManager.getInstance().mInf.PlayerGetSnowMan();
			MusicManager.instance.PlayGetSnowMan();
			Destroy(gameObject);
		}
	}
}
