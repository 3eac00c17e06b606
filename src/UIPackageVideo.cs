/*
 * Panel that offers a video for a diamond reward: Show records the pay position, clicking logs the
 * pay intent and plays the video, and success closes the panel and grants 10 diamonds.
 */
using UnityEngine;

public class UIPackageVideo : IptvPanel
{
    public static UIPackageVideo instance;

    public const string c_name = "UIPackageVideo";

    private PayPosCustom m_payPos;
	// Use this for initialization
	public void Awake () 
    {
        instance = this;
	}

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        // Kept so that OnClickVideo logs the position the panel was opened from.
        instance.m_payPos = payPos;
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }

    public override void Cancel()
    {
        // The generic cancel path closes the panel the same way as OnClose.
        OnClose();
    }

    public void OnClickVideo()
    {
        LogSender.SaveIntentPayInfo(PayReason.TAG_REASON_ITEM, GameHelper.DIAMOND_PACKAGE_ID, -1, -1, m_payPos);
        GameHelper.ShowDomobVideo(DomobVideoPosType.TAG_POS_FREE_VIP, OnVideoSuccess);
    }

    void OnVideoSuccess()
    {
        OnClose();
        // The reward is granted only in the success callback, after the panel has closed.
        ItemManager.instance.AddItem(ItemID.DIAMOND, 10);
        UIManager.instance.showAlertTip("获得10钻石");
    }
}
