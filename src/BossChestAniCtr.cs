using UnityEngine;

/// <summary>The endless mode's boss reward chest model: rocks while it waits at the side, opens when the player takes it.</summary>
public class BossChestAniCtr : MonoBehaviour
{
    public Animation ChestAni;
    public string RockClip = "rock";
    public string OpenClip = "open";

    public void PlayChestRock()
    {
        ChestAni.wrapMode = WrapMode.Loop;
        ChestAni.Play(RockClip);
    }

    public void PlayChestOpen()
    {
        ChestAni.wrapMode = WrapMode.Once;
        ChestAni.Play(OpenClip);
    }
}
