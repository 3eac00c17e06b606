using System.Collections.Generic;

/// <summary>
/// The PK points ladder: a rank starts at its NeedScore points; the points above it are the stars
/// (win points) shown within the rank. The final rank keeps counting points.
/// </summary>
public class RankLogic
{
    private static RankLogic s_instance;
    public static RankLogic instance
    {
        get { if (s_instance == null) s_instance = new RankLogic(); return s_instance; }
    }

    public RankLevel GetRankByScore(int score)
    {
        List<RankLevel> ranks = RankLevelManager.instance.GetRankLevelList();
        RankLevel found = ranks[0];
        foreach (RankLevel rank in ranks)
        {
            if (score >= rank.NeedScore) found = rank;
        }
        return found;
    }

    public int GetWinPointByScore(int score)
    {
        return score - GetRankByScore(score).NeedScore;
    }

    /// <summary>The box the player has earned follows the best rank reached; past the last box all are open.</summary>
    public void RetGetBoxNum()
    {
        ChallengeManager.CurrentBoxNum = ChallengeManager.UserHighestRank.GetBoxIndex;
        ChallengeManager.BoxEnough = ChallengeManager.CurrentBoxNum > ChallengeManager.MaxBoxNum;
    }
}
