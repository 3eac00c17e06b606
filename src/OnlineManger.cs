using System.Collections.Generic;

/// <summary>
/// The online-time rewards (table "OnlineConfig"), claimed one after another; after the last the
/// rewards start again from the first. The current one is saved.
/// </summary>
public class OnlineManger
{
    private static OnlineManger _instance;
    public static OnlineManger instance
    {
        get
        {
            if (_instance == null) _instance = new OnlineManger();
            return _instance;
        }
    }

    List<OnlineConfig> configs = new List<OnlineConfig>();

    OnlineManger()
    {
        FileUtil.loadConfig("OnlineConfig", ref configs);
    }

    public int getCurOnlineID()
    {
        return PlayerUtils.GetInt("OnlineCurID", configs.Count > 0 ? configs[0].id : 0);
    }

    /// <summary>Seconds online that the current reward needs.</summary>
    public int getCurOnlineTime()
    {
        OnlineConfig cfg = getAttrsByID(getCurOnlineID());
        return cfg == null ? 0 : cfg.time;
    }

    public OnlineConfig getAttrsByID(int id)
    {
        return configs.Find(c => c.id == id);
    }

    internal void MoveToNext()
    {
        int index = configs.FindIndex(c => c.id == getCurOnlineID());
        PlayerUtils.Save("OnlineCurID", configs[(index + 1) % configs.Count].id);
    }
}
