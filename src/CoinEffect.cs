/*
 * Finds the longest duration among its particle systems. After that time on each enable, it sets
 * the object's active state to isActive, hands the object back to the player control and destroys
 * it if isDestory is set.
 */
using UnityEngine;

public class CoinEffect : MonoBehaviour {
	private float totalTime = 0f;
	
	public bool isActive = false;
	public bool isDestory = false;
	public ParticleSystem[] ps;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < ps.Length; ++i) {
			if(ps[i].duration > totalTime)
			{
				totalTime = ps[i].duration;
			}
		}
	}
	
	void OnEnable()
	{
		// A zero total means Start has not run yet, so the durations are measured here before the
		// timer is set.
		if (totalTime == 0f) Start ();
		Invoke("End", totalTime);
	}
	
	void End()
	{
		gameObject.SetActive(isActive);
		PlayerControl.self.ReleaseAwardSpard(gameObject);
		if(isDestory)
		{
			Destroy(gameObject);
		}
	}
}
