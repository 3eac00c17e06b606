using System.Collections.Generic;

/// <summary>
/// The properties of one role: the role's level and experience, each property's level and clicks
/// towards the next, and the fight value the upgrades added. Kept in PlayerUtils.
/// </summary>
public class RolePropertyConfig
{
    public int roleId;
    public int MaxLvel;
    List<RoleProperty> m_Properties;
    List<RoleLevelProperty> m_Levels;

    public RolePropertyConfig(int roleId, int maxLevel, List<RoleProperty> properties, List<RoleLevelProperty> levels)
    {
        this.roleId = roleId;
        MaxLvel = maxLevel;
        m_Properties = properties;
        m_Levels = levels;
    }

    string Key(string name) { return "RoleProp_" + roleId + "_" + name; }

    public int GetRoleLevel() { return PlayerUtils.GetInt(Key("level"), 1); }

    public void SetRoleLevel(int level)
    {
        int from = GetRoleLevel();
        PlayerUtils.Save(Key("level"), level < MaxLvel ? level : MaxLvel);
        GameEventDispatcher.dispatcherEvent(this, new ItemUpgradeEvent((ItemID)roleId, from, GetRoleLevel()));
    }

    public int Experience
    {
        get { return PlayerUtils.GetInt(Key("exp"), 0); }
        set { PlayerUtils.Save(Key("exp"), value); }
    }

    /// <summary>The role's own fight value from the fight table, plus what the upgrades added.</summary>
    public int FightValue
    {
        get
        {
            int baseValue = 0;
            if (FightValueManger.instance != null)
            {
                FightValueData data = FightValueManger.instance.GetFightValueData(roleId);
                if (data != null) baseValue = data.baseCombatValue + data.addLevelValue * (GetRoleLevel() - 1);
            }
            return baseValue + PlayerUtils.GetInt(Key("fight"), 0);
        }
    }

    public void AddFightValue(int value) { PlayerUtils.Save(Key("fight"), PlayerUtils.GetInt(Key("fight"), 0) + value); }

    public RoleLevelProperty GetLvelPropertyByLevel(int level)
    {
        return m_Levels[System.Math.Min(System.Math.Max(level, 1), m_Levels.Count) - 1];
    }

    public int GetPropertyLevel(int propertyId) { return PlayerUtils.GetInt(Key("p" + propertyId), 0); }

    public int GetUpgradeCount(int propertyId) { return PlayerUtils.GetInt(Key("c" + propertyId), 0); }

    /// <summary>Counts upgrade clicks; a full count raises the property one level and starts again.</summary>
    public void AddUpgradeCount(int count, int propertyId)
    {
        int level = GetPropertyLevel(propertyId);
        int clicks = GetUpgradeCount(propertyId) + count;
        int need = GetRoleProperty(propertyId, level).upgradeCount;
        while (clicks >= need && level < MaxLvel)
        {
            clicks -= need;
            level++;
            need = GetRoleProperty(propertyId, level).upgradeCount;
        }
        bool up = level > GetPropertyLevel(propertyId);
        PlayerUtils.Save(Key("p" + propertyId), level);
        PlayerUtils.Save(Key("c" + propertyId), level < MaxLvel ? clicks : 0);
        if (up) GameEventDispatcher.dispatcherEvent(this, new UI_RolePropertyUpgradeEvent(propertyId));
    }

    /// <summary>The property at a level; -1 means its current level.</summary>
    public RoleProperty GetRoleProperty(int propertyId, int level = -1)
    {
        RoleProperty p = m_Properties.Find(x => x.id == propertyId);
        return p.AtLevel(level < 0 ? GetPropertyLevel(propertyId) : level);
    }

    public List<RoleProperty> GetProperties() { return m_Properties; }

    public float GetPropertyAdd(int propertyId) { return GetRoleProperty(propertyId).value; }

    public string GetPropertyName(int propertyId) { return m_Properties.Find(x => x.id == propertyId).Name; }

    /// <summary>The clicks still open below the role level, over the unlocked properties.</summary>
    public int GetOnekeyUpgradeCount()
    {
        int total = 0;
        int roleLevel = GetRoleLevel();
        foreach (RoleProperty p in m_Properties)
        {
            if (p.unlockLevel > roleLevel) continue;
            for (int lv = GetPropertyLevel(p.id); lv < roleLevel && lv < MaxLvel; lv++)
                total += p.upgradeCount - (lv == GetPropertyLevel(p.id) ? GetUpgradeCount(p.id) : 0);
        }
        return total;
    }

    /// <summary>The full price of those clicks, before the one-key discount.</summary>
    public int GetOneKeyUpgradePrice()
    {
        int total = 0;
        int roleLevel = GetRoleLevel();
        foreach (RoleProperty p in m_Properties)
        {
            if (p.unlockLevel > roleLevel) continue;
            for (int lv = GetPropertyLevel(p.id); lv < roleLevel && lv < MaxLvel; lv++)
                total += (p.upgradeCount - (lv == GetPropertyLevel(p.id) ? GetUpgradeCount(p.id) : 0)) * (p.price + p.priceAdd * lv);
        }
        return total;
    }

    public float GetOneKeyDisCount() { return 0.8f; }
}
