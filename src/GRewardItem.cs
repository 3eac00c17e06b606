/// <summary>
/// One reward entry, whose type defaults to the first GRewardType member (0).
/// </summary>
public class GRewardItem
{
  public int itemId = 0;
  public int count = 0;
  public int typeId = 0;
  public GRewardType type = GRewardType.添加物品;
}
