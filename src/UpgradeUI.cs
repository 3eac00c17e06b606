/// <summary>Role select's upgrade button: the role's upgrade screen is RoleUpgradeUI, opened on the role's item id.</summary>
public static class UpgradeUI
{
    public static void Show(int itemId, EnterUpgradeUIReason reason)
    {
        RoleUpgradeUI.Show(itemId);
    }
}
