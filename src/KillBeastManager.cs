using System;
using System.Collections.Generic;

/// <summary>
/// "Kill the beast": the beasts in turn (table "KillBeastConfig"), the current one's health, its
/// chest, and the refresh cycles (table "KillBeastCycleConfig", minutes) before the next beast.
/// All of it is saved.
/// </summary>
public class KillBeastManager
{
    private static KillBeastManager _instance;
    public static KillBeastManager instance
    {
        get
        {
            if (_instance == null) _instance = new KillBeastManager();
            return _instance;
        }
    }

    List<KillBeastConfig> beasts = new List<KillBeastConfig>();
    List<int> cycleMinutes = new List<int>();

    KillBeastManager()
    {
        FileUtil.loadConfig("KillBeastConfig", ref beasts);
        FileUtil.loadConfig("KillBeastCycleConfig", ref cycleMinutes);
    }

    static DateTime GetDate(string key)
    {
        string saved = PlayerUtils.GetString(key, "");
        return saved == "" ? DateTime.MinValue : TimeManager.ConvertDateTimeFromBinaryString(saved);
    }

    static void SetDate(string key, DateTime value)
    {
        PlayerUtils.Save(key, TimeManager.ConvertDateTimeToString(value));
    }

    static bool GetFlag(string key, bool def) { return PlayerUtils.GetInt(key, def ? 1 : 0) == 1; }
    static void SetFlag(string key, bool value) { PlayerUtils.Save(key, value ? 1 : 0); }

    /// <summary>Index of the current beast; past the last it starts again from the first.</summary>
    public int CurBeastIndex
    {
        get { return PlayerUtils.GetInt("KillBeastIndex", 0); }
        set { PlayerUtils.Save("KillBeastIndex", beasts.Count == 0 ? 0 : value % beasts.Count); }
    }

    public int CurBeastHealth
    {
        get { return PlayerUtils.GetInt("KillBeastHealth", GetBeastConfig().BeastHealth); }
        set { PlayerUtils.Save("KillBeastHealth", value); }
    }

    public bool HasGotCurReward { get { return GetFlag("KillBeastGotReward", false); } set { SetFlag("KillBeastGotReward", value); } }
    public bool StartRefreshTimeCount { get { return GetFlag("KillBeastRefreshCount", false); } set { SetFlag("KillBeastRefreshCount", value); } }
    public bool BeastTutorialEnd { get { return GetFlag("KillBeastTutorialEnd", false); } set { SetFlag("KillBeastTutorialEnd", value); } }
    public bool ShowEnterTips { get { return GetFlag("KillBeastEnterTips", true); } set { SetFlag("KillBeastEnterTips", value); } }

    public DateTime LastRecoverTime { get { return GetDate("KillBeastRecoverTime"); } set { SetDate("KillBeastRecoverTime", value); } }
    public DateTime LastEnterBeastGame { get { return GetDate("KillBeastLastEnter"); } set { SetDate("KillBeastLastEnter", value); } }

    public int CycleTimeIndex
    {
        get { return PlayerUtils.GetInt("KillBeastCycleIndex", 0); }
        set { PlayerUtils.Save("KillBeastCycleIndex", value); }
    }

    /// <summary>Milliseconds until the next beast, from the cycle at CycleTimeIndex (the last one once past the end).</summary>
    public int GetRefreshCycleTime()
    {
        if (cycleMinutes.Count == 0) return 0;
        return cycleMinutes[Math.Min(CycleTimeIndex, cycleMinutes.Count - 1)] * 60 * 1000;
    }

    public KillBeastConfig GetBeastConfig() { return beasts[CurBeastIndex]; }

    public KillBeastConfig GetNextBeastConfig() { return beasts[(CurBeastIndex + 1) % beasts.Count]; }

    public bool IsFirstEnterBeastToday() { return LastEnterBeastGame.Date != DateTime.Now.Date; }
}
