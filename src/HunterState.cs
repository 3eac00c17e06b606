/// <summary>
/// Four named values, IntoScreen through Taunt, numbered 0 to 3.
/// </summary>
public enum HunterState
{
    IntoScreen,
    Normal,
    BackoutScreen,
    Taunt
}
