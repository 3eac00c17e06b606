using UnityEngine;
using UnityEngine.UI;

/// <summary>The rising "+N" of a fighting-value gain: shown for a moment, then hidden.</summary>
public class UITextAdd : MonoBehaviour
{
    public Text m_text;
    public float m_showTime = 1.5f;

    private CallBack_Void m_onFinish;

    /// <summary>The popup waits hidden until a gain shows it.</summary>
    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void init(int number, CallBack_Void onFinish)
    {
        m_onFinish = onFinish;
        m_text.text = "战力+" + number;
        CancelInvoke("Finish");
        Invoke("Finish", m_showTime);
    }

    void Finish()
    {
        gameObject.SetActive(false);
        if (m_onFinish != null) m_onFinish();
    }
}
