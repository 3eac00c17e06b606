/// <summary>
/// Keeps the purchase the player has just started (SaveIntentPayInfo) so that the spending and the
/// billing that follow are logged with its reason, item and place.
/// </summary>
public static class LogSender
{
    public static PayLogInfo curPayLog;

    public static void SaveIntentPayInfo(PayReason reason, int itemId, int level, int price, PayPos path, string mark = "")
    {
        curPayLog = new PayLogInfo
        {
            type = reason == PayReason.购买钻石 ? 1 : 0,
            reason = reason,
            itemId = itemId,
            level = level,
            price = price,
            path = path,
            mark = mark ?? ""
        };
        HowinLog.Log("pay intent: " + reason + " item " + itemId + " level " + level + " at " + path);
    }
}
