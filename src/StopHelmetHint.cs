/*
 * Stops the helmet hint when any collider enters, without checking its tag.
 */
using UnityEngine;

public class StopHelmetHint : MonoBehaviour {

    public void OnTriggerEnter(Collider other)
    {
        if (PriviVelManager.getInstance().mInf != null)
            PriviVelManager.getInstance().mInf.StopHelmetHint();
    }
}
