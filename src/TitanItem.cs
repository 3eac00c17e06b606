/*
 * Starts Titan mode on the player every time an object tagged Player enters its trigger.
 */
using UnityEngine;

public class TitanItem : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerControl.self.StartTitan();
        }
    }
}
