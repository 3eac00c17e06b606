/*
 * Switches the global game mode and straightens the player's role when the player enters this
 * trigger.
 */
using UnityEngine;

public class ChangeGameMode : MonoBehaviour
{
	public GameMode mode;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Debug.LogError("ChangeGameMode:"+mode);
			Master.gameMode = mode;
			PlayerControl.self.role.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
}
