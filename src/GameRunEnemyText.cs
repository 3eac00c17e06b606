/*
 * Shows a number string on its label and replays the animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRunEnemyText : MonoBehaviour
{
    public Text m_text;
    public Animator m_animator;

    public void init(string number)
    {
        m_text.text = number;
        m_animator.Play(0);
    }
}
