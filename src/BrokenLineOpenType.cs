/// <summary>
/// Two named values, numbered 0 and 1 in declaration order.
/// </summary>
public enum BrokenLineOpenType
{
    抓物品,
    扔物品
}
