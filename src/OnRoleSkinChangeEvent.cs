/// <summary>
/// GameEvent carrying a role id together with its current and previous skin ids.
/// </summary>
public class OnRoleSkinChangeEvent : GameEvent
{
    public int roleId;
    public int curSkinId;
    public int preSkinId;

    public OnRoleSkinChangeEvent(int roleId, int curSkinId, int preSkinId)
    {
        this.roleId = roleId;
        this.curSkinId = curSkinId;
        this.preSkinId = preSkinId;
    }
}
