/// <summary>
/// A VIP offer on sale: the VIP level it buys, its pay id, and the item it also brings up to a level
/// (bindItemId -1: none).
/// </summary>
public class VipMessage
{
    public int vipLevel;
    public int payId;
    public int bindItemId = -1;
    public int bindItemLevel;
}
