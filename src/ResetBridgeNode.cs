/*
 * One second after Start, moves start1 and start2 onto the world positions of startPos1 and
 * startPos2.
 */
using UnityEngine;
using System.Collections;

public class ResetBridgeNode : MonoBehaviour
{

    public GameObject start1;
    public GameObject start2;
    public Transform startPos1;
    public Transform startPos2;
    void Start()
    {
        StartCoroutine("setPos");
    }

    IEnumerator setPos()
    {
        yield return new WaitForSeconds(1f);
        start1.transform.position = startPos1.position;
        start2.transform.position = startPos2.position;
    }
}
