using System.Collections.Generic;

/// <summary>
/// One row of the golden-skin table (Resources/GoldenSkinConfig): the golden skin of the role with the
/// same showIndex, an item of its own with levels; its per-level values are lists indexed by level - 1.
/// </summary>
public class GoldenSkinConfig : IPayData
{
    public int itemID;
    public int showIndex;
    public string name = "";
    public string SkinIcon = "";
    public int minLevel = 1;
    public int maxLevel = 5;
    public int unlockPayconfigId = -1;
    public List<int> upgradePayConfigIds = new List<int>();
    public int onekeyUpgradePayId = -1;
    public List<int> blood = new List<int>();
    public List<int> attack = new List<int>();
    public List<int> defense = new List<int>();

    public Item Iitem { get { return ItemManager.instance.GetItem(itemID); } }
    public int bloodMax { get { return getBloodDataByLevel(maxLevel); } }
    public int attackMax { get { return getAttackDataByLevel(maxLevel); } }
    public int defenseMax { get { return getDefenseDataByLevel(maxLevel); } }

    static int ByLevel(List<int> values, int level)
    {
        return values.Count == 0 ? 0 : values[UnityEngine.Mathf.Clamp(level - 1, 0, values.Count - 1)];
    }

    public int getBloodDataByLevel(int level) { return ByLevel(blood, level); }
    public int getAttackDataByLevel(int level) { return ByLevel(attack, level); }
    public int getDefenseDataByLevel(int level) { return ByLevel(defense, level); }

    public bool isGet() { return Iitem.Count > 0; }
    public int getMaxLevel() { return maxLevel; }
    public int getMinLevel() { return minLevel; }
    public int getPayConfigIDUnlock() { return unlockPayconfigId; }
    public int getPayConfigIDQuickUpgrade() { return onekeyUpgradePayId; }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return level < 1 || level > upgradePayConfigIds.Count ? -1 : upgradePayConfigIds[level - 1];
    }

    public void dealSuccess(DealReason reason, int toLevel)
    {
        if (reason == DealReason.Upgrade || reason == DealReason.Upgrade_OneKey || reason == DealReason.QuickUpgrade)
        {
            ItemManager.instance.UpgradeItemTo(itemID, toLevel);
            return;
        }
        ItemManager.instance.AddItem(itemID, 1 - Iitem.Count);
        if (Iitem.Level < minLevel) ItemManager.instance.UpgradeItemTo(itemID, minLevel);
        UIManager.instance.showAlertTip("恭喜您解锁 " + name);
    }
}
