global using EquipmentManage = EquipmentManager;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment table (Resources/EquipmentConfig): every role's weapon in its three stages (items
/// 850 on). Callers know it under two names (EquipmentManager and EquipmentManage); they are one.
/// </summary>
public class EquipmentManager
{
    public const string ConfigName = "EquipmentConfig";

    static EquipmentManager s_instance;
    public static EquipmentManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new EquipmentManager();
                FileUtil.loadConfig(ConfigName, ref s_instance.equips, null, false);
                s_instance.equips.Sort((a, b) => a.itemID.CompareTo(b.itemID));
            }
            return s_instance;
        }
    }

    public List<EquipmentConfig> equips = new List<EquipmentConfig>();

    public int EquipCount { get { return equips.Count; } }

    /// <summary>The highest level any equipment reaches.</summary>
    public int EquipMaxLeve
    {
        get
        {
            int max = 0;
            foreach (EquipmentConfig e in equips) max = Mathf.Max(max, e.maxLevel);
            return max;
        }
    }

    public EquipmentConfig getEquipmentByItemID(int itemId)
    {
        return equips.Find(e => e.itemID == itemId);
    }

    /// <summary>The weapon's next stage (itself at the last stage).</summary>
    public EquipmentConfig getNextEquipmentItemID(EquipmentConfig config)
    {
        if (config.step >= 3) return config;
        return getEquipmentByItemID(config.itemID + 1) ?? config;
    }

    /// <summary>The weapon the role carries; roleId -1 is the current role.</summary>
    public int GetEquipidByRole(int roleId)
    {
        if (roleId < 0) roleId = RoleManager.instance.cur_RoleId;
        RoleAttr role = RoleManager.instance.GetRoleAttrsByItemID(roleId < 100 ? roleId + 100 : roleId);
        return role == null ? -1 : role.getCurWeaponItemID();
    }

    public int GetCurrentEquipId() { return GetEquipidByRole(-1); }

    public bool IsGetCurrentEquip()
    {
        EquipmentConfig e = getEquipmentByItemID(GetCurrentEquipId());
        return e != null && e.isGet();
    }

    public bool IsCruEquipMaxLevel(int roleId)
    {
        EquipmentConfig e = getEquipmentByItemID(GetEquipidByRole(roleId));
        return e == null || GameHelper.isMaxLevel(e);
    }

    /// <summary>The current role's weapon has reached its last stage at its last level.</summary>
    public bool IsWeaponMaxLvel()
    {
        EquipmentConfig e = getEquipmentByItemID(GetCurrentEquipId());
        return e == null || (e.step == 3 && GameHelper.isMaxLevel(e));
    }

    public bool IsGetAllEquip() { return equips.TrueForAll(e => e.isGet()); }

    /// <summary>The equipment gift holds every equipment: once bought, nothing is left to get.</summary>
    public bool IsEquipGiftHasBuy() { return IsGetAllEquip(); }

    public List<int> GetLockedEquipId()
    {
        return equips.FindAll(e => !e.isGet()).ConvertAll(e => e.itemID);
    }

    public string GetQualitySpriteName(int quality) { return "UI_quality_" + quality; }

    public string GetEquipSpriteByRole(int roleId)
    {
        return ItemManager.instance.GetItem(GetEquipidByRole(roleId)).spriteName;
    }

    /// <summary>The equipment's model (its levelsModel prefab) under parent.</summary>
    public GameObject GetEquipModel(int itemId, Transform parent)
    {
        EquipmentConfig e = getEquipmentByItemID(itemId);
        GameObject prefab = e == null ? null : Resources.Load<GameObject>(e.levelsModel);
        GameObject model = prefab != null ? Object.Instantiate(prefab) : new GameObject("Equip_" + itemId);
        if (parent != null) model.transform.SetParent(parent, false);
        return model;
    }
}
