using System.Collections.Generic;

/// <summary>One step of rebuilding the home: the materials it takes, the progress it reaches and what it gives.</summary>
public class RebuildPlanConfig
{
    public int BuildId;
    public float BuildPercent;
    public string BuildMats = "";
    public string BuildRewards = "";

    public List<Item> GetBuildMats() { return ConfigAnalyse.ChangeStringToItems(BuildMats); }

    public List<Item> GetBuildRewards() { return ConfigAnalyse.ChangeStringToItems(BuildRewards); }
}
