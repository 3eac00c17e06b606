using UnityEngine;

/// <summary>A floating hit text over the beast.</summary>
public class AttackTipsLabel : MonoBehaviour
{
    public UILabel Label;
}
