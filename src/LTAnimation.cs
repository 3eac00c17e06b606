using UnityEngine;

/// <summary>A panel part's intro animation: shows the object and plays its intro clip (from the start, or at its end when skipped).</summary>
public class LTAnimation : MonoBehaviour
{
    public Animation Ani;
    public string IntroClip = "intro";

    public void startIntro(bool skip)
    {
        gameObject.SetActive(true);
        Ani.Play(IntroClip);
        if (skip) Ani[IntroClip].normalizedTime = 1f;
    }
}
