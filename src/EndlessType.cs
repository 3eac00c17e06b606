/// <summary>
/// Two endless variants valued one and two; the default zero names neither.
/// </summary>
public enum EndlessType
{
    BossMode = 1,
    CollectMode = 2
}
