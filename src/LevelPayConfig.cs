using System.Collections.Generic;

/// <summary>
/// What the level-priced config rows (ships, wings, weapons, golden skins) share: the item, its level range,
/// its prices, the per-level values, and the grant or upgrade that a paid deal makes. As the upgrade screens'
/// ICommonPay: the index of the role it shows with, and no evolution steps unless a row has them (weapons).
/// </summary>
public class LevelPayConfig : IPayData, ICommonPay
{
    public int itemID;
    public int minLevel = 1;
    public int maxLevel = 5;
    public int unlockPayconfigId = -1;
    public int onekeyUpgradePayId = -1;
    public List<int> upgradePayConfigIds = new List<int>();

    public Item Iitem { get { return ItemManager.instance.GetItem(itemID); } }

    /// <summary>The value for level in a per-level list (the last one past its end, the default when empty).</summary>
    protected static T ByLevel<T>(List<T> values, int level)
    {
        if (values.Count == 0) return default(T);
        return values[UnityEngine.Mathf.Clamp(level - 1, 0, values.Count - 1)];
    }

    public virtual int getShowIndex() { return 0; }
    public virtual int getEvolutionMaxLevel() { return 0; }
    public virtual int getSuperEvolutionMaxLevel() { return 0; }
    public virtual int getPayConfigIDEvolution() { return -1; }
    public virtual int getPayConfigIDSuperEvolution() { return -1; }
    public virtual string getGradeSpriteName() { return ""; }
    public virtual string Desc() { return ""; }
    /// <summary>The idx-th shown value of the row at level ("" where the row has none).</summary>
    public virtual string getPropertyInfor(int level, int idx) { return ""; }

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

    public virtual void dealSuccess(DealReason reason, int toLevel)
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
