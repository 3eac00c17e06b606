/*
 * Keeps a static instance set in Awake; ShowSnowFlake routes through that instance to RefreshShow.
 */
using UnityEngine;

public class SnowFlakeControl : MonoBehaviour {
    public static SnowFlakeControl instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowSnowFlake()
    {
        instance.RefreshShow();
    }

    void RefreshShow()
    {

    }
}
