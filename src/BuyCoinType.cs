/**
 * The type of buy coin
 */
public enum BuyCoinType
{
    /// <summary>
    /// These values are used as indexes; reordering them changes which pack is bought.
    /// </summary>
    Coin_10000 = 0,
    Coin_30000 = 1,
    Coin_60000 = 2
}
