using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roles' own weapons: item 300 + k belongs to role 100 + k. A weapon levels up to its role's top
/// level (its evolution target) and can be imbued up to MaxImbueLevel; its base damage is its role's
/// attack at the weapon's level.
/// </summary>
public class RoleWeaponManager
{
    public const int WEAPON_START_ID = 300;
    public const int MaxImbueLevel = 5;

    static RoleWeaponManager s_instance;
    public static RoleWeaponManager instance { get { return s_instance ?? (s_instance = new RoleWeaponManager()); } }

    public int RoleWeaponCount { get { return RoleManager.instance.RoleCount; } }

    RoleAttr RoleOf(int weaponId) { return RoleManager.instance.GetRoleAttrsByItemID(weaponId - WEAPON_START_ID + RoleManager.ROLE_START_ID); }

    public bool HasGotWeapon(int weaponId) { return ItemManager.instance.GetItem(weaponId).Count > 0; }

    public List<int> GetLockedRoleWeaponId()
    {
        List<int> ids = new List<int>();
        for (int id = WEAPON_START_ID; id < WEAPON_START_ID + RoleWeaponCount; id++)
            if (!HasGotWeapon(id)) ids.Add(id);
        return ids;
    }

    public bool IsAllWeaponGot() { return GetLockedRoleWeaponId().Count == 0; }

    /// <summary>The weapon gift holds every role weapon: once bought, none is left to get.</summary>
    public bool IsWeaponGiftHasBuy() { return IsAllWeaponGot(); }

    public int GetEvoTargetLevel(int weaponId)
    {
        RoleAttr role = RoleOf(weaponId);
        return role == null ? 1 : role.maxLevel;
    }

    /// <summary>The role's weapon (roleId -1: the current role) is owned and below its target level.</summary>
    public bool CurWeaponCanEvo(int roleId)
    {
        if (roleId < 0) roleId = RoleManager.instance.cur_RoleId;
        int weaponId = roleId - RoleManager.ROLE_START_ID + WEAPON_START_ID;
        return HasGotWeapon(weaponId) && ItemManager.instance.GetItem(weaponId).Level < GetEvoTargetLevel(weaponId);
    }

    public int GetImbueLevel(int weaponId) { return PlayerUtils.GetInt("weapon_imbue_" + weaponId, 0); }

    public void AddImbueLevel(int weaponId, int add)
    {
        PlayerUtils.Save("weapon_imbue_" + weaponId, Mathf.Clamp(GetImbueLevel(weaponId) + add, 0, MaxImbueLevel));
    }

    public int GetOriginBuffDamage(int weaponId)
    {
        RoleAttr role = RoleOf(weaponId);
        return role == null ? 0 : role.getAttackDataByLevel(Mathf.Max(1, ItemManager.instance.GetItem(weaponId).Level));
    }

    public GameObject GetWeaponModelById(int weaponId)
    {
        GameObject prefab = Resources.Load<GameObject>("Players/Weapon/Weapon_" + weaponId);
        return prefab != null ? Object.Instantiate(prefab) : new GameObject("Weapon_" + weaponId);
    }
}
