/// <summary>
/// Kinds of score pickup, valued from 0 in the listed order.
/// </summary>
public enum ScorePropType
{
    Pineapple,
    Banana,
    Lollipop,
    PineappleNew,
    StrawBerryNew,
    OrangeNew
}
