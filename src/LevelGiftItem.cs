/// <summary>
/// Serializable gift entry defaulting to level 1, count 10, reward item 1 times 1.
/// </summary>
[System.Serializable]
public class LevelGiftItem
{
    public int size;
    public string showName;
    public int level = 1;
    public string spriteName = "";
    public int count = 10;
    public int rewardItemId = 1;
    public int rewardCount = 1;
}
