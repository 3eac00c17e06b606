using UnityEngine;

/// <summary>The daily reward chest model: closed, ready to open (its open animation), or opened.</summary>
public class DailyChestAniCtr : MonoBehaviour
{
    public Animation ChestAni;
    public GameObject ReadyEffect;
    public string OpenClip = "open";
    public string OpenedClip = "opened";

    public void PlayOpen()
    {
        ReadyEffect.SetActive(true);
        ChestAni.Play(OpenClip);
    }

    public void SetOpenedState()
    {
        ReadyEffect.SetActive(false);
        ChestAni.Play(OpenedClip);
    }
}
