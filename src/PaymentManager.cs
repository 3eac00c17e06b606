using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Purchases with money: the charge table (Resources/ChargeConfig), the billing SDK (paymentSdk, which the
/// SDK boot hands over) and the answer that comes back through JavaInterface.handleResult. A paid charge
/// grants its item and is counted (saved); an unpaid one grants nothing and the player is told.
/// </summary>
public class PaymentManager : MonoBehaviour
{
    public const string ConfigName = "ChargeConfig";
    public static PaymentManager instance;

    public IPay paymentSdk;

    private List<chargeConfig> m_Charges = new List<chargeConfig>();
    private ChargeItem m_NearChargeItem;
    private ChargeItemContent m_NearChargeItemContent;

    private int m_PendingChargeId = -1;
    private int m_PendingRequestCode = -1;
    private CallBack_Void_BII m_PendingCallBack;

    void Awake()
    {
        instance = this;
        FileUtil.loadConfig(ConfigName, ref m_Charges, null, false);
    }

    public chargeConfig getChargeItem(int chargeId)
    {
        return m_Charges.Find(c => c.chargeId == chargeId);
    }

    public chargeConfig getChargeConfig(ChargeType type, int itemId, int nums)
    {
        return m_Charges.Find(c => c.type == type && c.itemId == itemId && c.nums == nums);
    }

    public ChargeItem FindChargeItemByTag(string tag)
    {
        List<chargeConfig> rows = m_Charges.FindAll(c => c.tag == tag);
        if (rows.Count == 0) return null;
        ChargeItem item = new ChargeItem { tag = tag };
        foreach (chargeConfig c in rows)
        {
            item.content.Add(new ChargeItemContent { chargeId = c.chargeId, itemId = c.itemId, nums = c.nums });
        }
        return item;
    }

    /// <summary>The charge that the last StartBuyItem chose, as its tag group.</summary>
    public ChargeItem getNearChargeItem() { return m_NearChargeItem; }

    public ChargeItemContent getNearChargeItemContent() { return m_NearChargeItemContent; }

    /// <summary>
    /// Buys at least nums of the item with money: the smallest plain charge that grants that many (else
    /// the largest), after the player confirms it (request code 100 asks nothing). The answer comes to
    /// onResult (paid, charge id, count granted).
    /// </summary>
    public void StartBuyItem(int requestCode, int itemId, int nums, CallBack_Void_BII onResult = null)
    {
        chargeConfig best = null;
        foreach (chargeConfig c in m_Charges)
        {
            if (c.itemId != itemId || c.type != ChargeType.NORMAL || c.tag != "") continue;
            bool enough = c.nums >= nums;
            if (best == null || (enough && (best.nums < nums || c.nums < best.nums)) || (!enough && best.nums < nums && c.nums > best.nums))
                best = c;
        }
        if (best == null)
        {
            m_NearChargeItem = null;
            m_NearChargeItemContent = null;
            UIManager.instance.showAlertTip("暂无可购买的商品");
            if (onResult != null) onResult(false, -1, 0);
            return;
        }
        m_NearChargeItemContent = new ChargeItemContent { chargeId = best.chargeId, itemId = best.itemId, nums = best.nums };
        m_NearChargeItem = new ChargeItem { tag = best.tag };
        m_NearChargeItem.content.Add(m_NearChargeItemContent);
        int chargeId = best.chargeId;
        new OnPaymentCallBackImpl().ShowConfirm(requestCode, chargeId, new ConfirmListener(
            () => StartPayment(chargeId, requestCode, onResult),
            () => { if (onResult != null) onResult(false, chargeId, 0); }), "是否花费" + best.money + "元购买" + best.desc + "?");
    }

    /// <summary>Starts the charge when the player confirms the prompt, answers unpaid when he cancels.</summary>
    private class ConfirmListener : OnConfirmPaymentListener
    {
        private readonly Action m_Confirm;
        private readonly Action m_Cancel;
        public ConfirmListener(Action confirm, Action cancel) { m_Confirm = confirm; m_Cancel = cancel; }
        public void OnConfirm() { m_Confirm(); }
        public void OnCancel() { m_Cancel(); }
    }

    public void StartBuyItem(int requestCode, ItemID itemId, int nums, CallBack_Void_BII onResult = null)
    {
        StartBuyItem(requestCode, (int)itemId, nums, onResult);
    }

    /// <summary>Buys the charge of the tag group: the one that grants nums, else its first.</summary>
    public void StartPayByTag(int requestCode, string tag, int nums, CallBack_Void_BII onResult)
    {
        ChargeItem item = FindChargeItemByTag(tag);
        if (item == null)
        {
            UIManager.instance.showAlertTip("暂无可购买的商品");
            if (onResult != null) onResult(false, -1, 0);
            return;
        }
        ChargeItemContent content = item.content.Find(c => c.nums == nums) ?? item.content[0];
        StartPayment(content.chargeId, requestCode, onResult);
    }

    public void StartPayment(int chargeId)
    {
        StartPayment(chargeId, -1, null);
    }

    /// <summary>Hands the charge to the billing SDK; its answer comes back through JavaInterface.</summary>
    public void StartPayment(int chargeId, int requestCode, CallBack_Void_BII onResult)
    {
        if (getChargeItem(chargeId) == null || paymentSdk == null)
        {
            UIManager.instance.showAlertTip("支付暂不可用");
            if (onResult != null) onResult(false, chargeId, 0);
            return;
        }
        m_PendingChargeId = chargeId;
        m_PendingRequestCode = requestCode;
        m_PendingCallBack = onResult;
        paymentSdk.startPayment(chargeId);
    }

    /// <summary>The billing answer for the pending charge (from JavaInterface.handleResult).</summary>
    public void OnPaymentResult(bool paid)
    {
        chargeConfig charge = getChargeItem(m_PendingChargeId);
        CallBack_Void_BII callBack = m_PendingCallBack;
        m_PendingChargeId = -1;
        m_PendingCallBack = null;
        if (charge == null) return;
        int granted = 0;
        if (paid)
        {
            PlayerUtils.Save(SuccessKey(charge.chargeId), GetPaySuccessTimes(charge.chargeId) + 1);
            PlayerUtils.Save("pay_success_count", getChargeCount() + 1);
            string today = DateTime.Now.ToString("yyyyMMdd");
            int todayMoney = PlayerUtils.GetString("pay_today") == today ? PlayerUtils.GetInt("pay_today_money") : 0;
            PlayerUtils.Save("pay_today", today);
            PlayerUtils.Save("pay_today_money", todayMoney + charge.money);
            if (charge.itemId > 0 && charge.nums > 0)
            {
                ItemManager.instance.AddItem(charge.itemId, charge.nums);
                granted = charge.nums;
            }
            UIManager.instance.showAlertTip("支付成功");
        }
        else
        {
            UIManager.instance.showAlertTip("支付未完成，未扣款");
        }
        if (callBack != null) callBack(paid, charge.chargeId, granted);
    }

    private static string SuccessKey(int chargeId) { return "pay_success_" + chargeId; }

    public int GetPaySuccessTimes(int chargeId)
    {
        return PlayerUtils.GetInt(SuccessKey(chargeId), 0);
    }

    /// <summary>How many charges the player has paid in all.</summary>
    /// <summary>How far the screen's top edge (a notch or status bar) pushes the menus down, in pixels.</summary>
    public int getScreenAdapterSize()
    {
        return 0;
    }

    public int getChargeCount()
    {
        return PlayerUtils.GetInt("pay_success_count", 0);
    }

    /// <summary>The money the player has paid today.</summary>
    public int getChargePriceCountForToday()
    {
        return PlayerUtils.GetString("pay_today") == DateTime.Now.ToString("yyyyMMdd") ? PlayerUtils.GetInt("pay_today_money") : 0;
    }

    /// <summary>The paid-gift pages are offered to a player who has not paid yet (or when forced).</summary>
    public bool IsNeedShowChargeGiftUI(bool force)
    {
        return force || getChargeCount() == 0;
    }

    /// <summary>The month gift is an operator subscription: offered for a charge only on a mobile or unicom card.</summary>
    public bool IsNeedShowMonthGiftUI(int money)
    {
        return money > 0 && paymentSdk != null && (paymentSdk.IsCMUser() || paymentSdk.isCUCard());
    }
}
