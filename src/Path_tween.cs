/*
 * Moves targetObj along a chain of transforms with iTween and linear easing: at a set speed, over
 * a set duration, or over one second along a path the caller passes in. One variant can destroy
 * this object two seconds after the move completes, and the gizmo draws the path in the scene
 * view.
 */
using UnityEngine;
using System.Collections;

public class Path_tween: MonoBehaviour
{
	public Transform[] paths;
	public GameObject targetObj;
	public float speed=1;

	void OnDrawGizmos()
	{
		iTween.DrawLine(paths,Color.yellow);
		iTween.DrawPath(paths,Color.red);
	}


	public void startPath()
	{
		Hashtable pathHash = new Hashtable();
		pathHash.Add("path",paths);
		pathHash.Add("easeType",iTween.EaseType.linear);
		// Speed fixes the rate of travel, so the total time depends on path length;
		// startPathDuration fixes the time instead.
		pathHash.Add("speed",speed);
		pathHash.Add("movetopath",false);
		pathHash.Add("orienttopath",false);
		iTween.MoveTo(targetObj,pathHash);
	}

	public void startPathDuration(float time)
	{
		Hashtable pathHash = new Hashtable();
		pathHash.Add("path",paths);
		pathHash.Add("easeType",iTween.EaseType.linear);
		pathHash.Add("time",time);
		pathHash.Add("movetopath",false);
		pathHash.Add("orienttopath",false);
		iTween.MoveTo(targetObj,pathHash);
	}

	public void startCustomPath(Transform[] path_custom)
	{
		Hashtable pathHash = new Hashtable();
		pathHash.Add("path",path_custom);
		pathHash.Add("easeType",iTween.EaseType.linear);
		pathHash.Add("time",1);
		pathHash.Add("movetopath",false);
		pathHash.Add("loopType","none");
		pathHash.Add("orienttopath",false);
		iTween.MoveTo(targetObj,pathHash);
	}

	public void StartCustomPathWithFun(Transform[] path_custom,bool is_Disappeared=false)
	{
		Hashtable pathHash = new Hashtable();
		pathHash.Add("path",path_custom);
		pathHash.Add("easeType",iTween.EaseType.linear);
		pathHash.Add("time",1);
		pathHash.Add("movetopath",false);
		pathHash.Add("loopType","none");
		pathHash.Add("orienttopath",false);

		// iTween calls destroyObj on this object, not on targetObj, and passes is_Disappeared to
		// it; the string must match the method name below.
		pathHash.Add("oncomplete","destroyObj");
		pathHash.Add("oncompleteparams",is_Disappeared);
		pathHash.Add("oncompletetarget",gameObject);
		iTween.MoveTo(targetObj,pathHash);
	}

	void destroyObj(bool isDisappeared)
	{
		if(isDisappeared)
		{
			StartCoroutine(destroyObjDelay(2));
		}

	}

	/// <summary>
	/// Destroys this component's own GameObject, which may be a different object from targetObj.
	/// </summary>
	IEnumerator destroyObjDelay(float time)
	{
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
