/// <summary>
/// Contract that makes implementers expose an Item through the read-only Iitem property.
/// </summary>
public interface IItemData
{
	Item Iitem { get; }
}
