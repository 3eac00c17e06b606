/// <summary>A reward of the activity for entering it loginInCount times; rewardItems as "id_count,id_count".</summary>
public class UIActivityLoginRewardConfig
{
    public int rewardId;
    public int loginInCount;
    public string desrection = "";
    public string rewardItems = "";
}
