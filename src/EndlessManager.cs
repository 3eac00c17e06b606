using System;
using System.Collections.Generic;

/// <summary>
/// The endless mode's tables and saved progress: its bosses and their captures, the daily kill
/// count, the home rebuild, the chest gifts, and a few one-time flags.
/// </summary>
public class EndlessManager
{
    private static EndlessManager _instance;
    public static EndlessManager instance
    {
        get
        {
            if (_instance == null) _instance = new EndlessManager();
            return _instance;
        }
    }

    List<EndlessBossConfig> bossConfigs = new List<EndlessBossConfig>();
    List<RebuildPlanConfig> buildConfigs = new List<RebuildPlanConfig>();
    List<LevelChestGiftConfig> chestGiftConfigs = new List<LevelChestGiftConfig>();

    /// <summary>Set while the daily reward panel may still open its chest when it shows again.</summary>
    public bool ShowDailyReward;

    EndlessManager()
    {
        FileUtil.loadConfig("EndlessBossConfig", ref bossConfigs);
        FileUtil.loadConfig("RebuildPlanConfig", ref buildConfigs);
        FileUtil.loadConfig("LevelChestGiftConfig", ref chestGiftConfigs);
    }

    static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }

    public int KillEnemyCount
    {
        get { return PlayerUtils.GetInt("EndlessKillEnemy_" + Today, 0); }
        set { PlayerUtils.Save("EndlessKillEnemy_" + Today, value); }
    }

    public bool EndlessTipsFlag
    {
        get { return PlayerUtils.GetInt("EndlessTipsFlag", 1) == 1; }
        set { PlayerUtils.Save("EndlessTipsFlag", value ? 1 : 0); }
    }

    public bool IsGet2RMBGift
    {
        get { return PlayerUtils.GetInt("EndlessGet2RMBGift", 0) == 1; }
        set { PlayerUtils.Save("EndlessGet2RMBGift", value ? 1 : 0); }
    }

    public int LevelChestGiftIndex
    {
        get { return PlayerUtils.GetInt("LevelChestGiftIndex", 0); }
        set { PlayerUtils.Save("LevelChestGiftIndex", value); }
    }

    public int BuildLevel
    {
        get { return PlayerUtils.GetInt("HomelandBuildLevel", 0); }
        set { PlayerUtils.Save("HomelandBuildLevel", value); }
    }

    public int BuildCount
    {
        get { return PlayerUtils.GetInt("HomelandBuildCount", 0); }
        set { PlayerUtils.Save("HomelandBuildCount", value); }
    }

    /// <summary>Whether a gift shows its price for the operator's confirmation (server switch "IsShowValidateUI").</summary>
    public bool IsShowValidateUI()
    {
        return ServerData.GetIntParam("IsShowValidateUI", 0) == 1;
    }

    public EndlessBossConfig GetBossCfgById(int bossId)
    {
        return bossConfigs.Find(c => c.BossId == bossId);
    }

    public int GetBossCount() { return bossConfigs.Count; }

    public float GetBossDistance(int bossIndex)
    {
        return bossIndex < bossConfigs.Count ? bossConfigs[bossIndex].Distance : float.MaxValue;
    }

    public Item GetBossReward(int bossId)
    {
        return ConfigAnalyse.ChangeStringToItems(GetBossCfgById(bossId).Reward)[0];
    }

    int GetKillBossCount(int bossId)
    {
        return PlayerUtils.GetInt("EndlessKillBoss_" + bossId, 0);
    }

    public void UpdateKillBossCount(int bossId)
    {
        PlayerUtils.Save("EndlessKillBoss_" + bossId, GetKillBossCount(bossId) + 1);
    }

    /// <summary>Sets every boss's capture count back to count.</summary>
    public void ResetKillBossCount(int count)
    {
        foreach (EndlessBossConfig cfg in bossConfigs) PlayerUtils.Save("EndlessKillBoss_" + cfg.BossId, count);
    }

    /// <summary>The rebuild step at index; past the last step, the last one (rebuilding again raises the level).</summary>
    public RebuildPlanConfig GetBuildCfg(int index)
    {
        if (buildConfigs.Count == 0) return null;
        return buildConfigs[Math.Max(0, Math.Min(index, buildConfigs.Count - 1))];
    }

    public float GetBuildPercent(int index)
    {
        RebuildPlanConfig cfg = GetBuildCfg(index);
        return cfg == null ? 0f : cfg.BuildPercent;
    }

    public LevelChestGiftConfig GetChestGiftCfgByID(int giftId)
    {
        return chestGiftConfigs.Find(c => c.GiftID == giftId);
    }

    /// <summary>The seven chests of the chest push: the rewards of the chest gift at LevelChestGiftIndex.</summary>
    public List<Item> GetPushChestRewards()
    {
        if (chestGiftConfigs.Count == 0) return new List<Item>();
        return chestGiftConfigs[LevelChestGiftIndex % chestGiftConfigs.Count].GetRewards();
    }
}
