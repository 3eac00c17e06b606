using System.Collections.Generic;

/// <summary>
/// The tally of what the monster mode's drops gave in this round: coins, fees, diamonds and every
/// other item by id (the items themselves are credited by MonsterRewardItem).
/// </summary>
public class MonsterModelManager
{
    static MonsterModelManager s_instance;
    public static MonsterModelManager instance
    {
        get
        {
            if (s_instance == null) s_instance = new MonsterModelManager();
            return s_instance;
        }
    }

    public int monsterCoinCount;
    public int monsterFeeCount;
    public int monsterDiamondCount;
    public Dictionary<int, int> monsterRewards = new Dictionary<int, int>();

    public void AddMonsterReward(int itemId, int count)
    {
        int have;
        monsterRewards.TryGetValue(itemId, out have);
        monsterRewards[itemId] = have + count;
    }
}
