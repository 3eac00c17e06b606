using UnityEngine;

/// <summary>The weapon of a role, opened from role select.</summary>
public class UIRoleWeaponPanel : MonoBehaviour
{
    public const string Name = "UIRoleWeaponPanel";
    public static UIRoleWeaponPanel instance;
    public int weaponId;
    public EnterRoleWeapon from;
    void Awake()
    {
        instance = this;
    }

    public static void Show(int weaponId, EnterRoleWeapon from)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.weaponId = weaponId;
        instance.from = from;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
