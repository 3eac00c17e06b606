using System.Collections.Generic;

/// <summary>The timed online reward table ("Online_Reward_Config"), loaded once with each entry's rewards parsed.</summary>
public class Online_Reward_Mananger
{
    private static Online_Reward_Mananger _instance;
    public static Online_Reward_Mananger instance
    {
        get
        {
            if (_instance == null) _instance = new Online_Reward_Mananger();
            return _instance;
        }
    }

    public List<OnlineRewardData> rewardDatas = new List<OnlineRewardData>();

    Online_Reward_Mananger()
    {
        FileUtil.loadConfig("Online_Reward_Config", ref rewardDatas);
        foreach (OnlineRewardData data in rewardDatas) data.anaylseData();
    }
}
