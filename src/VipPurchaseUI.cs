/*
 * VIP purchase confirmation. Show prices the VIP tier for the current level, or level 1 when there
 * is none. On close, the panel reports to the caller's callback whether a buy succeeded.
 */
using UnityEngine;

public class VipPurchaseUI : IptvPanel
{
    public static VipPurchaseUI instance;

    public PayPriceHelper m_Price;

    VipData cur_VipData;
    private CallBack_Void_B m_CallBack;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string _fromPage, CallBack_Void_B _callBack)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/VipPurchaseUI");
        instance.Refresh();
        if(_callBack != null)
        {
            // A null argument keeps any callback stored earlier.
            instance.m_CallBack = _callBack;
        }
        instance.m_FromPage = _fromPage;
    }


    private bool Is_BuySuccess = false;
   
    void Refresh()
    {
        cur_VipData = VipManager.instance.GetVipDataByLevel(VipManager.instance.m_VipLevel > 0 ? VipManager.instance.m_VipLevel : 1);
        m_Price.SetPrice(cur_VipData.getPayConfigIDUnlock());
    }

    public void OnClose()
    {
        if (m_CallBack != null)
        {
            // Receives true only after OnBuySuccess has run.
            m_CallBack(Is_BuySuccess);
        }

        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/VipPurchaseUI", true);
    }


    string m_FromPage = "";
    public void OnClickBuy()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "VIP确认界面", "购买VIP按钮", m_FromPage ?? "");
        // On success, OnBuySuccess sets the flag and closes the panel, so the callback sees true.
        GameHelper.dealPay(cur_VipData, DealReason.BUY, PayPosCustom.POS_EXCHANGE, OnBuySuccess, 100);
    }

    void OnBuySuccess()
    {
        Is_BuySuccess = true;
        OnClose();
    }
}
