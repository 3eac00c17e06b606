/// <summary>
/// Push types as the push config stores them (see PushItem.GetItemID/GetPushId).
/// </summary>
public enum PushBuyType
{
    None = 0,
    Role = 1,
    RoleUpgrad = 2,
    Equipment = 3,
    EquipmentUpgrad = 4,
    Weapon = 5,
    Clothes = 6,
    Vip = 7,
    RoleWeapon = 8,
    RoleWeaponUpgrad = 9,
    Card = 101,
    VipPrivilege = 102,
    RolePropertyUpgrad = 201,
}
