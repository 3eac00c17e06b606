/*
 * Holds one pet's config row, loaded from data, and turns its comma-separated per-level strings
 * into numbers for display, upgrade pricing and stat effects. Init must run after loading: it
 * parses the quick-upgrade pay IDs into quickUpgradePayConfigIdList, which the evolution and
 * quick-upgrade getters read by position 0, 1 and 2. The per-level getters take a 1-based level,
 * step it down to an array index, and clamp or reject levels past the end of their list.
 * dealSuccess applies a finished purchase by setting the pet item and its skill item to the same
 * level through ItemManager, and for every case except unlock it pushes the new fighting value to
 * FightAddManger.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class PetAnimalConfigs : IPayData, IItemData, IPropertyData, ICommonPay
{
    /// <summary>
    /// Item ID of the pet; PetManger keys its config map by this value, and Iitem looks it up.
    /// </summary>
    public int itemID;
    /// <summary>
    /// Position in the pet list; PetManger maps it to the pet's item.
    /// </summary>
    public int showIndex;
    public int unlockPayConfigId = 0;
    public int minLevel = 1;
    public int maxLevel = 5;
    public int skillID;
    public string desc = "";
    /// <summary>
    /// Per-level lists: entry n-1 holds the value for level n, so "10,20,30" gives 20 at level 2.
    /// </summary>
    public string attackValues = "";
    /// <summary>
    /// Kept in stored form; getAttackSpeedShowByLevel turns each entry into a display percentage.
    /// </summary>
    public string attackSpeed = "";
    public string skillPower = "";
    public string fightingValue = "";
    public string gradeSpriteName = "";
    public string petIcon = "";

    /// <summary>
    /// Comma-separated, read by level-1, with the last entry reused past the end of the list.
    /// </summary>
    public string upgradePayConfigIDs;
    /// <summary>
    /// Parsed by Init into quickUpgradePayConfigIdList.
    /// </summary>
    public string quickUpgradePayConfigId = "";
    public int evolutionStep1Lv; //进阶额外1级
    public int evolutionStep2Lv; //超进化
    public int evolutionStep1PayConfigId;
    public int evolutionStep2PayConfigId;
    /// <summary>
    /// Cache for Iitem.
    /// </summary>
    private Item _item;
    /// <summary>
    /// 攻击速度上限
    /// </summary>
    public string attackSpeedMax = "0.5";
    /// <summary>
    /// 攻击力上限  上限显示用
    /// </summary>
    public int attackMax = 10000;
    /// <summary>
    /// 技能倍率上限
    /// </summary>
    public int skillPowerMax = 10000;
    /// <summary>
    /// Same conversion as getAttackSpeedShowByLevel: "0.5" gives 1/0.5 = 2, rounded to 2.00, times
    /// 100 = 200.
    /// </summary>
    public int AttackSpeedMax()
    {
        return (int)(System.Math.Round((double)(1 / float.Parse(attackSpeedMax)), 2) * 100);
    }
    /// <summary>
    /// Level 1 reads entry 0; an empty string or an entry that fails to parse gives 0.
    /// </summary>
    public int getUpgradePayConfigID(int level)
    {
        level--;
        return getIntFromString(upgradePayConfigIDs, level);
    }

    private int getIntFromString(string st, int level)
    {
        if (!string.IsNullOrEmpty(st))
        {
            string[] temp = st.Split(',');
            int v;
            // Mathf.Min caps the index at the last entry, so a level beyond the list reuses the
            // final value.
            if (int.TryParse(temp[Mathf.Min(temp.Length - 1, level)], out v))
            {
                return v;
            }
        }
        return 0;
    }

    /// <summary>
    /// Appends each parsed ID in order and creates the list on first use; an entry that fails to
    /// parse is logged and skipped, so later IDs move down a position.
    /// </summary>
    public void Init()
    {
        if (!String.IsNullOrEmpty(quickUpgradePayConfigId))
        {
            string[] temp = quickUpgradePayConfigId.Split(',');
            if (quickUpgradePayConfigIdList == null)
            {
                quickUpgradePayConfigIdList = new List<int>();
            }
            int c = temp.Length;
            int v;
            for (int i = 0; i < c; i++)
            {
                if (int.TryParse(temp[i], out v))
                {
                    quickUpgradePayConfigIdList.Add(v);
                }
                else
                {
                    HowinLog.Error("解析技能信息出错");
                }
            }
        }
    }
    public List<int> quickUpgradePayConfigIdList;

    /// <summary>
    /// Looks the item up once and caches it after the first non-null result.
    /// </summary>
    public Item Iitem
    {
        get
        {
            if (_item == null)
            {
                _item = ItemManager.instance.GetItem(itemID);
            }
            return _item;
        }
    }
    /// <summary>
    /// 购买角色成功处理
    /// </summary>
    /// <param name="reason"></param>
    public void dealSuccess(DealReason reason, int toLevel)
    {
        // The pet's skill item is kept at the same level as the pet in every case below.
        int skillItemId = SkillManager.instance.getSkillAttrsBySkillID(this.skillID).itemID;
        switch (reason)
        {
            case DealReason.QiCheUnlock:
                UIManager.instance.showAlertTip("恭喜您解锁 " + Iitem.name);
                PetManger.instance.setCurPetItemID(Iitem.itemId);
                UIManager.instance.showAlertTip("出战成功!");

                // Sets the pet's count to exactly 1 by adding the difference: a count of 0 adds 1,
                // a count of 2 adds -1.
                ItemManager.instance.AddItem(itemID, 1 - Iitem.Count);
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);

                ItemManager.instance.AddItem(skillItemId, 1);
                ItemManager.instance.UpgradeItemTo(skillItemId, toLevel);
                break;
            case DealReason.QiCheUpgrade:
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                ItemManager.instance.UpgradeItemTo(skillItemId, toLevel);
                // Fighting value is read for the level GameHelper.getLevel reports after the
                // upgrade calls above.
                FightAddManger.instance.UpFightValue(getFightingValueDataByLevel(GameHelper.getLevel(this)));
                break;
            case DealReason.EvolutionUpgrade:
                // Ignores the passed toLevel and uses the cap for the pet's current evolution
                // step.
                toLevel = getTolevel();
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                ItemManager.instance.UpgradeItemTo(skillItemId, toLevel);
                FightAddManger.instance.UpFightValue(getFightingValueDataByLevel(GameHelper.getLevel(this)));
                break;
            case DealReason.QiCheQuickUpgrade:
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                ItemManager.instance.UpgradeItemTo(skillItemId, toLevel);
                FightAddManger.instance.UpFightValue(getFightingValueDataByLevel(GameHelper.getLevel(this)));
                break;
            case DealReason.PetSuperEvolutionUpgrade:
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                ItemManager.instance.UpgradeItemTo(skillItemId, toLevel);
                FightAddManger.instance.UpFightValue(getFightingValueDataByLevel(GameHelper.getLevel(this)));
                break;
        }
    }
    /// <summary>
    /// Step 1 gives evolutionStep1Lv+1, step 2 gives evolutionStep2Lv+1, step 3 gives maxLevel; for
    /// example, with evolutionStep1Lv 3 and current level 2 the step is 1, so the result is 4.
    /// </summary>
    int getTolevel()
    {
        int level = 0;
        switch (getPetEvolutionStep())
        {
            case 1:
                level = getEvolutionMaxLevel();
                break;
            case 2:
                level = getSuperEvolutionMaxLevel();
                break;
            case 3:
                level = maxLevel;
                break;
        }
        return level;
    }
    static OnRoleSkinChangeEvent mOnSkinChangeEvent = new OnRoleSkinChangeEvent(-1, -1, -1);
    public PetAnimalConfigs()
    {

    }
    /// <summary>
    /// pay config
    /// </summary>
    /// <returns></returns>
   
    public int getQuickUpgradePayConfigID(int index)
    {
        // Throws if the index is outside the parsed list.
        return quickUpgradePayConfigIdList[index];
    }
    public int getPayConfigIDQuickUpgrade()
    {
        // Position 2 of the parsed list; positions 0 and 1 serve evolution and super evolution.
        return quickUpgradePayConfigIdList[2];
    }
    public int getPayConfigIDQuickReborn()
    {
        return 0;
    }
    public int getPayConfigIDUnlock()
    {
        return unlockPayConfigId;
    }
    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return getUpgradePayConfigID(level);
    }
    public int getMaxLevel()
    {
        return maxLevel;
    }
    public int getMinLevel()
    {
        return minLevel;
    }
    public int getShowIndex()
    {
        return showIndex;
    }
    public bool isGet()
    {
        // A pet counts as owned when its item count is positive.
        return Iitem.Count > 0;
    }
    public string Desc()
    {
        return desc;
    }
    public string getGradeSpriteName()
    {
        return gradeSpriteName;
    }

    public int getPropertyDataByLevel(int level, int index)
    {
        return -1;
    }

    public int getRebornMaxCount()
    {
        return 0;
    }
    /// <summary>
    /// 得到免费快捷升级payID
    /// </summary>
    /// <returns></returns>
    public int getPayConfigIDEvolution()
    {
        // Position 0 of the parsed quick-upgrade list.
        return quickUpgradePayConfigIdList[0];
    }
    /// <summary>
    /// 得到免费快捷升级payID
    /// </summary>
    /// <returns></returns>
    public int getPayConfigIDSuperEvolution()
    {
        return quickUpgradePayConfigIdList[1];
    }
    /// <summary>
    /// 得到攻击力
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int getAttackDataByLevel(int level)
    {
        // Unlike the other stat getters, a level past the list returns -1 rather than the last
        // entry; a missing list also gives -1, and an entry that is not an integer throws.
        level--;
        if (!string.IsNullOrEmpty(attackValues))
        {
            string[] str = attackValues.Split(',');
            if (level > str.Length - 1)
                return -1;
            return int.Parse(str[level]);
        }
        return -1;
    }
    /// <summary>
    /// 攻击速度存储形式
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public float getAttackSpeedDataByLevel(int level)
    {
        level--;
        if (!string.IsNullOrEmpty(attackSpeed))
        {
            string[] str = attackSpeed.Split(',');
            // Clamps to the last entry, so levels above the list reuse the top value.
            if (level > str.Length - 1) level = str.Length - 1;
            return float.Parse(str[level]);
        }
        return -1;
    }
    /// <summary>
    /// 攻击速度数值形式
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public float getAttackSpeedShowByLevel(int level)
    {
        level--;
        if (!string.IsNullOrEmpty(attackSpeed))
        {
            string[] str = attackSpeed.Split(',');
            if (level > str.Length - 1) level = str.Length - 1;
            // Display form is the reciprocal as a percent: "0.8" gives 1/0.8 = 1.25, so 125.
            return (float)(System.Math.Round((double)(1 / float.Parse(str[level])), 2) * 100);
        }
        return -1;
    }
    /// <summary>
    /// 得到技能威力
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int getSkillPowerDataByLevel(int level)
    {
        level--;
        if (!string.IsNullOrEmpty(skillPower))
        {
            string[] str = skillPower.Split(',');
            // Clamps like attack speed; an entry that is not an integer makes int.Parse throw.
            if (level > str.Length - 1) level = str.Length - 1;
            return int.Parse(str[level]);
        }
        return -1;
    }

    public int getFightingValueDataByLevel(int level)
    {
        level--;
        if (!string.IsNullOrEmpty(fightingValue))
        {
            string[] str = fightingValue.Split(',');
            if (level > str.Length - 1) level = str.Length - 1;
            // A pet not owned yet (level 0) shows its first level's value.
            if (level < 0) level = 0;
            return int.Parse(str[level]);
        }
        return -1;
    }



    /// <summary>
    /// The step-1 threshold sits one level above evolutionStep1Lv.
    /// </summary>
    public int getEvolutionMaxLevel()
    {
        return evolutionStep1Lv + 1;
    }

    public int getSuperEvolutionMaxLevel()
    {
        return evolutionStep2Lv + 1;
    }
    /// <summary>
    /// With evolutionStep1Lv 5 and evolutionStep2Lv 10: levels below 6 give 1, levels 6 to 10 give
    /// 2, and 11 or more give 3.
    /// </summary>
    public int getPetEvolutionStep()
    {
        if (GameHelper.getLevel(this) < getEvolutionMaxLevel())
        {
            return 1;
        }
        else if (GameHelper.getLevel(this) < getSuperEvolutionMaxLevel() && GameHelper.getLevel(this) >= getEvolutionMaxLevel())
        {
            return 2;
        }
        else
            return 3;
    }
    /// <summary>
    /// idx 0 is attack, 1 is attack speed as a percent (for example "200%"), 2 is skill power, 3 is
    /// fighting value, and any other idx gives "0".
    /// </summary>
    public string getPropertyInfor(int level, int idx)
    {
        string v = "";
        switch (idx)
        {
            case 0:
                v = getAttackDataByLevel(level).ToString();
                break;
            case 1:
                v = getAttackSpeedShowByLevel(level) + "%";
                break;
            case 2:
                v = getSkillPowerDataByLevel(level).ToString();
                break;
            case 3:
                v = getFightingValueDataByLevel(level).ToString();
                break;
            default:
                v = "0";
                break;
        }
        return v;
    }
}
