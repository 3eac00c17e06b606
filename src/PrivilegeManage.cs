/*
 * Loads privilege reward rows from the config named privilegeattrs into a dictionary keyed by ID.
 * Each row's init splits its infostring into item species, counts and three probability lists,
 * then logs an error for any list whose probabilities do not add up to 100. The lazily created
 * singleton fills the dictionary in Initialize and rebuilds it when the config loader reports an
 * update for that same name.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PrivilegeItem
{
    /**唯一ID */
    public int ID = 0;
    /**特权物品描述 */
    public string infostring = "";
    /**免费转盘物品种ID列表*/
    public List<int> m_itemSpecies;
    /**免费转盘物品数量列表*/
    public List<int> m_itemNumbers;
    /**免费转盘物品概率列表*/
    public List<float> m_itemProbabilityForFree;
    /**金币转盘物品概率列表*/
    public List<float> m_itemProbabilityForCoin;
    /**钻石转盘物品概率列表*/
    public List<float> m_itemProbabilityForDiamond;

    public PrivilegeItem() { }

    /// <summary>
    /// Entries are separated by '#' and fields by '_' in the order species, number, free, coin and
    /// diamond probability. For "1001_5_40_30_20#1002_1_60_70_80" the lists become species
    /// [1001,1002], numbers [5,1], free [40,60], coin [30,70] and diamond [20,80], and each
    /// probability list sums to 100. Values are appended to whatever the lists already hold.
    /// </summary>
    public void init()
    {
        if (string.IsNullOrEmpty(this.infostring) == false) {
            string[] m_itemParams = this.infostring.Split('#');
            for (int index = 0; index < m_itemParams.Length; index++)
            {
                string[] strs = m_itemParams[index].Split('_');
                int species;
                // A field that fails to parse is skipped without adding anything, so positions
                // across the lists can stop lining up.
                if (int.TryParse(strs[0], out species))
                {
                    m_itemSpecies.Add(species);
                }
                int number;
                if (int.TryParse(strs[1], out number))
                {
                    m_itemNumbers.Add(number);
                }
                float prob;
                if (float.TryParse(strs[2], out prob))
                {
                    m_itemProbabilityForFree.Add(prob);
                }
                //金币转盘物品概率
                if (strs.Length > 3)
                {
                    // The fourth and fifth fields are optional; when they are absent, the coin or
                    // diamond list gets no entry for that item.
                    float prob1;
                    if (float.TryParse(strs[3], out prob1))
                    {
                        m_itemProbabilityForCoin.Add(prob1);
                    }
                }
                //钻石转盘物品概率
                if (strs.Length > 4)
                {
                    float prob2;
                    if (float.TryParse(strs[4], out prob2))
                    {
                        m_itemProbabilityForDiamond.Add(prob2);
                    }
                }
            }

            //检测合法性
            //统计免费物品概率
            float allFreeprob = 0;
            // The check only logs and the item is still stored. The sum is compared exactly with
            // 100, and an empty list sums to 0, so it is reported too.
            int count = m_itemProbabilityForFree.Count;
            for (int index = 0; index < count; index++)
            {
                allFreeprob += m_itemProbabilityForFree[index];
            }
            if (allFreeprob != 100) HowinLog.Error(new object[] { "ID==" + this.ID + "_免费奖励物品概率和为 == " + allFreeprob + "——————请修正" });

            //统计金币物品概率
            allFreeprob = 0;
            count = m_itemProbabilityForCoin.Count;
            for (int index = 0; index < count; index++)
            {
                allFreeprob += m_itemProbabilityForCoin[index];
            }
            if (allFreeprob != 100) HowinLog.Error(new object[] { "ID==" + this.ID + "_金币奖励物品概率和为 == " + allFreeprob + "——————请修正" });

            //统计钻石物品概率
            allFreeprob = 0;
            count = m_itemProbabilityForDiamond.Count;
            for (int index = 0; index < count; index++)
            {
                allFreeprob += m_itemProbabilityForDiamond[index];
            }
            if (allFreeprob != 100) HowinLog.Error(new object[] { "ID==" + this.ID + "_钻石奖励物品概率和为 == " + allFreeprob + "——————请修正" });
        }
    }
}

/// <summary>
/// 特权管理
/// </summary>
public class PrivilegeManage
{
    /// <summary>
    /// Used both to load the config and to match update notifications in OnCfgUpdateResult.
    /// </summary>
    private const string c_privilege_attrs_filename = "privilegeattrs";

    public PrivilegeManage() { }

    private static PrivilegeManage s_instance = null;

    /// <summary>
    /// Created on first access; the dictionary stays empty until Initialize runs.
    /// </summary>
    public static PrivilegeManage instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new PrivilegeManage();
            }
            return s_instance;
        }
    }

    //存储特权数据
    private Dictionary<int, PrivilegeItem> m_dicPrivilege = new Dictionary<int, PrivilegeItem>();

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
        this.loadPrivilegeAttrs();
    }

    private void loadPrivilegeAttrs()
    {
        List<PrivilegeItem> list = new List<PrivilegeItem>();

        // Registers OnCfgUpdateResult as the update callback, so a later change to this config
        // triggers another load.
        FileUtil.loadConfig(c_privilege_attrs_filename, ref list, OnCfgUpdateResult, false);
        // Clearing first lets a reload replace all earlier entries instead of colliding with their
        // IDs.
        this.m_dicPrivilege.Clear();
        foreach (PrivilegeItem item in list)
        {
            item.init();
            // Dictionary.Add throws if two rows share an ID.
            this.m_dicPrivilege.Add(item.ID, item);
        }
    }

    /// <summary>
    /// Names of other configs are ignored; a matching name rebuilds the whole dictionary and runs
    /// init on each freshly loaded item.
    /// </summary>
    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals(c_privilege_attrs_filename))
        {
            this.loadPrivilegeAttrs();
        }
    }
}
