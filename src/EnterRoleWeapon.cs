/// <summary>
/// Two members, RolePanel at zero and GameRunPanel at one, the default.
/// </summary>
public enum EnterRoleWeapon
{
    RolePanel = 0,
    GameRunPanel = 1
}
