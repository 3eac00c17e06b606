/// <summary>
/// One egg prize: item id, count given, and weight out of the 100-point total.
/// </summary>
public class EggRewardItem
{
    // itemId  数量  概率
    public int itemId;

    public int num;

    public int probability;
}
