/*
 * Loads the role table once into a list sorted by item id and a lookup by id, and stores the
 * selected role through PlayerUtils. Several differently named members answer the same queries.
 * Ids below 100 are read as offsets from the first role. Levels and ownership come from
 * ItemManager and from each RoleAttr.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roles: the role table (Resources/RoleConfig) and the role the player runs with, kept under
/// "CurRoleId" as DataController.SaveGameData keeps it. A role is the item 100 + its index.
/// </summary>
public class RoleManager : IManager
{
    public const string ConfigName = "RoleConfig";
    public const int ROLE_START_ID = 100;

    private static RoleManager s_instance;
    public static RoleManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new RoleManager();
                s_instance.LoadConfig();
            }
            return s_instance;
        }
    }

    private readonly List<RoleAttr> m_Roles = new List<RoleAttr>();
    private readonly Dictionary<int, RoleAttr> m_RolesById = new Dictionary<int, RoleAttr>();

    private void LoadConfig()
    {
        List<RoleAttr> configs = new List<RoleAttr>();
        FileUtil.loadConfig(ConfigName, ref configs, null, false);
        // Sorting puts m_Roles in item-id order; a repeated id keeps both list entries, but the
        // dictionary holds only the later one.
        configs.Sort((a, b) => a.itemID.CompareTo(b.itemID));
        foreach (RoleAttr attr in configs)
        {
            m_Roles.Add(attr);
            m_RolesById[attr.itemID] = attr;
        }
    }

    public int cur_RoleId
    {
        get
        {
            int id = PlayerUtils.GetInt("CurRoleId", ROLE_START_ID);
            // A saved id missing from the table, or no save at all, falls back to role 100; the
            // setter stores any value without checking it.
            return m_RolesById.ContainsKey(id) ? id : ROLE_START_ID;
        }
        set { PlayerUtils.Save("CurRoleId", value); }
    }

    public int curRoleID { get { return cur_RoleId; } set { cur_RoleId = value; } }
    public int ICurrentID { get { return cur_RoleId; } set { cur_RoleId = value; } }
    /// <summary>
    /// Only the first id of a set list is used; null or empty lists are ignored.
    /// </summary>
    public List<int> ICurrentIDs { get { return new List<int> { cur_RoleId }; } set { if (value != null && value.Count > 0) cur_RoleId = value[0]; } }
    public List<IPayData> IData { get { return m_Roles.ConvertAll(r => (IPayData)r); } }

    public void setCurRoleItemID(int itemId) { cur_RoleId = itemId; }

    public int RoleCount { get { return m_Roles.Count; } }
    public int getRoleCount() { return m_Roles.Count; }
    public int GetRoleCount() { return m_Roles.Count; }
    public List<RoleAttr> GetRoleAttrs() { return m_Roles; }

    /// <summary>A role by its item id; an index under 100 counts from the first role.</summary>
    public RoleAttr GetRoleAttrsByItemID(int itemId)
    {
        // For example, 2 becomes 102; unknown ids return null.
        if (itemId < ROLE_START_ID) itemId += ROLE_START_ID;
        RoleAttr attr;
        m_RolesById.TryGetValue(itemId, out attr);
        return attr;
    }

    public RoleAttr getRoleAttrsByItemID(int itemId) { return GetRoleAttrsByItemID(itemId); }
    public RoleAttr getRoleAttr(int itemId) { return GetRoleAttrsByItemID(itemId); }

    public RoleAttr getRolesbyShowIndex(int showIndex)
    {
        return m_Roles.Find(r => r.showIndex == showIndex);
    }

    public RoleAttr getRoleAttrsByItemIDByIndex(int showIndex) { return getRolesbyShowIndex(showIndex); }

    public int GetRoleLevel(int role) { return ItemManager.instance.GetItem(role < ROLE_START_ID ? role + ROLE_START_ID : role).Level; }

    public int GetRoleMaxLevel()
    {
        RoleAttr attr = GetRoleAttrsByItemID(cur_RoleId);
        // With no row for the current role, the cap is 1.
        return attr != null ? attr.maxLevel : 1;
    }

    public bool IsCruRoleMaxLevel()
    {
        return ItemManager.instance.GetItem(cur_RoleId).Level >= GetRoleMaxLevel();
    }

    public int GetOwnRoleCount()
    {
        return m_Roles.FindAll(r => r.isGet()).Count;
    }

    /// <summary>
    /// With an empty table both counts are zero, so this returns true.
    /// </summary>
    public bool IsAllRoleUnlock() { return GetOwnRoleCount() == m_Roles.Count; }
    public bool IsAllRoleUnLock() { return IsAllRoleUnlock(); }

    public bool IsRoleGiftHasBuy() { return ItemManager.instance.GetItem(ItemID.人物亏本礼包).Count > 0; }

    public List<int> GetLockedRoleIds()
    {
        return m_Roles.FindAll(r => !r.isGet()).ConvertAll(r => r.itemID);
    }

    public bool isBear(int itemId)
    {
        RoleAttr attr = GetRoleAttrsByItemID(itemId);
        // Bears are roles whose roleTag starts with "bear".
        return attr != null && attr.roleTag.StartsWith("bear");
    }

    /// <summary>The role that plays the given position in the football modes.</summary>
    public int GetProfession(SPORT_PROFESSION profession)
    {
        RoleAttr attr = m_Roles.Find(r => r.profession == (int)profession);
        // Returns the first role with that profession; if none matches, it falls back to role 100.
        return attr != null ? attr.itemID : ROLE_START_ID;
    }

    /// <summary>A new copy of the role's menu model (Resources "Player/GameModel/Player_" + item id).</summary>
    public GameObject getRoleModel(int role)
    {
        if (role < ROLE_START_ID) role += ROLE_START_ID;
        GameObject prefab = Resources.Load<GameObject>("Player/GameModel/Player_" + role);
        // A missing prefab yields an empty named object instead of null.
        GameObject model = prefab != null ? Object.Instantiate(prefab) : new GameObject("Player_" + role);
        // The role prefab's pose control, wearing the role's own shoes (shoe 1500 is the first role's).
        if (model.GetComponent<RoleModelAnimationControl>() == null)
        {
            // Adding the component while the object is inactive delays its Awake until
            // reactivation, so m_ShoesId is already set when it wakes. For example, role 103 gets
            // shoes 1503.
            model.SetActive(false);
            model.AddComponent<RoleModelAnimationControl>().m_ShoesId = 1500 + role - ROLE_START_ID;
            model.SetActive(true);
        }
        return model;
    }
}
