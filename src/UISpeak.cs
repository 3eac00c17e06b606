using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The guide's speech bubble of the PK tutorial: shows speech speakID and plays its voice soundID (-1: none);
/// confirming (true) or backing out (false) closes it and answers the callback.
/// </summary>
public class UISpeak : IptvPanel
{
    public static UISpeak instance;
    public const string c_name = "UISpeak";

    public Text m_textSpeak;
    CallBack_Void_B m_callback;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int speakID, CallBack_Void_B callback, int soundID = -1)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.m_callback = callback;
        instance.m_textSpeak.text = speakID.ToString();
        if (soundID >= 0) MusicManager.instance.PlaySpeak(soundID);
    }

    public void OnClickOK()
    {
        Close(true);
    }

    public override bool OnPressedConfirm()
    {
        OnClickOK();
        return true;
    }

    public override void Cancel()
    {
        Close(false);
    }

    void Close(bool isOK)
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        CallBack_Void_B callback = m_callback;
        m_callback = null;
        if (callback != null) callback(isOK);
    }
}
