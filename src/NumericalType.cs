/// <summary>The currencies a price is shown in; coin and diamond carry their item ids.</summary>
public enum NumericalType
{
    Diamond = ItemID.Diamond,
    Coin = ItemID.Coin,
    YellowRubi = 7
}
