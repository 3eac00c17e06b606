using System.Collections.Generic;

/// <summary>
/// One row of the wing table (Resources/WingConfig): a wing is the item itemID, shown at showIndex
/// (the index of the role it belongs to); its per-level values are lists indexed by level - 1, its
/// prices rows of the pay table.
/// </summary>
public class WingConfig : IPayData
{
    public int itemID;
    public int showIndex;
    public string WingIcon = "";
    public int WingModeID;
    public int minLevel = 1;
    public int maxLevel = 5;
    public int unlockPayconfigId = -1;
    public int onekeyUpgradePayId = -1;
    public List<int> upgradePayConfigIds = new List<int>();
    public List<int> propertyInfos = new List<int>();
    public List<int> blood = new List<int>();
    public List<int> attack = new List<int>();
    public List<int> defense = new List<int>();
    public List<int> fightingValue = new List<int>();

    public Item Iitem { get { return ItemManager.instance.GetItem(itemID); } }
    public int bloodMax { get { return ByLevel(blood, maxLevel); } }
    public int attackMax { get { return ByLevel(attack, maxLevel); } }
    public int defenseMax { get { return ByLevel(defense, maxLevel); } }

    static int ByLevel(List<int> values, int level)
    {
        if (values.Count == 0) return 0;
        return values[UnityEngine.Mathf.Clamp(level - 1, 0, values.Count - 1)];
    }

    public int getBloodDataByLevel(int level) { return ByLevel(blood, level); }
    public int getAttackDataByLevel(int level) { return ByLevel(attack, level); }
    public int getDefenseDataByLevel(int level) { return ByLevel(defense, level); }
    public int getFightingValueDataByLevel(int level) { return ByLevel(fightingValue, level); }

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

    public int getUpgradePayConfigID(int level) { return getPayConfigIDUpgradeByLevel(level); }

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
