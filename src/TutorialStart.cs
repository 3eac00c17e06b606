/*
 * On player contact, sets either GameUI's swimming-guide flag or MapManager's rope-tutorial flag,
 * chosen by type.
 */
using UnityEngine;

public class TutorialStart : MonoBehaviour
{
	
	public TutorialType type;
	
	public enum TutorialType
	{
		游泳教学,
		荡绳子教学
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if (collider.CompareTag("Player"))
		{
			if(type == TutorialType.游泳教学){
				GameUI.Is_Swim_Guide = true;
			}else if(type == TutorialType.荡绳子教学){
				MapManager.Instance.isRunRopeTutorial = true;
			}
		}
	}
}
