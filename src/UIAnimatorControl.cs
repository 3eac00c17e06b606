using UnityEngine;

/// <summary>
/// Plays a menu model's animator states: "Select<n>" when role n is picked (turning left or right),
/// "Idle<n>", "Upgrade<n>", "Hurt", and the effects that go with them.
/// </summary>
public class UIAnimatorControl : MonoBehaviour
{
    private Animator m_Animator;
    public GameObject effect;
    public bool showWeapon;

    private Animator animator
    {
        get
        {
            if (m_Animator == null)
            {
                m_Animator = GetComponentInChildren<Animator>();
                if (m_Animator == null) m_Animator = gameObject.AddComponent<Animator>();
            }
            return m_Animator;
        }
    }

    public void PlaySelect(int roleIndex, bool isLeft, bool isSelf, bool withWeapon)
    {
        showWeapon = withWeapon;
        animator.SetBool("isLeft", isLeft);
        animator.Play(isSelf ? "Select" + roleIndex : "Turn" + roleIndex);
    }

    public void PlayIdle(int roleIndex) { animator.Play("Idle" + roleIndex); }
    public void PlayUpgrade(int roleIndex) { animator.Play("Upgrade" + roleIndex); }
    public void PlayCGStartSelectRole() { animator.Play("CGStartSelect"); }
    public void PlayHurt() { animator.Play("Hurt"); }

    public void ShowEffect()
    {
        if (effect != null) effect.SetActive(true);
    }
}
