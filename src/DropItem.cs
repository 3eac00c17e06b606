/// <summary>
/// Pairs an item with a probality value and a background string.
/// </summary>
public class DropItem
{
	public Item item;
	public float probality;
	public string background;
}
