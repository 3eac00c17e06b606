/// <summary>What a quick-buy prompt does when the price can't be paid from the player's items.</summary>
public enum NotEnoughItem
{
    不做处理 = 0,
}
