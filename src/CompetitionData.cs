/// <summary>One competition (争霸赛) as the server describes it: its time left, prize image, title, and ranks.</summary>
public class CompetitionData
{
    public string id = "";
    public string title = "";
    public string imgURL = "";
    public int overTime;
    public AldeniaUserInfo mRankInfo;
    public AldeniaUserInfo[] otherRankInfos;
}
