using System.Collections.Generic;

/// <summary>
/// One row of the equipment table (Resources/EquipmentConfig): a role's weapon comes in three stages,
/// consecutive items from the role's weaponID (850, 851, 852 for the first role). Each stage is owned
/// and levelled on its own; at evolutionStep1Lv (stage 1) or evolutionStep2Lv (stage 2) the next upgrade
/// is the evolution, which takes it to its last level and gives the next stage's weapon.
/// </summary>
public class EquipmentConfig : LevelPayConfig
{
    public int index;
    public int step = 1;
    public string smallLogo = "";
    public string levelsModel = "";
    public int evolutionStep1Lv;
    public int evolutionStep2Lv;
    public int evolutionPayId = -1;
    public int superEvolutionPayId = -1;
    public List<int> attack = new List<int>();
    public List<int> fightingValue = new List<int>();

    public EquipmentConfig() { maxLevel = 6; }

    public int equipmentID { get { return itemID; } }
    public int attackMax { get { return ByLevel(attack, maxLevel); } }
    public int fightMax { get { return ByLevel(fightingValue, maxLevel); } }
    int firstItemID { get { return itemID - (step - 1); } }

    public override int getShowIndex() { return index; }
    public int getAttackDataByLevel(int level) { return ByLevel(attack, level); }
    public int getFightingValueDataByLevel(int level) { return ByLevel(fightingValue, level); }
    public override int getEvolutionMaxLevel() { return evolutionStep1Lv + 1; }
    public override int getSuperEvolutionMaxLevel() { return evolutionStep2Lv + 1; }
    public override int getPayConfigIDEvolution() { return evolutionPayId; }
    public override int getPayConfigIDSuperEvolution() { return superEvolutionPayId; }

    /// <summary>The stage (1..3) the weapon of this row's role has reached: its highest owned stage.</summary>
    public int getWeaponStepLv()
    {
        for (int s = 3; s > 1; s--)
            if (ItemManager.instance.GetItem(firstItemID + s - 1).Count > 0) return s;
        return 1;
    }

    /// <summary>The name of the weapon at stage index stepIdx (0..2) of this row's role.</summary>
    public string getWeaponNameByStep(int stepIdx)
    {
        return ItemManager.instance.GetItem(firstItemID + stepIdx).name;
    }

    public override void dealSuccess(DealReason reason, int toLevel)
    {
        if (!isGet())
        {
            base.dealSuccess(reason, toLevel);
            return;
        }
        ItemManager.instance.UpgradeItemTo(itemID, toLevel);
        bool evolved = step < 3 && (reason == DealReason.Evolution || reason == DealReason.SuperEvolution || toLevel == maxLevel);
        if (evolved)
        {
            EquipmentConfig next = EquipmentManager.instance.getNextEquipmentItemID(this);
            if (!next.isGet()) next.dealSuccess(reason, next.minLevel);
            RoleAttr role = RoleManager.instance.getRoleAttrsByItemIDByIndex(index);
            if (role != null && role.getCurWeaponItemID() == itemID) role.setCurWeaponItemID(next.itemID);
            UIManager.instance.showAlertTip(Iitem.name + "进化为" + next.Iitem.name);
        }
        else
        {
            UIManager.instance.showAlertTip(Iitem.name + "升到" + toLevel + "级");
        }
    }
}
