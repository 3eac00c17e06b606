/// <summary>The activity screens' points in the temporary log (ILog.SendTmpLog).</summary>
public enum LogNode
{
    OpenCompetitionPanel = 1,
    ClickMonsterModelActivity = 2,
    ClickBlindActivity = 3,
}
