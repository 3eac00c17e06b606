/*
 * Loads the skill config list and indexes it twice behind a lazily created singleton: by skillID
 * for config lookups and by itemID for the linked inventory items. Initialize must run before any
 * lookup, and a config update for the same file name reloads it.
 */
using System.Collections.Generic;

public partial class SkillManager
{

    #region 变量
    static SkillManager _instance;
    private Dictionary<int, SkillConfig> mSkillAttrs = new Dictionary<int, SkillConfig>();
    private Dictionary<int, Item> m_dicShowSkill = new Dictionary<int, Item>();
    private const string Skill_Att_File_Name = "skillConfig";

    #endregion

    #region 构造，初始化
    public Item getItembyItemID(int itemid)
    {
        // Unlike getSkillAttrsBySkillID, this indexer throws when the item ID was never loaded.
        return m_dicShowSkill[itemid];
    }

    public int curRoleLevel = 1;

    public void Initialize()
    {
        LoadSKillAttrCfg();

    }

    void LoadSKillAttrCfg()
    {
        List<SkillConfig> listSC = new List<SkillConfig>();
		
        // OnCfgUpdateResult is handed over so a later update of this file triggers a fresh load.
        FileUtil.loadConfig<List<SkillConfig>>(Skill_Att_File_Name, ref listSC,OnCfgUpdateResult, false);
        if (listSC != null && listSC.Count > 0)
        {
            int num = listSC.Count;
            // The dictionaries are cleared only when the load returns entries; on failure the old
            // data stays.
            mSkillAttrs.Clear();
            m_dicShowSkill.Clear();
            SkillConfig tcc;

            for (int i = 0; i < num; i++)
            {
                tcc = listSC[i];
                tcc.Init();
                
                // Dictionary.Add throws on a repeated itemID or skillID, so each must be unique in
                // the file.
                m_dicShowSkill.Add(tcc.itemID, ItemManager.instance.GetItem(tcc.itemID));
                mSkillAttrs.Add(tcc.skillID, tcc);
            }
        }
        else
        {
            DortanorLog.Error("加载技能配置文件出错");
        }
    }

    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == Skill_Att_File_Name)
        {
            LoadSKillAttrCfg();
        }
    }

    /// <summary>
    /// 获取id
    /// </summary>
    /// <param name='skillID'>
    /// SKill I.
    /// </param>
    public SkillConfig getSkillAttrsBySkillID(int skillID)
    {
        if (mSkillAttrs.ContainsKey(skillID))
        {
            return mSkillAttrs[skillID];
        }
        return null;
    }

    public static SkillManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkillManager();
            }
            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// 判断itemid是否存在于技能的List中
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public bool isItemIDExistSKillManger(int itemId)
    {
        return m_dicShowSkill.ContainsKey(itemId);
    }
}
