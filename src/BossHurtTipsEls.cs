using UnityEngine;

/// <summary>A "-damage" text over the boss that rises and hides; reused once hidden (IsAvailable).</summary>
public class BossHurtTipsEls : RisingTip
{
    public UILabel HurtLbl;

    public BossHurtTipsEls() { RiseDistance = 60f; }

    public bool IsAvailable { get { return Hidden; } }

    public void Show(int hurtNum, Vector3 pos)
    {
        Rise(HurtLbl, "-" + hurtNum, pos);
    }
}
