using System.Collections.Generic;

/// <summary>
/// One row of the ship table (Resources/ShipConfig): a ship is the item itemID (1300 on), shown at
/// index; each level carries a list of bonuses (addition ids), propertyInfos[level - 1].
/// </summary>
public class ShipConfig : IPayData
{
    public int itemID;
    public int index;
    public int minLevel = 1;
    public int maxLevel = 5;
    public int unlockPayconfigId = -1;
    public int onekeyUpgradePayId = -1;
    public List<int> upgradePayConfigIds = new List<int>();
    public List<List<int>> propertyInfos = new List<List<int>>();

    public Item Iitem { get { return ItemManager.instance.GetItem(itemID); } }

    /// <summary>The addition id of bonus idx at level (0 when the ship has no such bonus).</summary>
    public int getPropertyDataByLevel(int level, int idx)
    {
        if (propertyInfos.Count == 0) return 0;
        List<int> bonuses = propertyInfos[UnityEngine.Mathf.Clamp(level - 1, 0, propertyInfos.Count - 1)];
        return idx >= 0 && idx < bonuses.Count ? bonuses[idx] : 0;
    }

    public bool isGet() { return Iitem.Count > 0; }
    public int getMaxLevel() { return maxLevel; }
    public int getMinLevel() { return minLevel; }
    public int getPayConfigIDUnlock() { return unlockPayconfigId; }
    public int getPayConfigIDQuickUpgrade() { return onekeyUpgradePayId; }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        if (level < 1 || level > upgradePayConfigIds.Count) return -1;
        return upgradePayConfigIds[level - 1];
    }

    public void dealSuccess(DealReason reason, int toLevel)
    {
        if (!isGet())
        {
            ItemManager.instance.AddItem(itemID, 1);
            ItemManager.instance.UpgradeItemTo(itemID, minLevel);
            UIManager.instance.showAlertTip("恭喜您获得 " + Iitem.name);
            return;
        }
        ItemManager.instance.UpgradeItemTo(itemID, toLevel);
        UIManager.instance.showAlertTip(Iitem.name + "升到" + toLevel + "级");
    }
}
