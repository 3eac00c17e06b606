/// <summary>
/// Two load modes, Dynamic (0) and Static (1); Ground keeps one in buildLoadType.
/// </summary>
public enum BuildLoadType
{
    Dynamic,
    Static
}
