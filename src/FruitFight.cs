/*
 * Keeps a static self reference set in Awake, a defeated-players count, and path objects with a
 * pathType selector; Update advances an elapsed-time counter.
 */
using UnityEngine;

public class FruitFight : MonoBehaviour {
	public static FruitFight self;

	public bool isFruitFightActived = false;
	float time = 0;
	float throwCD = 0f;
	
	private enum activityFruits{
		strawberry,
		pineapple,
		orange
	}

	public int PlayersDefeated = 0;

	void Awake(){
		self = this;

	}

	void Update(){
		if(time>=throwCD )
		{
		}
		
		time+=Time.deltaTime;
	}
	
	public GameObject[] paths;
	private GameObject path;
	public pathType path_type;

	public enum pathType {
		toHealthBar,
		toOpponent,
		toScoreBar,
		toHongBaoBtn
	}
}
