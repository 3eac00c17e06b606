/*
 * Reacts once to the first collider tagged Player after each enable, then acts on the chosen
 * status. The fade types start a fade through LevelLoadFade using fadeTime and delayTime. The end
 * types run a coroutine that ends the matching mode on PlayerControl.self and destroys roadRoot if
 * it is set.
 */
using UnityEngine;
using System.Collections;

public class CaiHongStatusScript : MonoBehaviour 
{
	public enum CaiHongStatus : int{
		CAIHONG_FADE = 0, //彩虹特效类型
		CAIHONG_END = 1,//彩虹结束
		FIFA_FADE,	//世界杯类型
		FIFA_END,	//世界杯结束
	}
	
	public CaiHongStatus status;
	public float fadeTime = 0.5f;
	public float delayTime = 0.0f;
	public GameObject roadRoot;
	
	private bool isTriggerOver = false;
	void OnEnable()
	{
		isTriggerOver = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Player")
			return;
		
		if (isTriggerOver)
			return;
		// The flag is set before acting, so later contacts do nothing until OnEnable clears it
		// again.
		isTriggerOver = true;
		
		switch (status)
		{
			
		case CaiHongStatus.CAIHONG_END:
			StartCoroutine (doCaiHongEnd());
			break;
		case CaiHongStatus.CAIHONG_FADE:
		case CaiHongStatus.FIFA_FADE:
			LevelLoadFade.FadeAndLoadLevel("",Color.white, fadeTime, delayTime);
			break;
		case CaiHongStatus.FIFA_END:
			StartCoroutine(doFIFAEnd());
			break;
		}
	}
	
	IEnumerator doFIFAEnd()
	{
		PlayerControl.self.EndFIFA();
		
		if (roadRoot)
			Destroy(roadRoot);
		yield return 0.01f;
	}
	
	IEnumerator doCaiHongEnd()
	{
		// The rainbow end clears the player's spline controller before ending the mode; the FIFA
		// end skips this step.
		PlayerControl.self.SetSplineController(false, null);
		
		PlayerControl.self.EndCaiHong();
		
		if (roadRoot)
			Destroy(roadRoot);
		
		yield return 0.01f;
	}
}
