using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown shown in m_textTime: from the seconds left until endTime when init is called, one
/// tick a second of game time. Each tick shows the time left and reports it (0 when done).
/// </summary>
public class UITimer : MonoBehaviour
{
    public Text m_textTime;

    CallBack_Void m_onFinish;
    CallBack_Void_I m_onTick;
    TypeTimer m_type;
    bool m_hideOnFinish;
    int m_left;

    public void init(CallBack_Void onFinish, CallBack_Void_I onTick, System.DateTime endTime, TypeTimer type, bool hideOnFinish)
    {
        m_onFinish = onFinish;
        m_onTick = onTick;
        m_type = type;
        m_hideOnFinish = hideOnFinish;
        m_left = Mathf.Max(0, Mathf.CeilToInt((float)(endTime - System.DateTime.Now).TotalSeconds));
        CancelInvoke("Tick");
        m_textTime.gameObject.SetActive(true);
        Show();
        if (m_left > 0) InvokeRepeating("Tick", 1f, 1f);
        else Finish();
    }

    void Tick()
    {
        m_left = Mathf.Max(0, m_left - 1);
        Show();
        if (m_left == 0)
        {
            CancelInvoke("Tick");
            Finish();
        }
    }

    void Show()
    {
        m_textTime.text = Format(m_left);
        if (m_onTick != null) m_onTick(m_left);
    }

    void Finish()
    {
        if (m_hideOnFinish) m_textTime.gameObject.SetActive(false);
        if (m_onFinish != null) m_onFinish();
    }

    string Format(int seconds)
    {
        switch (m_type)
        {
            case TypeTimer.Seconds: return seconds.ToString();
            case TypeTimer.Minuts_Seconds: return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
            default: return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }
    }

    public void RefreshTime(string text)
    {
        m_textTime.text = text;
    }
}
