/*
 * A serializable exchange entry that serves as IPayData. A successful buy grants rewardCount of
 * itemID, unlock pricing comes from unlockPayconfigId, and the level-based queries return fixed
 * values.
 */
using UnityEngine;

[System.Serializable]
public class FragmentExchangeData : IPayData
{
    public int id = 0;
    public int itemID = 0;
    public string rewardIcon = "";
    public int rewardCount = 0;
    public int fragmentID = 0;
    public string fragmentIcon = "";
    public int exchangePrice = 0;
    public int isOnce = 0;
    public int unlockPayconfigId = 0;

    Item m_Item;
    /// <summary>
    /// Looked up from ItemManager on first access and cached in m_Item after that.
    /// </summary>
    public Item Iitem
    {
        get
        {
            if (m_Item == null)
            {
                m_Item = ItemManager.instance.GetItem(this.itemID);
            }
            return m_Item;
        }
    }
    /// <summary>
    /// Only BUY grants anything; QUICK_UPGRADE and UNLOCK log an error and change nothing.
    /// </summary>
    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.BUY:
                ItemManager.instance.AddItem(itemID, rewardCount);
                UIManager.instance.showAlertTip("恭喜获得：" + Iitem.name + " x" + rewardCount);
                break;
            case DealReason.QUICK_UPGRADE:
                Debug.LogError("wrong  ");
                break;
            case DealReason.UNLOCK:
                Debug.LogError("wrong  ");
                break;
        }

    }
    public int getMaxLevel()
    {
        return 1;
    }

    public int getMinLevel()
    {
        return 1;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return 0;
    }

    /// <summary>
    /// This is the only pay config the entry supplies; the quick-upgrade and per-level ids are 0.
    /// </summary>
    public int getPayConfigIDUnlock()
    {
        return unlockPayconfigId;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return 0;
    }

    /// <summary>
    /// True once the player holds at least one of the reward item.
    /// </summary>
    public bool isGet()
    {
        return Iitem.Count > 0;
    }
}
