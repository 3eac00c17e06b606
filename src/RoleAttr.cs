/*
 * Describes one role row and answers per-level stat queries, the saved weapon choice and the
 * all-skills flag. It also applies the result of a successful deal. Saved values live in
 * PlayerUtils keys that include the role's itemID, so each role keeps its own values.
 */
using System.Collections.Generic;

/// <summary>
/// One row of the role table (Resources/RoleConfig): a role is the item itemID (100 + its index); its
/// unlock and per-level upgrade prices are rows of the pay table, its per-level values are lists
/// indexed by level - 1.
/// </summary>
public class RoleAttr : LevelPayConfig
{
    public int showIndex;
    public string name = "";
    public string describe = "";
    public string roleTag = "";
    public string smallLogo = "";
    public string gradeSpriteName = "";
    public string skill = "";
    public string attr1 = "", attr2 = "", attr3 = "", attr4 = "", attr5 = "";
    public int starNum;
    public int unlockSkillPayConfigId = -1;
    public int weaponID;
    public int weaponModelID;
    public int wingID;
    public int shoesID;
    public int pushPetID;
    public int profession;
    public int cameraSkillID;
    public int skillId;
    public List<int> skillInfoIds = new List<int>();
    public List<int> pkSkillInfoIds = new List<int>();
    public List<int> propertyInfos = new List<int>();
    public List<int> blood = new List<int>();
    public List<int> attack = new List<int>();
    public List<int> defense = new List<int>();
    public List<double> crit = new List<double>();
    public List<double> critMutiple = new List<double>();
    public List<int> fightingValue = new List<int>();

    /// <summary>
    /// itemId and unlockPayConfigId only expose inherited fields under other names.
    /// </summary>
    public int itemId { get { return itemID; } }
    public int unlockPayConfigId { get { return unlockPayconfigId; } }
    /// <summary>
    /// The Max values are the stats at maxLevel.
    /// </summary>
    public int bloodMax { get { return ByLevel(blood, maxLevel); } }
    public int attackMax { get { return ByLevel(attack, maxLevel); } }
    public int defenseMax { get { return ByLevel(defense, maxLevel); } }

    public override int getShowIndex() { return showIndex; }
    public override string getGradeSpriteName() { return gradeSpriteName; }
    public override string Desc() { return describe; }
    public int getBloodDataByLevel(int level) { return ByLevel(blood, level); }
    public int getAttackDataByLevel(int level) { return ByLevel(attack, level); }
    public int getDefenseDataByLevel(int level) { return ByLevel(defense, level); }
    /// <summary>
    /// The crit lists hold doubles, and these getters narrow them to float.
    /// </summary>
    public float getCritDataByLevel(int level) { return (float)ByLevel(crit, level); }
    public float getCritMutipleByLevel(int level) { return (float)ByLevel(critMutiple, level); }
    public int getFightingValueDataByLevel(int level) { return ByLevel(fightingValue, level); }
    public int getPushPetID() { return pushPetID; }

    /// <summary>The weapon the role carries: its base weapon until a better one is saved for it.</summary>
    public int getCurWeaponItemID() { return PlayerUtils.GetInt("role_weapon_" + itemID, weaponID); }
    public void setCurWeaponItemID(int weaponItemId) { PlayerUtils.Save("role_weapon_" + itemID, weaponItemId); }

    /// <summary>
    /// True only after dealSuccess has stored 1 for the 購买代表技 reason; 0 when nothing is saved.
    /// </summary>
    public bool isGetAllSkill()
    {
        return PlayerUtils.GetInt("role_allskill_" + itemID, 0) == 1;
    }

    public override void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            // Both upgrade kinds move the role item to toLevel and show a tip naming the role and
            // toLevel.
            case DealReason.Upgrade:
            case DealReason.QuickUpgrade:
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                UIManager.instance.showAlertTip(name + "升到" + toLevel + "级");
                break;
            case DealReason.購买代表技:
                PlayerUtils.Save("role_allskill_" + itemID, 1);
                break;
            // Any other reason counts as an unlock. The item count is raised by 1 - Count, so 0
            // becomes 1, and a level below minLevel is lifted to minLevel.
            default:
                ItemManager.instance.AddItem(itemID, 1 - Iitem.Count);
                if (Iitem.Level < minLevel) ItemManager.instance.UpgradeItemTo(itemID, minLevel);
                UIManager.instance.showAlertTip("恭喜您解锁 " + name);
                break;
        }
    }
}
