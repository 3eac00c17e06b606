using UnityEngine;

/// <summary>A bounce pad (tag HighJump): the runner who hits it is thrown up in a high jump.</summary>
public class HighJumpItem : MonoBehaviour
{
    public float upSpeed = 30f;
    public float gravity = 40f;
    public string activeClip = "Active";

    public void DoAction()
    {
        Animation ani = GetComponentInChildren<Animation>();
        if (ani != null) ani.Play(activeClip);
        PlayerControl.self.StartHighJump(upSpeed, gravity);
    }
}
