/*
 * Loops between two idle clips: each cycle picks one at random, cross-fades to it, and waits for
 * its length before the next pick.
 */
using UnityEngine;
using System.Collections;

public class RandomAniControl : MonoBehaviour {
	
    public string ani1 = "Idle1";
	public string ani2 = "Idle2";
	private bool isPlayAnim = false;
	private Animation ani;
	// Update is called once per frame
	void Update () {
        // isPlayAnim stays true for the whole wait, so only one PlayAnim coroutine runs at a time.
        if (!isPlayAnim)
        {
            isPlayAnim = true;
            if (ani == null)
            {
                ani = GetComponent<Animation>();
            }
            StartCoroutine("PlayAnim");
        }
	}
	
	IEnumerator PlayAnim()
    {
        // Range(0, 100) yields 0 to 99, so 30 of the 100 values pick ani1, a 30% chance.
        if (Random.Range(0, 100) < 30)
        {
			ani.CrossFade(ani1);
			yield return new WaitForSeconds(ani[ani1].length);
			isPlayAnim = false;
		}
        else
        {
			ani.CrossFade(ani2);
			yield return new WaitForSeconds(ani[ani2].length);
			isPlayAnim = false;
		}
	}
}
