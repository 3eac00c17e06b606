using UnityEngine;
using UnityEngine.UI;

/// <summary>The combo counter of the run: shows the count and hides itself m_durationMax seconds after the last hit.</summary>
public class ComBo : MonoBehaviour
{
    public Text m_textCombo;
    public float m_durationMax = 2f;
    float m_duration;

    public void init(int comboTime)
    {
        gameObject.SetActive(true);
        m_textCombo.text = comboTime.ToString();
        m_duration = m_durationMax;
    }

    public float getDurationMax()
    {
        return m_durationMax;
    }

    void Update()
    {
        m_duration -= Time.deltaTime;
        if (m_duration <= 0) gameObject.SetActive(false);
    }
}
