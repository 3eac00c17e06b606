using System.Collections.Generic;

/// <summary>A chest on the activity bar, opened at NeedValue points; Rewards as "id_count,id_count".</summary>
public class ActiveValueRewardConfig
{
    public int ChestId;
    public int NeedValue;
    public string Rewards = "";

    public List<Item> GetParticipateRewards()
    {
        return ConfigAnalyse.ChangeStringToItems(Rewards);
    }
}
