/*
 * Tells MapManager to end the tutorial when the player enters.
 */
using UnityEngine;

public class TutorialEnd : MonoBehaviour
{

	void OnTriggerEnter (Collider collider)
	{
		if (collider.CompareTag("Player"))
		{
			MapManager.Instance.EndTutorial();
		}
	}
}
