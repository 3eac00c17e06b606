using UnityEngine;
using UnityEngine.UI;

/// <summary>A buff badge of the PK run (attack or defense): its remaining time as a bar and the bonus it adds.</summary>
public class BuffAdd : MonoBehaviour
{
    public Slider m_sliderProgress;
    public Text m_textAdd;

    /// <summary>progress is the part of the buff time left (0..1); add is the bonus, shown as "+add".</summary>
    public void init(float progress, float add)
    {
        gameObject.SetActive(progress > 0);
        m_sliderProgress.value = Mathf.Clamp01(progress);
        m_textAdd.text = "+" + add;
    }
}
