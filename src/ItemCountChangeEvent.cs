/// <summary>
/// Sent when an item's count changes; count is the change (negative when spent).
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public ItemID itemId;
    public int count;

    public ItemCountChangeEvent(ItemID itemId, int count)
    {
        this.itemId = itemId;
        this.count = count;
    }
}
