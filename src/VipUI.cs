/*
 * VIP panel. Refresh reads the VIP level, fills the reward and privilege slots from that tier's
 * data (level 1 when the player is not VIP), and shows exactly one of the buy, claim or
 * already-claimed buttons. Buying goes through GameHelper.dealPay with BuyVIPResult as its
 * completion, which refreshes the panel and announces the new level. Claiming the daily reward
 * also refreshes, so the claim button is replaced by the already-claimed one. VIPRewardItem and
 * VIPPrivilage are inspector slots that the refresh fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VipUI : IptvPanel
{
    public static VipUI instance;

    public static int chargeUI_From_Type = 1;

    public List<VIPRewardItem> m_VipRewardItems;
    public List<VIPPrivilage> m_VipPrivilages;

    public PayPriceHelper m_VipPrice;


    public GameObject objBuyVipBtn;
    public GameObject objGetDailyRewardBtn;
    public GameObject objAlreadyGetBtn;

    bool Is_HasVip = false;

    VipData cur_VipData;

    string m_FromPage = "";
    void Awake()
    {
        instance = this;
    }

    public static void Show(string _fromPage)
    {
        // Drawn 500 above the current top panel.
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/VipUI", UIManager.instance.GetTopPanelZ() + 500);
        instance.Refresh();
        instance.m_FromPage = _fromPage;
    }

    void RefreshData()
    {
        Is_HasVip = VipManager.instance.m_VipLevel > 0;
        // Players without VIP see level 1 data, which also prices the buy button.
        cur_VipData = VipManager.instance.GetVipDataByLevel(Is_HasVip ? VipManager.instance.m_VipLevel : 1);
    }

    public void Refresh()
    {
        RefreshData();
        UpdateVIPTopUI();
        UpdatePrivilage();

        // All three buttons are hidden first, so only the one chosen below stays visible.
        objBuyVipBtn.SetActive(false);
        objGetDailyRewardBtn.SetActive(false);
        objAlreadyGetBtn.SetActive(false);

        if (Is_HasVip)
        {
            if (VipManager.instance.IsTodayCanGetDailyReward())
            {
                objGetDailyRewardBtn.SetActive(true);
            }
            else
            {
                objAlreadyGetBtn.SetActive(true);
            }
        }
        else
        {
            objBuyVipBtn.SetActive(true);
            m_VipPrice.SetPrice(cur_VipData.getPayConfigIDUnlock());
        }
    }

    void UpdateVIPTopUI()
    {
        int curLevel = VipManager.instance.m_VipLevel;
    }

    void UpdatePrivilage()
    {
        Item _item;

        // A slot with no data for its index is hidden, so the inspector list may be longer than
        // the tier's rewards.
        for (int i = 0; i < m_VipRewardItems.Count; i++)
        {

            DailyRewardData _data = cur_VipData.GetDailyRewardData(i);
            if (_data != null)
            {
                _item = ItemManager.instance.GetItem(_data.itemID);
                m_VipRewardItems[i].item.SetActive(true);
                m_VipRewardItems[i].number.text = "X" + _data.count;
                ImageUtil.SetSprite(m_VipRewardItems[i].sprite, _item.spriteName);
            }
            else
            {
                m_VipRewardItems[i].item.SetActive(false);
            }
        }

        // Same rule for privileges: a null string hides the slot.
        for (int i = 0; i < m_VipPrivilages.Count; i++)
        {
            string _vipAttri = cur_VipData.GetShowAttribute(i);
            if (_vipAttri != null)
            {
                m_VipPrivilages[i].item.SetActive(true);
                m_VipPrivilages[i].message.text = _vipAttri;
            }
            else
            {
                m_VipPrivilages[i].item.SetActive(false);
            }
        }
    }

    public void OnClickBuyVipBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "幸运大转盘界面", "开始按钮", m_FromPage ?? "");
        // BuyVIPResult runs after a successful payment.
        GameHelper.dealPay(cur_VipData, DealReason.BUY, PayPosCustom.POS_VIP, BuyVIPResult, -1);
    }

    public void BuyVIPResult()
    {
        Refresh();
        UIManager.instance.showAlertTip("恭喜你升级至：" + VipManager.instance.GetVipNameByLevel(VipManager.instance.m_VipLevel));
    }

    public void GetTodayVIPReward()
    {
        MusicManager.instance.PlayButtonClick();
        // Eligibility is checked again at click time; a day already claimed shows an alert
        // instead.
        if (VipManager.instance.IsTodayCanGetDailyReward())
        {
            VipManager.instance.GetDailyReward();
            UIMangerExtendsion.ShowAlertPicTip(UIManager.instance, cur_VipData.dailyReward, 0);

            // Refresh replaces the claim button with the already-claimed one.
            Refresh();
        }
        else
        {
            UIManager.instance.showAlertTip("今日的特权奖励已经领取过了！");
        }
    }

    public void OnClickAlreadyBtn()
    {
        UIManager.instance.showAlertTip("今日的特权奖励已经领取过了！");
    }
    void OnClose()
    {
        OnCloseButton();
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnCloseButton()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/VipUI", true);
    }
}


[System.Serializable]
public class VIPRewardItem
{
    public GameObject item;
    public Text number;
    public Image sprite;
}

[System.Serializable]
public class VIPPrivilage
{
    public GameObject item;
    public Text message;
}
