using UnityEngine;

/// <summary>
/// The weapon of a role (item 300 + k of role 100 + k), opened from role select: the role it belongs to, its level
/// and damage, and while it is not owned the way to get it, the weapon gift that holds every role weapon.
/// </summary>
public class UIRoleWeaponPanel : MonoBehaviour
{
    public const string Name = "UIRoleWeaponPanel";
    public static UIRoleWeaponPanel instance;
    public UILabel labRole;
    public UILabel labLevel;
    public UILabel labDamage;
    public GameObject btnGet;
    public int weaponId;
    public EnterRoleWeapon from;
    void Awake()
    {
        instance = this;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    /// <summary>The weapon got (by the gift) shows at once.</summary>
    void OnItemCountChange(object sender, GameEvent evt)
    {
        if ((int)((ItemCountChangeEvent)evt).itemId == weaponId) Refresh();
    }

    public static void Show(int weaponId, EnterRoleWeapon from)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.weaponId = weaponId;
        instance.from = from;
        instance.Refresh();
    }

    void Refresh()
    {
        RoleWeaponManager weapons = RoleWeaponManager.instance;
        labRole.text = RoleManager.instance.GetRoleAttrsByItemID(weaponId - RoleWeaponManager.WEAPON_START_ID + RoleManager.ROLE_START_ID).name;
        labLevel.text = "LV." + ItemManager.instance.GetItem(weaponId).Level + "/" + weapons.GetEvoTargetLevel(weaponId);
        labDamage.text = weapons.GetOriginBuffDamage(weaponId).ToString();
        btnGet.SetActive(!weapons.HasGotWeapon(weaponId));
    }

    public void OnGet()
    {
        MusicManager.instance.PlayBtnClick();
        UIWeaponGiftPanel.Show(UIManager.instance.GetTopPanelZ() + 500);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
