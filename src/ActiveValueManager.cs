using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily activity points: each source counts once a day, chests open at their point thresholds
/// and are claimed once a day. Points, done sources and claimed chests start again each day.
/// </summary>
public class ActiveValueManager : MonoBehaviour
{
    public static ActiveValueManager instance;

    List<ActiveValueSrcConfig> srcConfigs = new List<ActiveValueSrcConfig>();
    List<ActiveValueRewardConfig> rewardConfigs = new List<ActiveValueRewardConfig>();

    void Awake()
    {
        instance = this;
        FileUtil.loadConfig("ActiveValueSrcConfig", ref srcConfigs);
        FileUtil.loadConfig("ActiveValueRewardConfig", ref rewardConfigs);
        rewardConfigs.Sort((a, b) => a.NeedValue.CompareTo(b.NeedValue));
    }

    static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

    // Points, sources and chests are saved under today's date, so a new day starts from zero.
    public int ActiveValue
    {
        get { return PlayerUtils.GetInt("ActiveValue_" + Today, 0); }
        private set { PlayerUtils.Save("ActiveValue_" + Today, value); }
    }

    public DateTime LastEnterDate
    {
        get { return DateTime.ParseExact(PlayerUtils.GetString("ActiveValueLastEnter", "00010101"), "yyyyMMdd", null); }
        set { PlayerUtils.Save("ActiveValueLastEnter", value.ToString("yyyyMMdd")); }
    }

    public bool IsFirstEnterToday()
    {
        return LastEnterDate.Date != DateTime.Now.Date;
    }

    public void AddActivityValue(ActiveValueSrcID srcId)
    {
        if (IsCompleteActivity((int)srcId)) return;
        ActiveValueSrcConfig cfg = srcConfigs.Find(c => c.SourceID == (int)srcId);
        if (cfg == null) return;
        PlayerUtils.Save("ActiveValueSrc_" + Today + "_" + cfg.SourceID, 1);
        ActiveValue += cfg.Value;
    }

    public bool IsCompleteActivity(int sourceId)
    {
        return PlayerUtils.GetInt("ActiveValueSrc_" + Today + "_" + sourceId, 0) == 1;
    }

    public List<ActiveValueSrcConfig> GetPtSources() { return srcConfigs; }

    public List<ActiveValueRewardConfig> GetPtRewards() { return rewardConfigs; }

    public ActiveValueRewardConfig GetPtRewradConfig(int chestId)
    {
        return rewardConfigs.Find(c => c.ChestId == chestId);
    }

    public bool HasGotChest(int chestId)
    {
        return PlayerUtils.GetInt("ActiveValueChest_" + Today + "_" + chestId, 0) == 1;
    }

    public void SetChestStatus(int chestId)
    {
        PlayerUtils.Save("ActiveValueChest_" + Today + "_" + chestId, 1);
    }

    /// <summary>Chests reached by today's points and not yet claimed.</summary>
    public List<int> GetAvailableChestIds()
    {
        List<int> ids = new List<int>();
        foreach (ActiveValueRewardConfig cfg in rewardConfigs)
        {
            if (ActiveValue >= cfg.NeedValue && !HasGotChest(cfg.ChestId)) ids.Add(cfg.ChestId);
        }
        return ids;
    }
}
