/*
 * Holds one skill's serialized settings and reads per-level values out of comma-separated strings,
 * taking the entry at level minus one. Ownership and full level come from the linked inventory
 * item, fetched once and cached. dealSuccess applies a finished unlock or upgrade to that item
 * and, for upgrades, to the fight value. The getPayConfigID methods return the IDs used for
 * unlocking and upgrading.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SkillConfig:IPayData ,IItemData  {
 	public int skillID;          //技能的ID
	public int itemID;           //装备的ID
	public int skillType;
	public string skillName;
	
	public int unlockPayConfigId = 0;         //解锁支付类型的Id
    public int quickUpgradePayConfigId = 0;   //一键升级支付的Id
    public int minLevel = 1;                    //最小级
    public int maxLevel = 5;                    //最大级
    public string upgradePayConfigIDs;           //升级ID支付管理器的ID
	
	public string normalSkillName = "grade_B";      //技能的级别
    public string highSkillName = "grade_C";        //技能的级别
    public int roleUnLockLevel = 0;             //技能解锁角色的级别
	
	public string cdTimeStr = "";
	public string durationStr = "";
	public string countStr = "";
	public string distanceStr = "";

    public string attackValues = "";             //伤害基准值

    public string desc = "";                       //技能的描述信息

    public string gameSkillSprite;                 //游戏中技能使用的范围图片

    public string gameSkillIcon;                   //游戏中技能使用的生成图片

    public string gradeSpriteName = "";                 //技能的级别

    public string attackValuesUI = "";             //UI面板中伤害基准值


    public string critValue = "";

    public string critMultipleValue = "";
	
	public int gameTypeUI;


    /// <summary>
    /// 获取技能对应的支付ID
    /// </summary>
    /// <param name='level'>
    /// 订单level.
    /// </param>
    public int getUpgradePayConfigID(int level)
    {
        // Levels are 1-based while the list is 0-based, so level 1 reads the first entry.
        level -= 1;
        return this.getIntFromString(this.upgradePayConfigIDs, level);
    }




    private int getIntFromString(string st, int level)
    {
        if (!string.IsNullOrEmpty(st))
        {
            string[] strs = st.Split(',');
            int v;
            // The index is clamped to the last entry: with "10,20,30" and level 5, the index 4
            // becomes 2, giving 30.
            if (int.TryParse(strs[Mathf.Min(strs.Length - 1, level)], out v))
            {
                return v;
            }
        }
        // Null or empty text, or an entry that is not an integer, yields 0.
        return 0;
    }

	/// <summary>
	/// Cache of the inventory item for itemID; Iitem fills it on first read.
	/// </summary>
	private Item _item;
    

    public void Init()
    {
    }

	
	public Item Iitem
	{
		get
		{
		    // A null result is not cached, so the lookup repeats on every read until the item
		    // exists.
		    if (_item == null)
		    {
		        _item = ItemManager.instance.GetItem(this.itemID);
		    }
		    return _item;
		}
	}

    #region event
    /// <summary>
    /// 购买成功回调
    /// </summary>
    public void dealSuccess(DealReason reason, int toLevel)
    {
        MusicManager.instance.PlaySkillUpgrade(this.skillID);

        switch (reason)
        {
            case DealReason.Unlock:
                // Adding 1 minus the current count sets the count to exactly one, e.g. count 0
                // adds 1; isGet then reports the skill as owned.
                ItemManager.instance.AddItem(itemID, 1 - this.Iitem.Count);
                ItemManager.instance.UpgradeItemTo(itemID,toLevel);
                UIManager.instance.showAlertTip("恭喜您解锁 " + this.skillName);
                this.addFreeItem(toLevel);
                break;
            case DealReason.Upgrade:
                ItemManager.instance.UpgradeItemTo(itemID,toLevel);
                this.addFreeItem(toLevel);
			    // The fight value is raised by the power computed from the new level's attack
			    // value; the unlock branch skips this step.
			    FightAddManger.instance.UpFightValue(this.getFightingValueDataByLevel(toLevel));
                break;
             case DealReason.QuickUpgrade:
                UIManager.instance.showAlertTip("恭喜您一键升级成功 " + this.skillName);
                ItemManager.instance.UpgradeItemTo(itemID,toLevel);
		        this.addFreeItem(toLevel);
			    FightAddManger.instance.UpFightValue(this.getFightingValueDataByLevel(toLevel));
                break;
        }

    }



    private void addFreeItem(int level)
    {
    }
	

    /// <summary>
    /// 获取快速操作的支付Id
    /// </summary>
    public int getPayConfigIDQuickReborn()
    {
        return 0;
    }

    /// <summary>
    /// 通过技能等级获取解锁的支付id
    /// </summary>
    public int getPayConfigIDUnlock()
    {
        return this.unlockPayConfigId;
    }

    /// <summary>
    /// 通过技能等级获取升级的支付id
    /// </summary>
    /// <param name="level">level</param>
    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return this.getUpgradePayConfigID(level);
    }

    /// <summary>
    /// 通过技能等级获取快速操作的支付id
    /// </summary>
    public int getPayConfigIDQuickUpgrade()
    {
        return this.quickUpgradePayConfigId;
    }

    /// <summary>
    /// 获取技能的最大等级
    /// </summary>
    public int getMaxLevel()
    {
        return this.maxLevel;
    }

    /// <summary>
    /// 获取技能最小的升级
    /// </summary>
    /// <returns>The minLevel.</returns>
    public int getMinLevel()
    {
        return this.minLevel;
    }

    /// <summary>
    /// 判断该技能是否已经解锁
    /// </summary>
    public bool isGet()
    {
        // Ownership means the item count is above zero.
        return Iitem.Count > 0;
    }

    /// <summary>
    /// 判断技能是否已经满级
    /// </summary>
    public bool isMaxLevel()
    {
        // A level above maxLevel also counts as full.
        return Iitem.Level >= this.maxLevel;
    }

    /// <summary>
    /// 最大的重生次数(废弃)
    /// </summary>
    /// <returns></returns>
    public int getRebornMaxCount()
    {
        return 0;
    }

    #endregion


    #region 数据
    /// <summary>
    /// 根据技能等级(等级表)获取伤害基准值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int getAttackUIDataByLevel(int level)
    {
        level -= 1;
        // Returns -1 when the string is empty or the level runs past it: with "100,200,300", level
        // 2 gives 200 and level 4 gives -1.
        if (!string.IsNullOrEmpty(attackValuesUI))
        {
            string[] strs = attackValuesUI.Split(',');
            if (level > (strs.Length - 1))
                return -1;
            else
                return int.Parse(strs[level].ToString());
        }
        else
            return-1;
    }
    

    /// <summary>
    /// 根据技能等级(技能.level)获取伤害基准值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int getAttackDataByLevel(int level)
    {
        // Picks entry level-1 through GameHelper.SplitByIndex; int.Parse throws if the picked text
        // is not an integer.
        return int.Parse(GameHelper.SplitByIndex(attackValues, level-1, ','));
    }

    /// <summary>
    /// 根据技能等级(技能的.level)获取战斗力
    /// </summary>
    public int getFightingValueDataByLevel(int level)
    {
        int attack = getAttackDataByLevel(level);
		// Only the attack value feeds the power calculation; the other two arguments are zero.
		return DataController.instance.CalculatePowerAddition(0,attack,0);
    }
	
	
	public float getCDTimeDataByLevel(int level)
	{
		// Same level-1 lookup as the attack value, parsed as a float.
		return float.Parse(GameHelper.SplitByIndex(cdTimeStr, level-1, ','));
	}

    #endregion


    /// <summary>
    ///  当前技能对应的暴击率
    /// </summary>
    public float crit
    {
        get
        {
            // Reads the entry for the skill's current level as given by GameHelper.getLevel; crit
            // multiple, hurt value and CD time below follow the same pattern.
            return float.Parse(GameHelper.SplitByIndex(critValue, GameHelper.getLevel(this) - 1, ','));
        }
    }

    /// <summary>
    ///  当前技能对应的暴击倍数
    /// </summary>
    public float critMultiple
    {
        get
        {
            return float.Parse(GameHelper.SplitByIndex(critMultipleValue, GameHelper.getLevel(this) - 1, ','));
        }
    }

    /// <summary>
    ///  当前技能对应的伤害    
    /// </summary>
    public float hurtValue
    {
        get
        {
            return this.getAttackDataByLevel(GameHelper.getLevel(this));
        }
    }

    /// <summary>
    ///  当前技能对应的CD时间
    /// </summary>
    public float cdTime
    {
        get
        {
            return this.getCDTimeDataByLevel(GameHelper.getLevel(this));
        }
    }
}
