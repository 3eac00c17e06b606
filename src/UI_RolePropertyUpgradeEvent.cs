/// <summary>
/// Heard under "RolePropertyUpgradeEvent" (RolePropertyUI).
/// </summary>
public class UI_RolePropertyUpgradeEvent : GameEvent
{
    public int propertyId;

    public UI_RolePropertyUpgradeEvent(int propertyId) : base("RolePropertyUpgradeEvent")
    {
        this.propertyId = propertyId;
    }
}
