/*
 * Forwards itemId to PlayerControl.self.ReachItems when a collider tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class ReachItem : MonoBehaviour
{
    public int itemId;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerControl.self.ReachItems(itemId);
        }
    }
}
