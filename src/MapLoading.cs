/*
 * Keeps a static self reference set in Awake, plus loading settings: six name strings, counters
 * and a wait time.
 */
using UnityEngine;

public class MapLoading : MonoBehaviour {
	public static MapLoading self;
	public int wawaNum = 6;
	public int num = 0;
	public float waitTime=0.04f;

	float time = 0;

	void Awake(){
		self = this;
	}

	public string [] names = new string[]{"loading1","loading2","loading3","loading4","loading5","loading6"};

	public void SetProgress(float p){

	}
}
