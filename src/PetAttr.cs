/*
 * Holds one pet's configuration and implements IPayData so payment code can unlock or level the
 * pet. Iitem lazily caches the pet's inventory Item, which dealSuccess, isGet and the skill lookup
 * all read. Init must run before GetPetCanUseSkillIdList, which otherwise finds no parsed skills
 * and returns an empty list.
 */
using System.Collections.Generic;

[System.Serializable]
public partial class PetAttr : IPayData
{
    //道具ID
    public int itemId;
    //名字
    public string name;
    //描述
    public string describe;
    //最小等级
    public int minLevel = 1;
    //最大等级
    public int maxLevel = 5;
    //孵蛋时间
    public int hatchTime = 0;
    //火钻孵化
    public int onekeyHatchPayId = 0;
    //增益类型(暂时定为1加成蛋糕，2加成金币，3加成宝石，4加成骨头，5加成水果，6加成鱼)
    public int additionId = 0;
    //技能
    public string skillId = "";
    //解锁花费ID
    public int unlockPayconfigId;
    //蜂蜜培养
    public int upgradePayId = 0;
    //小时孵蛋
    public int hatchUpgradePayId = 0;
    //一键培养
    public int onekeyUpgradePayId;
    //成就类型
    public int achievementType = 0;
    //成就值
    public int achievementValue = 0;
    //成就描述
    public string achievementDescribe = "";

    /// <summary>
    /// Row i holds a skill id in column 0 and the pet level it needs in column 1; Init fills it.
    /// </summary>
    public int[,] m_SkillIDList;

    private Item m_Item;
    /// <summary>
    /// Fetched once and cached, so later calls return the same Item even if itemId changes.
    /// </summary>
    public Item Iitem
    {
        get
        {
            if (m_Item == null)
            {
                m_Item = ItemManager.instance.GetItem(itemId);
            }
            return m_Item;
        }
    }

    #region 处理IPayData接口

    /// <summary>
    /// 处理支付成功的事件
    /// </summary>
    /// <param name="reason">支付原因</param>
    /// <param name="toLevel">升级至的等级</param>
    public void dealSuccess(DealReason reason, int toLevel)
    {
        // Reasons not listed here fall through the switch without any change.
        switch (reason)
        { //解锁宠物,升级宠物
            case DealReason.UNLOCK:
            case DealReason.ItemPresent:
                PetManager.instance.SavePetHatchState(itemId, HatchState.已购买未开始孵化);
                // Adds 1 minus the current count so that the count ends at 1: a count of 0 gets 1
                // added, and a count of 1 gets 0 added.
                ItemManager.instance.AddItem(itemId, 1 - Iitem.Count);
                ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                break;
            case DealReason.UPGRADE:
            case DealReason.ItemUpgrade:
                ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                break;
            case DealReason.QUICKUPGRADE:
            case DealReason.ItemOnekeyUpgrade:
                ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                break;
        }
    }

    public int getMaxLevel()
    {
        return maxLevel;
    }

    public int getMinLevel()
    {
        return minLevel;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return onekeyUpgradePayId;
    }

    public int getPayConfigIDUnlock()
    {
        return unlockPayconfigId;
    }

    public int getPayConfigIDUpgradeByLevel(int level = 0)
    {
        //level不起任何作用
        return 0;
    }

    public bool isGet()
    {
        return Iitem.Count > 0;
    }

    #endregion

    /// <summary>
    /// 这个方法如果速度不够再优化，已知问题，应该在服务器返回数据的时候处理
    /// </summary>
    public void Init()
    {
        if (!string.IsNullOrEmpty(skillId))
        {
            // skillId is a comma-separated list of id_level pairs; for example "3_1,7_4" gives
            // rows {3,1} and {7,4}.
            string[] _sid = skillId.Split(',');
            int _length = _sid.Length;
            m_SkillIDList = new int[_length, 2];
            for (int i = 0; i < _length; i++)
            {
                string[] _skillLevelArr = _sid[i].Split('_');
                int _skillID = int.Parse(_skillLevelArr[0]);
                // An entry without an underscore throws IndexOutOfRangeException, and a
                // non-numeric part makes int.Parse throw FormatException.
                int _skillLevel = int.Parse(_skillLevelArr[1]);
                m_SkillIDList[i, 0] = _skillID;
                m_SkillIDList[i, 1] = _skillLevel;
            }
        }
    }
    private List<int> m_CanUseSkillIdList = new List<int>();
    public List<int> GetPetCanUseSkillIdList()
    {
        // The same list instance is cleared and refilled on every call, so a reference a caller
        // holds changes on the next call.
        m_CanUseSkillIdList.Clear();
        if (m_SkillIDList != null && m_SkillIDList.GetLength(0) > 0)
        {
            int _length = m_SkillIDList.GetLength(0);
            for (int i = 0; i < _length; i++)
            {
                // A skill is usable once the item's level reaches its required level; with the
                // rows above and level 3, only 3 is returned.
                if (Iitem.Level >= m_SkillIDList[i, 1])
                {
                    m_CanUseSkillIdList.Add(m_SkillIDList[i, 0]);
                }
            }
            return m_CanUseSkillIdList;
        }
        else
        {
            return m_CanUseSkillIdList;
        }
    }

}
