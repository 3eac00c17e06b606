/*
 * A confirmation dialog that reports its result to the caller through a bool callback. Show opens
 * the panel 1000 above the current top panel, stores the callback and clears the static buy flag.
 * Either button sets the flag and then goes through OnClose, which hides the panel and then calls
 * back. Show relies on instance, which Awake sets, so the panel's object must have woken first.
 */
using System;
using UnityEngine;

public class DialogUI_MonthGift : MonoBehaviour {
    public static DialogUI_MonthGift instance;

    public UILabel textTitle;
    public UILabel textDescribe;
    public UILabel textInfoButton;

    private Action<bool> m_CallBack;

    static bool is_Buy = false;

    void Awake()
    {
        instance = this;
    }

    //事件回调，确认购买为true，取消购买为false
    public static void Show(string _title, string _describe, Action<bool> _callBack)
    {
        UIManager.instance.ShowPanel("DialogUI_MonthGiftPanel", UIManager.instance.GetTopPanelZ() + 1000);
        instance.Refresh(_title, _describe);
        // A null callback leaves the one from an earlier Show in place, and that earlier one is
        // still called on close.
        if(_callBack != null)
        {
            instance.m_CallBack = _callBack;
        }
        is_Buy = false;
    }

    void Refresh(string _title, string _describe)
    {
    }

    public void OnClickBuyBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "特殊用户二次确认界面", "确定按钮", "");
        is_Buy = true;
        OnClose();
    }

    public void OnClickCancelBtn()
    {
        is_Buy = false;
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("DialogUI_MonthGiftPanel", false);
        if (m_CallBack != null)
        {
            m_CallBack(is_Buy);
        }
    }

    public void OnClickInfoButton() 
    {
        if(MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
    
}
