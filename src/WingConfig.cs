using System.Collections.Generic;

/// <summary>
/// One row of the wing table (Resources/WingConfig): a wing is the item itemID, shown at showIndex
/// (the index of the role it belongs to); its per-level values are lists indexed by level - 1, its
/// prices rows of the pay table.
/// </summary>
public class WingConfig : LevelPayConfig
{
    public int showIndex;
    public string WingIcon = "";
    public int WingModeID;
    public List<int> propertyInfos = new List<int>();
    public List<int> blood = new List<int>();
    public List<int> attack = new List<int>();
    public List<int> defense = new List<int>();
    public List<int> fightingValue = new List<int>();

    public int bloodMax { get { return ByLevel(blood, maxLevel); } }
    public int attackMax { get { return ByLevel(attack, maxLevel); } }
    public int defenseMax { get { return ByLevel(defense, maxLevel); } }

    public override int getShowIndex() { return showIndex; }
    public int getBloodDataByLevel(int level) { return ByLevel(blood, level); }
    public int getAttackDataByLevel(int level) { return ByLevel(attack, level); }
    public int getDefenseDataByLevel(int level) { return ByLevel(defense, level); }
    public int getFightingValueDataByLevel(int level) { return ByLevel(fightingValue, level); }

    public int getUpgradePayConfigID(int level) { return getPayConfigIDUpgradeByLevel(level); }
}
