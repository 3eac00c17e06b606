/// <summary>
/// Four named values, numbered 0 to 3 in declaration order.
/// </summary>
public enum CharacterState
{
    旧版道路普通模式,
    旧版道路引导线模式,
    新版道路普通模式,
    新版道路引导线模式
}
