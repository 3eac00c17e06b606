/// <summary>
/// Sent when an item's level changes.
/// </summary>
public class ItemUpgradeEvent : GameEvent
{
    public ItemID itemId;
    public int fromLevel;
    public int level;

    public ItemUpgradeEvent(ItemID itemId, int fromLevel, int level)
    {
        this.itemId = itemId;
        this.fromLevel = fromLevel;
        this.level = level;
    }
}
