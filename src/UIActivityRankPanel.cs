using UnityEngine;

/// <summary>The ranking of the activity; the callback hears true when it closes.</summary>
public class UIActivityRankPanel : MonoBehaviour
{
    public const string Name = "UIActivityRankPanel";
    public static UIActivityRankPanel instance;
    CallBack_Void_B m_Callback;

    void Awake()
    {
        instance = this;
    }

    public static void Show(CallBack_Void_B callback, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.m_Callback = callback;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
        if (m_Callback != null) m_Callback(true);
    }
}
