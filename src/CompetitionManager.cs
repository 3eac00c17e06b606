using System;

/// <summary>
/// The competition (争霸赛) data comes from the publisher's server, which is never called here: the
/// answer is always that there is none, and the screen shows its "no data" tip.
/// </summary>
public class CompetitionManager
{
    private static CompetitionManager s_instance;
    public static CompetitionManager Instance
    {
        get { if (s_instance == null) s_instance = new CompetitionManager(); return s_instance; }
    }

    public void getCompetitionData(Action<CompetitionData> callback)
    {
        if (callback != null) callback(null);
    }
}
