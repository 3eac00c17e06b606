/// <summary>
/// Role select's equipment button: the equipment screen is WeaponUI (it pays at PayPosCustom.EquipmentUI), shown on
/// the stages of the role that carries the equipment.
/// </summary>
public static class EquipmentUI
{
    public enum EnterEquipType
    {
        normal,
    }

    public static void Show(int equipId, int depth, EnterEquipType enterType)
    {
        RoleAttr role = RoleManager.instance.GetRoleAttrs().Find(r => equipId >= r.weaponID && equipId < r.weaponID + 3);
        if (role != null)
        {
            ChallengeManager.SelectRoleIndex = role.showIndex;
        }
        WeaponUI.Show();
    }
}
