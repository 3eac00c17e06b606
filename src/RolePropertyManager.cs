using System.Collections.Generic;

/// <summary>
/// The property upgrades of the roles (table RolePropertyConfig): per role its level, experience
/// and property levels; experience raises the current role's level, one-key upgrades fill every
/// open property up to the role level for coins at a discount.
/// </summary>
public class RolePropertyManager
{
    const string CONFIGNAME = "RolePropertyConfig";
    const int MAX_LEVEL = 30;

    class Table
    {
        public List<RoleProperty> properties = new List<RoleProperty>();
        public List<RoleLevelProperty> levels = new List<RoleLevelProperty>();
    }

    static RolePropertyManager s_Instance;
    public static RolePropertyManager instance
    {
        get
        {
            if (s_Instance == null) s_Instance = new RolePropertyManager();
            return s_Instance;
        }
    }

    Table m_Table = new Table();
    Dictionary<int, RolePropertyConfig> m_Configs = new Dictionary<int, RolePropertyConfig>();
    bool m_InOneKey;

    RolePropertyManager()
    {
        FileUtil.loadConfig<Table>(CONFIGNAME, ref m_Table, null, false);
    }

    public RolePropertyConfig GetRoleProperty(int roleId)
    {
        RolePropertyConfig config;
        if (!m_Configs.TryGetValue(roleId, out config))
        {
            config = new RolePropertyConfig(roleId, MAX_LEVEL, m_Table.properties, m_Table.levels);
            m_Configs[roleId] = config;
        }
        return config;
    }

    /// <summary>The level of the current role.</summary>
    public int GetRoleLevel()
    {
        return GetRoleProperty(GameDataManager.getCurrentRoleId()).GetRoleLevel();
    }

    /// <summary>No unlocked property of the role can go higher below its level.</summary>
    public bool IsRolePropertyMaxLevel(int roleId)
    {
        return GetUnmaxProperty(roleId).Count == 0;
    }

    /// <summary>The ids of the role's unlocked properties still below the role level.</summary>
    public List<int> GetUnmaxProperty(int roleId)
    {
        RolePropertyConfig config = GetRoleProperty(roleId);
        int roleLevel = config.GetRoleLevel();
        List<int> ids = new List<int>();
        foreach (RoleProperty p in config.GetProperties())
            if (p.unlockLevel <= roleLevel && config.GetPropertyLevel(p.id) < roleLevel && config.GetPropertyLevel(p.id) < config.MaxLvel)
                ids.Add(p.id);
        return ids;
    }

    /// <summary>Experience for the current role; each full bar raises its level, up to the top.</summary>
    public void AddExerperience(int exp)
    {
        RolePropertyConfig config = GetRoleProperty(GameDataManager.getCurrentRoleId());
        int total = config.Experience + exp;
        int level = config.GetRoleLevel();
        while (level < config.MaxLvel && total >= config.GetLvelPropertyByLevel(level).experence)
        {
            total -= config.GetLvelPropertyByLevel(level).experence;
            level++;
        }
        config.Experience = level < config.MaxLvel ? total : 0;
        if (level != config.GetRoleLevel()) config.SetRoleLevel(level);
    }

    /// <summary>
    /// Raises every open property of the role up to the role level, paying the discounted price in
    /// the properties' currency; false when nothing is left to raise. Too little money opens the
    /// purchase and raises nothing.
    /// </summary>
    public bool OnekeyUpgradeProperty(int roleId, PayPos pos)
    {
        RolePropertyConfig config = GetRoleProperty(roleId);
        List<int> ids = GetUnmaxProperty(roleId);
        if (ids.Count == 0) return false;
        int priceItemId = config.GetRoleProperty(ids[0]).priceItemId;
        int price = (int)(config.GetOneKeyUpgradePrice() * config.GetOneKeyDisCount());
        m_InOneKey = true;
        if (ItemManager.instance.GetItem(priceItemId).Count < price)
        {
            // Once the missing money is bought the upgrade goes on, unless the screen closed meanwhile.
            PaymentManager.instance.StartBuyItem(-1, priceItemId, price, (paid, id, num) =>
            {
                if (paid && m_InOneKey) OnekeyUpgradeProperty(roleId, pos);
            });
            return true;
        }
        m_InOneKey = false;
        ItemManager.instance.UseItem(priceItemId, price);
        config.AddFightValue(price);
        int roleLevel = config.GetRoleLevel();
        foreach (int id in ids)
            while (config.GetPropertyLevel(id) < roleLevel && config.GetPropertyLevel(id) < config.MaxLvel)
                config.AddUpgradeCount(config.GetRoleProperty(id).upgradeCount - config.GetUpgradeCount(id), id);
        return true;
    }

    /// <summary>Closing the property screen ends a one-key upgrade in progress.</summary>
    public void EndOneKey()
    {
        m_InOneKey = false;
    }
}
