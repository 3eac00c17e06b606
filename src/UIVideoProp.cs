/*
 * An IptvPanel that asks the player to watch a video for a prop. OK closes the panel and plays the
 * video, and only a video that reports success runs onSuccess; a failed result shows a tip
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Asks whether to watch a video for a prop; the prop is given (onSuccess) only when the video was watched.</summary>
public class UIVideoProp : IptvPanel
{
    public static UIVideoProp instance;
    public const string c_name = "UIVideoProp";

    public Text m_textTip;
    CallBack_Void m_onSuccess;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string text, CallBack_Void onSuccess)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.m_textTip.text = text;
        instance.m_onSuccess = onSuccess;
    }

    public void OnClickOK()
    {
        // The callback is copied to a local first because OnClose clears the field before the
        // video result arrives.
        CallBack_Void onSuccess = m_onSuccess;
        OnClose();
        GMGSDKAssist.AndroidPlayVideo(0, (bool result) =>
        {
            if (!result) UIManager.instance.showAlertTip("视频未准备好");
            else if (onSuccess != null) onSuccess();
        });
    }

    public override bool OnPressedConfirm()
    {
        OnClickOK();
        return true;
    }

    public override void Cancel()
    {
        OnClose();
    }

    public void OnClose()
    {
        m_onSuccess = null;
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }
}
