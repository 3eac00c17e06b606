// Stands in for the publisher's SDK: ServerLib's log base, which the channel adapter (Log_GP) fills in.
public abstract class ILog
{
    public abstract void sendPlayLog(string baseData, int score, int game_star, int coin, int distance, int game_level, int resurrect_count, string cost, int diamond, int code, string items, int time, int path);
    public abstract void sendConsumeLog(bool isBuy, string baseData, int costItemId, int itemId, int curLv, int costNum, int path, int maxLv);
    public abstract void SendPageLog(bool isPage, string from, string to, string mark = "");
    public void SendPageLog(bool isPage, AldeniaPageType from, AldeniaPageBtnType to) => SendPageLog(isPage, from.ToString(), to.ToString());
    /// <summary>A step of a flow (node id and two values), sent as a page log.</summary>
    public void SendTmpLog(int node, int value1, int value2, string mark = null) =>
        SendPageLog(false, "TmpLog" + node, value1 + "_" + value2, mark ?? "");
}
