using UnityEngine;

/// <summary>The player's best run: the farthest distance and the day's best score of the local rank list.</summary>
public class RankManager
{
    private static RankManager s_instance;
    public static RankManager instance
    {
        get { if (s_instance == null) s_instance = new RankManager(); return s_instance; }
    }

    public int highestDistance
    {
        get { int v; return int.TryParse(PlayerUtils.GetString("highDistance", "0"), out v) ? v : 0; }
    }

    /// <summary>LocalRankManager keeps "rank1" as "role_pet_score_day", best first.</summary>
    public int highestScore
    {
        get
        {
            string[] parts = PlayerPrefs.GetString("rank1", "").Split('_');
            int v;
            return parts.Length > 2 && int.TryParse(parts[2], out v) ? v : 0;
        }
    }
}
