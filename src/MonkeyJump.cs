using UnityEngine;

/// <summary>A monkey launch pad: while the runner is on it, a jump is the launch jump.</summary>
public class MonkeyJump : MonoBehaviour
{
    public static bool isReady;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) isReady = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) isReady = false;
    }

    void OnDisable()
    {
        isReady = false;
    }
}
