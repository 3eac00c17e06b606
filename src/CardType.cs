/// <summary>
/// Two card variants, V1 as 0 and V2 as 1.
/// </summary>
public enum CardType
{

    V1 = 0, V2 = 1
}
