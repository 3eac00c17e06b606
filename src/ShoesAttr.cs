/*
 * Holds one configured shoe: its item id, the pay config ids for unlock, one-key upgrade and each
 * single upgrade, its owning role, and its attribute bonus. Init must run once after the fields
 * are filled from config. It parses the comma-separated upgrade ids into a list and fetches the
 * bonus record that GetAdditionNum reads. The getters feed these values to the payment flow, and
 * dealSuccess applies a finished payment to the shoe item. Ownership and level are not stored
 * here. They are read on demand from the lazily cached Item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShoesAttr : IPayData
{
    //脚下物品ID
    public int itemId;
    //物品名字
    public string name;
    //物品描述
    public string describe;
    //在脚下解锁付费ItemID
    public int unlockPayconfigId;
    //在脚下一键升级付费点ID
    public int onekeyUpgradePayId;
    //关联角色ID
    public int roleId;

    private Item m_Item;
    /// <summary>
    /// Each call appends to m_UpgradePayIdList without clearing it, so running Init twice on one
    /// instance doubles the list. A string such as "11,12,13" yields [11,12,13]. A non-numeric
    /// entry makes int.Parse throw.
    /// </summary>
    public void Init()
    {
        int len = 0;
        if (!String.IsNullOrEmpty(upgradePayId))
        {
            String[] lvupIdArr = upgradePayId.Split(',');
            len = lvupIdArr.Length;
            for (int i = 0; i < len; ++i)
            {
                m_UpgradePayIdList.Add(int.Parse(lvupIdArr[i]));
            }
        }
        m_AdditionAttr = AdditionManager.instance.GetAdditionAttr(additionId);
    }

    public int minLevel = 1;
    public int maxLevel = 5;
    public string unlockAttributeDesc="";
    public string upgradePayId = "";
    public string roleImageName = "";//角色页面智慧鞋属性中的头像icon名字

    public int additionId = 0;//加成id
    private AdditionAttr m_AdditionAttr;

    private List<int> m_UpgradePayIdList = new List<int>();
    public Item Iitem
    {
        get
        {
            if (m_Item == null)
            {
                m_Item = ItemManager.instance.GetItem(itemId);
            }
            return m_Item;
        }
    }

    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.解锁:
                {
                    // Adds 1 minus the current count, so the count always ends at exactly one.
                    // From 0 it adds 1, and from 1 it adds 0.
                    ItemManager.instance.AddItem(itemId, 1 - this.Iitem.Count);
                    UIManager.instance.showAlertTip("恭喜您解锁 " + this.Iitem.name);
                    break;
                }
            case DealReason.单次升级:
                {
                    ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    break;
                }
            case DealReason.一键升级:
                {
                    ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    break;
                }
        }
    }

    public int getMaxLevel()
    {
        return maxLevel;
    }
    public int getMinLevel()
    {
        return minLevel;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return onekeyUpgradePayId;
    }

    public int getPayConfigIDUnlock()
    {
        return unlockPayconfigId;
    }

    /// <summary>
    /// The level is capped at the last index before indexing. With three ids, a level of 2 or more
    /// gives index 2, which is the last entry.
    /// </summary>
    public int getPayConfigIDUpgradeByLevel(int level)
    {
        // Depends on Init having filled the list. Index 0 is the id used at level 0.
        level = Mathf.Min(level, m_UpgradePayIdList.Count - 1);
        return m_UpgradePayIdList[level];
    }


    public bool isGet()
    {
        // Owning at least one of the shoe item is the only test for unlocked.
        return this.Iitem.Count > 0;
    }

    public float GetAdditionNum(int level)
    {
        // The flag value 1 selects a bonus that grows by level, and any other value gives the flat
        // additionValue. With additionStart 2, additionAddByLevel 0.5 and level 3, the result is 2
        // + 0.5 * 2 = 3. m_AdditionAttr is set only by Init.
        if (m_AdditionAttr.isAddByLevel == 1)
        {
            //递增属性
            return m_AdditionAttr.additionStart + m_AdditionAttr.additionAddByLevel * (level - 1);
        }
        return m_AdditionAttr.additionValue;
    }
}
