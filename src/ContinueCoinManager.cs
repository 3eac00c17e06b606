/*
 * Keeps a shared coin-streak state. While a game runs and the streak flag is set, time builds up,
 * and once it passes stopContinueTime the timer, music index and flag are all reset.
 */
using UnityEngine;

public class ContinueCoinManager : MonoBehaviour {

	public static ContinueCoinManager instance;

	[HideInInspector]
	public bool isContinueCoin = false;
	[HideInInspector]
	public int musicIndex = 0;
	[HideInInspector]
	public float time = 0f;

	public float stopContinueTime = 1f;

	public void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Master.gameState == GameState.Gaming)
		{
			if(isContinueCoin)
			{
				time += Time.deltaTime;
			}
			if(time > stopContinueTime)
			{
				time = 0f;
				musicIndex = 0;
				isContinueCoin = false;
			}
		}
	}
	

}
