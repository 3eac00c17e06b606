/*
 * Holds one VIP tier read from config and turns its delimited text fields into lookups. Init must
 * run after the public fields are filled. It splits showAttribute on '#' into an indexed list, and
 * splits dailyReward on ',' into itemID_count pairs keyed 0, 1, 2 and so on. The getters then read
 * those lookups, and GetDailyReward grants every pair through ItemManager. The IPayData methods
 * describe a single-level item that a purchase grants at level 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class VipData : IPayData
{
    public void Init()
    {
        int index = 0;
        string[] temps;
        string[] temps2;
        int key = 0;

        DailyRewardData dailyRewardData = new DailyRewardData();
        // An empty showAttribute still yields one empty segment, so index 0 then holds the empty
        // string.
        temps = showAttribute.Split('#');
        index = temps.Length;

        //解释描述
        for (int i = 0; i < index; ++i)
		{
            m_ShowAttribute.Add(temps[i]);
		}

        //解释每日奖励
        temps = dailyReward.Split(',');
        index = temps.Length;

        //解释每日奖励
        for (int i = 0; i < index; ++i)
        {
            dailyRewardData = new DailyRewardData();;
            temps2 = temps[i].Split('_');
            // Malformed pairs are skipped without using a key, so keys stay contiguous. For
            // "1_,3_4,5_6" the "1_" pair is dropped, key 0 becomes item 3 count 4, and key 1
            // becomes item 5 count 6. int.Parse throws on non-numeric parts.
            if (temps2.Length < 2 || temps2[0] == "" || temps2[1] == "")
            {
                continue;
            }

            dailyRewardData.itemID = int.Parse(temps2[0]);
            dailyRewardData.count = int.Parse(temps2[1]);

            if (!m_DicDailyReward.ContainsKey(key))
            {
                m_DicDailyReward.Add(key, new DailyRewardData());
                m_DicDailyReward[key] = dailyRewardData;
            }
            else
            {
                m_DicDailyReward[key] = dailyRewardData;
            }
            ++key;
        }
    }

    /// <summary>
    /// 道具ID
    /// </summary>
    public int itemID = 803;
    /// <summary>
    /// 等级
    /// </summary>
    public int level = 1;
    /// <summary>
    /// 名字
    /// </summary>
    public string name = "";
    /// <summary>
    /// 解锁的付费ID
    /// </summary>
    public int unlockPayID = 0;
    /// <summary>
    /// VIP每日奖励
    /// </summary>
    public string dailyReward = "";
    /// <summary>
    /// 展示属性
    /// </summary>
    public string showAttribute = "";

    private List<string> m_ShowAttribute = new List<string>();
    private Dictionary<int, DailyRewardData> m_DicDailyReward = new Dictionary<int, DailyRewardData>();

    private Item m_Item;
    public Item Iitem
    {
        get
        {
            // The item is fetched on first access and cached; a null result is fetched again on
            // the next access.
            if (m_Item == null)
            {
                m_Item = ItemManager.instance.GetItem(itemID);
            }
            return m_Item;
        }
    }

    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            // Unlock, buy and UI all grant the item at level 1; toLevel is not used. VipManager.m_VipLevel reports
            // level 1 on the item as the player's tier.
            case DealReason.UNLOCK:
            case DealReason.BUY:
            case DealReason.UI:
                ItemManager.instance.AddItem(itemID, 1);
                ItemManager.instance.UpgradeItemTo(itemID, 1);
                break;
        }
    }

    /// <summary>
    /// Minimum and maximum are both 1, matching dealSuccess, which upgrades to level 1 in every
    /// handled case.
    /// </summary>
    public int getMaxLevel()
    {
        return 1;
    }
    public int getMinLevel()
    {
        return 1;
    }
    /// <summary>
    /// Quick upgrade and per-level upgrade are not offered here, so these two pay ID requests throw
    /// NotSupportedException.
    /// </summary>
    public int getPayConfigIDQuickUpgrade()
    {
        throw new NotSupportedException();
    }
    public int getPayConfigIDUnlock()
    {
        return unlockPayID;
    }
    public int getPayConfigIDUpgradeByLevel(int level)
    {
        throw new NotSupportedException();
    }
    public bool isGet()
    {
        // True for any VIP tier, not only this entry's level.
        return VipManager.instance.m_VipLevel > 0;
    }

    /// <summary>
    /// Returns null and logs an error when the index has no parsed pair.
    /// </summary>
    public DailyRewardData GetDailyRewardData(int _index)
    {
        if (m_DicDailyReward.ContainsKey(_index))
        {
            return m_DicDailyReward[_index];
        }
        else
        {
            Debug.LogError("wrong");
            return null;
        }
    }

    public string GetShowAttribute(int _index)
    {
        if (_index >= 0 && _index < m_ShowAttribute.Count && m_ShowAttribute[_index] != null)
        {
            return m_ShowAttribute[_index];
        }
        else
        {
            Debug.LogError("wrong");
            return null;
        }
    }

    /// <summary>
    /// 获取每日奖励
    /// </summary>
    public void GetDailyReward()
    {
        int allCount = m_DicDailyReward.Count;
        DailyRewardData dailyData;
        Item item;
        // Keys run from 0 to Count minus 1 with no gaps, so this loop grants every parsed pair on
        // each call. It does not record the claim itself.
        for (int i = 0; i < allCount; i++)
        {
            if (m_DicDailyReward.ContainsKey(i))
            {
                dailyData = m_DicDailyReward[i];
                ItemManager.instance.AddItem(dailyData.itemID, dailyData.count);
                item = ItemManager.instance.GetItem(dailyData.itemID);
            }
        }
    }
}

public class DailyRewardData
{
    public int itemID;
    public int count;
}
