/// <summary>The kind of a charge-table row.</summary>
public enum ChargeType
{
    NORMAL,
    VIPGIFT,
    单品礼包
}
