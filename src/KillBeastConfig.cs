using System.Collections.Generic;

/// <summary>A beast of "kill the beast": its health, pictures, quality and the chest its defeat gives ("id_count,...").</summary>
public class KillBeastConfig
{
    public int BeastId;
    public string BeastName = "";
    public string BeastIcon = "";
    public string BeastHurtIcon = "";
    public string BeastQuality = "";
    public int BeastHealth;
    public string BeastRewards = "";

    public List<Item> GetBeastRewards() { return ConfigAnalyse.ChangeStringToItems(BeastRewards); }
}
