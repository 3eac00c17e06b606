using UnityEngine;

/// <summary>The flyer the runner rides in a flight: it turns with the runner's shifts and falls off at the end.</summary>
public class FlyerControl : MonoBehaviour
{
    public string fallOffClip = "FallOff";
    public string turnLeftClip = "TurnLeft";
    public string turnRightClip = "TurnRight";
    private Animation ani;

    void Awake()
    {
        ani = GetComponentInChildren<Animation>();
    }

    public void PlayFallOff()
    {
        if (ani != null && !ani.IsPlaying(fallOffClip)) ani.Play(fallOffClip);
    }

    void TurnLeft()
    {
        if (ani != null) ani.CrossFade(turnLeftClip);
    }

    void TurnRight()
    {
        if (ani != null) ani.CrossFade(turnRightClip);
    }
}
