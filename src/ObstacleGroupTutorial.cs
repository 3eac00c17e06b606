/*
 * Each time it is enabled, waits one frame and then calls Init on every active ObstacleComponent
 * beneath it.
 */
using UnityEngine;
using System.Collections;

public class ObstacleGroupTutorial : MonoBehaviour {
	void OnEnable(){
		StartCoroutine("InitObstacles");
	}

	IEnumerator InitObstacles(){
		yield return 1;
		ObstacleComponent[] array = GetComponentsInChildren<ObstacleComponent>();
		for(int i = 0; i < array.Length; i++){
			array[i].Init();
		}
	}
}
