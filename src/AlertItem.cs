/*
 * Floating tip: showTip stores the text and starts a coroutine that fades the label in while
 * sliding it up, holds it for 1.5 s, then fades it out higher up and destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class AlertItem : MonoBehaviour 
{

	private string tipStr="";
	private UILabel tipLabel;

	void  Awake() {
		tipLabel = gameObject.GetComponent<UILabel>();
	}

	public void showTip(string tips){
		this.tipStr = tips;
		StartCoroutine ("startAnim");
	}

	IEnumerator startAnim(){
		tipLabel.text =tipStr;
		tipLabel.alpha=0;
		tipLabel.transform.localPosition = new Vector3(0,100,-500);
		TweenPosition.Begin(this.gameObject,0.3f,new Vector3(0,250,-500));
		TweenAlpha.Begin(this.gameObject,0.3f,1);
		yield return new WaitForSeconds(1.5f);
		TweenPosition.Begin(this.gameObject,0.3f,new Vector3(0,400,-500));
		TweenAlpha.Begin(this.gameObject,0.3f,0);
		yield return new WaitForSeconds(0.3f);
		// The item removes itself, so each instance shows exactly one tip.
		GameObject.Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
