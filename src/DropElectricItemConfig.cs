/// <summary>
/// One row of ElectricDropConfig: an item that can drop, its weight and how often a day.
/// </summary>
[System.Serializable]
public class DropElectricItemConfig
{
    public int itemId;
    public int prablity;
    public int dailyCount;
}
