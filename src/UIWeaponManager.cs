using UnityEngine;

/// <summary>
/// The evolution of the role weapons (items 300 on): each weapon evolves up to MaxEvoLevel times, and
/// each evolution raises the level it may reach by its role's top level.
/// </summary>
public class UIWeaponManager
{
    public const int MaxEvoLevel = 3;

    static UIWeaponManager s_instance;
    public static UIWeaponManager instance { get { return s_instance ?? (s_instance = new UIWeaponManager()); } }

    public int GetWeaponIdByRole(int roleId)
    {
        if (roleId < RoleManager.ROLE_START_ID) roleId += RoleManager.ROLE_START_ID;
        return roleId - RoleManager.ROLE_START_ID + RoleWeaponManager.WEAPON_START_ID;
    }

    public int GetCurWeaponId() { return GetWeaponIdByRole(RoleManager.instance.cur_RoleId); }

    public int GetEvoLevel(int weaponId) { return PlayerUtils.GetInt("weapon_evo_" + weaponId, 0); }

    public bool GetCanEvolve(int weaponId) { return GetEvoLevel(weaponId) < MaxEvoLevel; }

    public void AddEvoLevel(int weaponId)
    {
        if (!GetCanEvolve(weaponId)) return;
        PlayerUtils.Save("weapon_evo_" + weaponId, GetEvoLevel(weaponId) + 1);
    }

    /// <summary>The highest level the weapon may reach at its present evolution.</summary>
    public int GetWeaponLevel(int weaponId)
    {
        return (GetEvoLevel(weaponId) + 1) * RoleWeaponManager.instance.GetEvoTargetLevel(weaponId);
    }

    public bool IsCurWeaponMaxEvoLevel() { return !GetCanEvolve(GetCurWeaponId()); }

    public GameObject GetLevelModel(int level)
    {
        GameObject prefab = Resources.Load<GameObject>("Players/Weapon/WeaponLevel_" + level);
        return prefab != null ? Object.Instantiate(prefab) : new GameObject("WeaponLevel_" + level);
    }
}
