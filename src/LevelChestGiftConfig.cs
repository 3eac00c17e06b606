using System.Collections.Generic;

/// <summary>A chest gift: its rewards ("id_count,..."), its pay config (0 = free) and title picture.</summary>
public class LevelChestGiftConfig
{
    public int GiftID;
    public int PriceId;
    public string TitleIconName = "";
    public string Rewards = "";

    public List<Item> GetRewards() { return ConfigAnalyse.ChangeStringToItems(Rewards); }
}
