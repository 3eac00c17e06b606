/*
 * An IptvPanel that offers one purchase and reports the outcome once. Show opens it and resets the
 * paid flag. The buy button runs the payment and closes the panel only on success. OnClose hides
 * the panel and passes the paid flag to the callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The end-of-level offer of one item (role, pet, wing or equipment); the callback gets whether it was bought.</summary>
public class UIGameEndBuy : IptvPanel
{
    public static UIGameEndBuy instance;
    public const string c_name = "UIGameEndBuy";

    public Text m_textName;
    IPayData m_payData;
    CallBack_Void_B m_callback;
    bool m_paid;

    void Awake()
    {
        instance = this;
    }

    /// <summary>With no item to offer the callback is answered false at once.</summary>
    public static void Show(IPayData payData, CallBack_Void_B callback)
    {
        if (payData == null)
        {
            if (callback != null) callback(false);
            return;
        }
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.m_payData = payData;
        instance.m_callback = callback;
        instance.m_paid = false;
        instance.m_textName.text = payData.Iitem.name;
    }

    public void OnClickBuy()
    {
        MusicManager.instance.PlayButtonClick();
        // An item the player already has is paid for as an upgrade; otherwise the payment is an
        // unlock.
        DealReason reason = m_payData.isGet() ? DealReason.Upgrade : DealReason.Unlock;
        GameHelper.dealPay(m_payData, reason, PayPosCustom.NULL, (bool result) =>
        {
            m_paid = result;
            if (result) OnClose();
        });
    }

    public override bool OnPressedConfirm()
    {
        OnClickBuy();
        return true;
    }

    public override void Cancel()
    {
        OnClose();
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        // The callback is taken and cleared before it is called, so a second OnClose, such as a
        // Cancel after a close, doesn't report again.
        CallBack_Void_B callback = m_callback;
        m_callback = null;
        if (callback != null) callback(m_paid);
    }
}
