/*
 * On each enable, waits waitTime seconds, shows cardParticle, waits again, then hides it; with
 * waitTime 2 the particle is visible from second 2 to second 4.
 */
using UnityEngine;
using System.Collections;

public class PushItemUI : MonoBehaviour {

    public GameObject cardParticle;
    public float waitTime = 2;
    void OnEnable()
    {
        StartCoroutine("ShowParticle");
    }

    IEnumerator ShowParticle()
    {
        yield return new WaitForSeconds(waitTime);
        cardParticle.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        cardParticle.SetActive(false);
    }


}
