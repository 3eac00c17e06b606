/// <summary>
/// Three activity states valued zero to two; zero is default.
/// </summary>
public enum ActivityStatus
{
    开启 = 0,
    未开启 = 1,
    已过期 = 2,
}
