/**
 * 充值钻石
 */
public enum BuyDiamondType
{
    /// <summary>
    /// Values run from zero to six in declaration order, with no gaps.
    /// </summary>
    Type_2_d20 = 0,
    Type_6_d70 = 1,
    Type_12_d180 = 2,
    Type_d20_shark2 = 3,
    Type_d20_magnet4 = 4,
    Type_d20_shield4 = 5,
    Type_30_d600 = 6
}
