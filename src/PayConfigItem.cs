using System;

/// <summary>
/// A row of the pay table (Resources/PayConfig): a price in coins, diamonds, money or fragments.
/// It is PayConfig (PlayerAttributeManager.cs) with priceInLess, the smaller top-up that a player
/// short of the currency is offered.
/// </summary>
[Serializable]
public class PayConfigItem : PayConfig
{
    public int priceInLess = 0;
}
