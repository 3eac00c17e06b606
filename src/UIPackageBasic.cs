using UnityEngine;

/// <summary>
/// The base of the gift-package panels (UIPackageRole, UIPackageWing): the package is an item bought
/// with money through billing; closing the panel (or a purchase, when closeOnPaid) hides it and tells
/// the caller whether it was bought.
/// </summary>
public class UIPackageBasic : IptvPanel
{
    protected PayPosCustom m_payPos;
    protected int m_packageId;
    protected string m_panelName;
    protected CallBack_Void_B m_callback;
    protected bool m_closeOnPaid;
    protected bool m_showResultTip;
    bool m_paid;

    public void init(PayPosCustom payPos, int packageId, string panelName, CallBack_Void_B callback, bool closeOnPaid, bool showResultTip)
    {
        m_payPos = payPos;
        m_packageId = packageId;
        m_panelName = panelName;
        m_callback = callback;
        m_closeOnPaid = closeOnPaid;
        m_showResultTip = showResultTip;
        m_paid = false;
    }

    public void OnClickBuy()
    {
        MusicManager.instance.PlayButtonClick();
        PaymentManager.instance.StartBuyItem(-1, m_packageId, 1, (bool result, int chargeId, int count) =>
        {
            m_paid = result;
            if (m_showResultTip) UIManager.instance.showAlertTip(result ? "购买成功" : "购买失败");
            if (result && m_closeOnPaid) OnClose();
        });
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, m_panelName);
        CallBack_Void_B callback = m_callback;
        m_callback = null;
        if (callback != null) callback(m_paid);
    }

    public override void Cancel()
    {
        OnClose();
    }
}
