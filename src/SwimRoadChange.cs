/*
 * On player contact, switches swimming-lane mode on or off in PlayerControl, depending on whether
 * type is 进入 or 离开.
 */
using UnityEngine;

public class SwimRoadChange : MonoBehaviour {

	public SwimRoadType type;

	public enum SwimRoadType
	{
		进入,
		离开
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player"))
		{
			//开始游泳道
			if(type == SwimRoadType.进入){
				PlayerControl.self.StartSwimRoadMode(); 
			}else{
				PlayerControl.self.ExitSwimRoadMode(); 
			}
		}
	}
}
