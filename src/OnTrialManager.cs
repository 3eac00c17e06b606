/// <summary>
/// Free trials: an item not owned may be tried for one run a day. SetOnTrial starts a trial (the day is
/// kept, so the same item has none left today); InitTrialTime ends a trial left from a former start.
/// </summary>
public class OnTrialManager
{
    private static OnTrialManager s_instance;
    public static OnTrialManager instance { get { return s_instance ?? (s_instance = new OnTrialManager()); } }

    private static string DayKey(OnTrialType type, int itemId) { return "trial_day_" + type + "_" + itemId; }
    private static int Today { get { return System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear; } }

    public int CurrentTrialItem { get { return PlayerUtils.GetInt("trial_current", -1); } }

    public bool CheckIsOnTrial(OnTrialType type, int itemId)
    {
        return ItemManager.instance.GetItem(itemId).Count <= 0 && PlayerUtils.GetInt(DayKey(type, itemId), 0) != Today;
    }

    public void SetOnTrial(OnTrialType type, int itemId)
    {
        PlayerUtils.Save(DayKey(type, itemId), Today);
        PlayerUtils.Save("trial_current", itemId);
    }

    public void InitTrialTime()
    {
        PlayerUtils.Save("trial_current", -1);
    }
}
