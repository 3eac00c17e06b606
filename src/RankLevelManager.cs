/*
 * Loads the rank ladder once, when the lazy singleton is first used, and hands out that list.
 */
using System.Collections.Generic;

/// <summary>The PK rank ladder, read from Resources "RankLevelConfig", lowest rank first.</summary>
public class RankLevelManager
{
    private static RankLevelManager s_instance;
    public static RankLevelManager instance
    {
        get { if (s_instance == null) s_instance = new RankLevelManager(); return s_instance; }
    }

    private List<RankLevel> m_RankLevelList = new List<RankLevel>();

    private RankLevelManager()
    {
        FileUtil.loadConfig("RankLevelConfig", ref m_RankLevelList, null, false);
    }

    public List<RankLevel> GetRankLevelList()
    {
        // Returns the live list, not a copy, so changes made by callers alter the ladder.
        return m_RankLevelList;
    }
}
