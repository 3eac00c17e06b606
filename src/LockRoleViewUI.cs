global using LockRoleAlertView = LockRoleViewUI;
using UnityEngine;

/// <summary>
/// Tells that the chosen role is locked, from the entry that tried to start with it: the role's name and unlock price,
/// a buy button, and a start with the role already chosen before. Role select closes it once the role is bought (its
/// other name is LockRoleAlertView).
/// </summary>
public class LockRoleViewUI : MonoBehaviour
{
    public const string Name = "LockRoleViewPanel";
    public static LockRoleViewUI instance;
    public UILabel labName;
    public PriceItem price;
    public int itemId;
    public EnterLockRoleRrom from;
    void Awake()
    {
        instance = this;
    }

    public static void Show(int itemId, EnterLockRoleRrom from)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.itemId = itemId;
        instance.from = from;
        instance.labName.text = ItemManager.instance.GetItem(itemId).name;
        instance.price.Refresh(RoleManager.instance.getRoleAttr(itemId).unlockPayConfigId);
    }

    public void OnBuy()
    {
        MusicManager.instance.PlayBtnClick();
        PayTools.BuyItem(itemId, RoleManager.instance.getRoleAttr(itemId).unlockPayConfigId, 1, PayPos.RolesUI, null);
    }

    /// <summary>Starts the mode it came from with the role chosen before.</summary>
    public void OnStartGame()
    {
        OnClose();
        RolesUI.instance.StartGameDontChangeRole(from);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
