/*
 * Loads shake-gift configs from the "ShakeGiftConfig" file and sorts them into shake rewards (type
 * 0) and exchange rewards (type 1). Entries of any other type go into neither list. The loader's
 * callback runs initialize again when that config is reported, which rebuilds both lists. Shake
 * count, last shake time and score live in player preferences through PlayerUtils.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShakeGiftManage : MonoBehaviour
{
    private enum ShakeGiftType
    {
        Shake = 0,
        Exchange = 1
    }

    public static ShakeGiftManage instance;
    private List<ShakeGiftConfig> GiftConfigs;
    public List<ShakeGiftConfig> shakeReards;
    public List<ShakeGiftConfig> exchangeReards;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        initialize();
    }

    void initialize()
    {
        FileUtil.loadConfig<List<ShakeGiftConfig>>("ShakeGiftConfig", ref GiftConfigs, (cfgName) =>
        {
            if (cfgName == "ShakeGiftConfig")
            {
                initialize();
            }
        }, false);
        shakeReards = new List<ShakeGiftConfig>();
        exchangeReards = new List<ShakeGiftConfig>();
        // Both lists are recreated on every run, so a reload replaces their contents rather than
        // appending to them.
        foreach (var gift in GiftConfigs)
        {
            if (gift.GiftType == (int)ShakeGiftType.Shake)
            {
                shakeReards.Add(gift);
            }
            else if (gift.GiftType == (int)ShakeGiftType.Exchange)
            {
                exchangeReards.Add(gift);
            }
        }
    }
    /// <summary>
    /// 获取摆一摆奖励
    /// </summary>
    /// <returns></returns>
    public ShakeGiftConfig GetShakeGift()
    {
        // Picks uniformly among the shake rewards. With an empty list, Range(0, 0) returns 0 and
        // the index throws.
        int index = UnityEngine.Random.Range(0, shakeReards.Count);
        return shakeReards[index];

    }

    public List<ShakeGiftConfig> GetExchangeGifts()
    {
        return exchangeReards;
    }

    /// <summary>
    /// 可摇次数
    /// </summary>
    public int AvailabelCount
    {
        // Defaults to 3 when nothing has been saved.
        get { return PlayerUtils.GetInt("ShakeGiftCount", 3); }
        set { PlayerUtils.Save("ShakeGiftCount", value); }
    }
    /// <summary>
    /// 上次摇的时间
    /// </summary>
    public DateTime LastShakeTime
    {
        // The time is stored with DateTime.ToString and read back with DateTime.Parse, both in the
        // current culture. Without a saved value it reads as the current time.
        get
        {
            string time = PlayerUtils.GetString("LastShakeTime", System.DateTime.Now.ToString());
            return System.DateTime.Parse(time);
        }
        set
        {
            string time = value.ToString();
            PlayerUtils.Save("LastShakeTime", time);
        }
    }
    /// <summary>
    /// 摇礼物积分
    /// </summary>
    public int ShakeScore
    {
        get { return PlayerUtils.GetInt("ShakeScore", 0); }
        set { PlayerUtils.Save("ShakeScore", value); }
    }

    [ContextMenu("创建摇礼物配置文件")]
    public void CreateConfig()
    {
        GiftConfigs = new List<ShakeGiftConfig>();
        for (int i = 0; i < 10; i++)
        {
            ShakeGiftConfig config = new ShakeGiftConfig();
            config.GiftItemId = i + 1;
            config.GiftType = 0;
            config.GiftName = "礼物名称" + (i + 1);
            config.GiftCount = 5;
            config.GiftIcon = "图片名";
            config.NeedScore = 10;
            GiftConfigs.Add(config);
        }
        FileUtil.writeConfigToFile<List<ShakeGiftConfig>>("ShakeGiftConfig", GiftConfigs, false);
    }
}
[Serializable]
public class ShakeGiftConfig
{
    public int GiftItemId;
    public int GiftType;//0摇奖1兑换
    public string GiftName;
    public int GiftCount;
    public string GiftIcon;
    public int NeedScore;
}
