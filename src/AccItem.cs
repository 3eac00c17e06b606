/*
 * Trigger pickup that, when a Player-tagged collider enters, starts the player's speed boost with
 * accSpeed and accTime and plays sprint music if a music manager exists.
 */
using UnityEngine;

/// <summary>
/// 加速道具，角色碰到该道具，角色会发生一定倍数的速度，从而加速一段时间
/// </summary>
public class AccItem : MonoBehaviour {
	// 加速持续时间
    public float accTime = 2.0f;
	// 加速倍数
    public float accSpeed = 3f;

	// 角色碰撞
	void OnTriggerEnter(Collider other )
	{
		if(other.CompareTag("Player"))
		{
            PlayerControl.self.StartAcc(accSpeed,accTime);
            if (MusicManager.instance) MusicManager.instance.PlaySprintMusic();
		}
	}
}
