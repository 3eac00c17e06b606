/*
 * When a collider tagged Player enters this trigger, it reports obstacleId to the PlayerControl
 * singleton's AvoidObstacles.
 */
using UnityEngine;

public class AvoidObstacle : MonoBehaviour
{
	/// <summary>
	/// obstacle id
	/// </summary>
	public int obstacleId;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
			PlayerControl.self.AvoidObstacles(obstacleId);
        }
    }
}
