/// <summary>
/// The one-key offer pushed for a role (after it is bought, or when a task hands it out): the one-key button to the top
/// level is RoleUpgradeUI's, so the offer opens that screen on the role.
/// </summary>
public static class PushOneKeyPanel
{
    public static void Show(int itemId)
    {
        RoleUpgradeUI.Show(itemId);
    }
}
