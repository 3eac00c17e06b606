using System;

/// <summary>
/// Grab the red envelopes: open while the server allows it ("isRedPaperOpen"), ten rounds a day;
/// the rounds of today and of all time are saved.
/// </summary>
public class UIRedPaperManager
{
    private static UIRedPaperManager _instance;
    public static UIRedPaperManager Instance
    {
        get
        {
            if (_instance == null) _instance = new UIRedPaperManager();
            return _instance;
        }
    }

    const int TimesPerDay = 10;

    static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

    public bool IsActivityOpen
    {
        get { return ServerData.GetIntParam("isRedPaperOpen", 1) == 1; }
    }

    public int GetTotalPlayTimes() { return PlayerUtils.GetInt("RedPaperTotalTimes", 0); }

    public int GetTodayPlayTimes() { return PlayerUtils.GetInt("RedPaperTodayTimes_" + Today, 0); }

    public bool CanStart() { return GetTodayPlayTimes() < TimesPerDay; }

    public void AddTodayPlayTimes()
    {
        PlayerUtils.Save("RedPaperTodayTimes_" + Today, GetTodayPlayTimes() + 1);
        PlayerUtils.Save("RedPaperTotalTimes", GetTotalPlayTimes() + 1);
    }

    /// <summary>A round finished today.</summary>
    public void AddTodayLevel()
    {
        PlayerUtils.Save("RedPaperTodayLevel_" + Today, PlayerUtils.GetInt("RedPaperTodayLevel_" + Today, 0) + 1);
    }
}
