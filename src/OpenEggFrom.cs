/// <summary>Where a draw (or the difficulty picker before a run) was opened from.</summary>
public enum OpenEggFrom
{
    Normal,
    Weapon,
    Equip,
    Pet,
    PlayerWeapon,
    Activity,
    Endless,
    TowerEndless,
    EquipmentInfo,
    WeaponInfo,
    PetInfo,
    WeaponEquipInfo,
    主界面 = Normal,
    EndLess = Endless,
    TowerEndLess = TowerEndless,
    Mode = Activity,
}
