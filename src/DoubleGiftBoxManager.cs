/*
 * Decides on each TryShow call whether to pop the double gift box for a page. The server string is
 * parsed into per-page settings on first use. The box is then held back if the tagged first-charge
 * gift counts as bought or the page has no entry. It is also held back once this instance's show
 * count has reached the page limit, or when a percent roll misses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DoubleGiftBoxManager
{
    public static DoubleGiftBoxManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new DoubleGiftBoxManager();
            }
            return _instance;
        }
    }

    private Dictionary<GiftPushPageId, DoubleGiftBoxItem> configs = new Dictionary<GiftPushPageId, DoubleGiftBoxItem>();
    public  string giftTag = "newPlayerGift";
    private int alreadyShowTimes = 0;

    DoubleGiftBoxManager()
    {
    }

    void TryReadServerConfig()
    {
        if (DataController.IsIos) return;
        // Once any entry has been stored, later calls return here, so the server string is not
        // parsed again.
        if (configs != null && configs.Count > 0) return;
        string val = ServerData.GetStringParam("DoubleGiftBox", "");

        if (string.IsNullOrEmpty(val)) return;

        // Entries are comma-separated as giftType_pageId_showRate_showTime, and each needs at
        // least four parts. A part that does not parse stays 0, and a later entry for the same
        // page replaces the earlier one.
        string[] allConfigs = val.Split(',');
        foreach (string oneConfig in allConfigs)
        {
            string[] vals = oneConfig.Split('_');
            DoubleGiftBoxItem item = new DoubleGiftBoxItem();
            int.TryParse(vals[0], out item.giftType);
            int.TryParse(vals[1], out item.pageId);
            int.TryParse(vals[2], out item.showRate);
            int.TryParse(vals[3], out item.showTime);
            configs[(GiftPushPageId)item.pageId] = item;
        }
    }
    
    public void TryShow(GiftPushPageId pageId)
    {
        TryReadServerConfig();
        //首充成功 不显示
        DoubleGiftBoxItem item = null;
        bool hasPaied = false;
        var giftItem = PaymentManager.instance.FindChargeItemByTag(giftTag);
        if (giftItem == null)
        {
            //已经买了
            hasPaied = true;
        }
        else
        {
            hasPaied = PaymentManager.instance.GetPaySuccessTimes(giftItem.content[0].chargeId) > 0;
        }
        if (hasPaied) return;
        if (configs.TryGetValue(pageId, out item))
        {
            if (item != null)
            {
                // alreadyShowTimes lives only in this instance and counts the shows of all pages
                // together.
                if (alreadyShowTimes >= item.showTime) return;
                //产生概率
                int val = UnityEngine.Random.Range(0, 100);
                // Random.Range(0, 100) yields 0 to 99, so a showRate of 30 shows on 30 of 100
                // values and a showRate of 0 never shows.
                if (val >= item.showRate) return;
                if (item.giftType == 1)
                {
                    //金币
                    DoubleGiftBoxUI.Show(pageId, false, true, false);
                }
                else
                {
                    //钻石
                    DoubleGiftBoxUI.Show(pageId, true, true, false);
                }
                alreadyShowTimes++;
            }
        }
    }

    private static DoubleGiftBoxManager _instance = null;
}

class DoubleGiftBoxItem
{
    public int pageId;
    public int giftType;
    public int showRate; //0-100
    public int showTime;
}
