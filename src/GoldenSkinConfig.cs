using System.Collections.Generic;

/// <summary>
/// One row of the golden-skin table (Resources/GoldenSkinConfig): the golden skin of the role with the
/// same showIndex, an item of its own with levels; its per-level values are lists indexed by level - 1.
/// </summary>
public class GoldenSkinConfig : LevelPayConfig
{
    public int showIndex;
    public string name = "";
    public string SkinIcon = "";
    public List<int> blood = new List<int>();
    public List<int> attack = new List<int>();
    public List<int> defense = new List<int>();

    public int bloodMax { get { return getBloodDataByLevel(maxLevel); } }
    public int attackMax { get { return getAttackDataByLevel(maxLevel); } }
    public int defenseMax { get { return getDefenseDataByLevel(maxLevel); } }

    public override int getShowIndex() { return showIndex; }
    public int getBloodDataByLevel(int level) { return ByLevel(blood, level); }
    public int getAttackDataByLevel(int level) { return ByLevel(attack, level); }
    public int getDefenseDataByLevel(int level) { return ByLevel(defense, level); }

    public override void dealSuccess(DealReason reason, int toLevel)
    {
        if (reason == DealReason.Upgrade || reason == DealReason.QuickUpgrade)
        {
            ItemManager.instance.UpgradeItemTo(itemID, toLevel);
            return;
        }
        ItemManager.instance.AddItem(itemID, 1 - Iitem.Count);
        if (Iitem.Level < minLevel) ItemManager.instance.UpgradeItemTo(itemID, minLevel);
        UIManager.instance.showAlertTip("恭喜您解锁 " + name);
    }
}
