/*
 * Lottery settings singleton. The open flag, default price and default rewards come from server
 * parameters, and a LotteryServerConfig overrides price and rewards when it holds values. The
 * start count is kept in player storage, and starts stop at MAX_START_TIMES. Show opens the
 * lottery UI only while the lottery is open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LotteryModuleManager
{
    public static LotteryModuleManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LotteryModuleManager();
            }
            return _instance;
        }
    }

    public void Initialize()
    {
    }

    List<LotteryModuleReward> mRewards = new List<LotteryModuleReward>();

    LotteryServerConfig mConfig;

    private LotteryModuleManager()
    {
    }

    public void Show()
    {
        if (!IsLotteryOpen)
            return;

        LotteryModuleUI.Show();
    }

    internal const int MAX_START_TIMES = 20;
    
    public bool CanStart()
    {
        // For example, 19 starts allows one more; at 20 it returns false.
        return GetTodayPlayTime() < MAX_START_TIMES;
    }

    public int GetTodayPlayTime()
    {
        // Stored under a fixed key; in this class the count is only ever incremented.
        return PlayerUtils.GetInt("__lottery_modules_for_today___", 0);
    }

    public void AddPlayTime()
    {
        PlayerUtils.Save("__lottery_modules_for_today___", GetTodayPlayTime() + 1);
    }

    public string LotteryPrice
    {
        get
        {
            if (mConfig != null && !string.IsNullOrEmpty(mConfig.price))
                return mConfig.price;
            // The fallback such as "2_3000" is returned as a raw string; parsing is left to
            // callers.
            return ServerData.GetStringParam("lotteryModulePrice", "2_3000");
        }
    }

    public List<LotteryModuleReward> LotteryRewards
    {
        get
        {
            if (mConfig != null && mConfig.rewards != null && mConfig.rewards.Count > 0)
            {
                // Non-empty config rewards replace the cached list on every read.
                mRewards = mConfig.rewards;
            }
            else
            {
                // Server rewards are parsed once and then served from this cache.
                if (mRewards.Count > 0)
                {
                    return mRewards;
                }

                string rewards = "";

                // Entries are comma separated. Each has five '|' fields: description, atlas flag,
                // sprite name, reward info and weight.
                rewards = ServerData.GetStringParam("lotteryModuleRewards", "钻石*5|1|xr_zuanshitubiao|1_5|9," +
                                                                            "钻石*30|1|xr_zuanshitubiao|1_30|1," + 
                                                                            "金币*1000|1|shop_coin|2_1000|60," +
                                                                            "金币*5000|1|shop_coin|2_5000|10," +
                                                                            "吸铁石*1|1|yx_xitieshi|20_1|20," +
                                                                            "艾克斯奥特曼*1|1|ultraman_rolehead_7|106_1|0");

                string[] list = rewards.Split(',');
                for (int i = 0; i < list.Length; i++)
                {
                    LotteryModuleReward reward = new LotteryModuleReward();

                    string r = list[i];
                    string[] ss = r.Split('|');
                    reward.desc = ss[0];
                    // The atlas field uses TryParse and is left at 0 on bad input, while the rate
                    // uses int.Parse and throws. An entry with fewer than five fields also throws.
                    int.TryParse(ss[1], out reward.showPicAtlas);
                    reward.showPicName = ss[2];
                    reward.rewardsInfo = ss[3];
                    // For example, "金币*1000|1|shop_coin|2_1000|60" yields rewardsInfo "2_1000" and
                    // getRate 60.
                    reward.getRate = int.Parse(ss[4]);

                    mRewards.Add(reward);
                }

            }

            return mRewards;
        }
    }
    
    public bool IsLotteryOpen
    {
        get 
        {
            // Defaults to open when the server gives no value.
            return ServerData.GetBoolParam("ShowTheLucky", true);
        }
    }
    
    /// <summary>
    /// Created eagerly here, so the getter's null check normally just returns this instance.
    /// </summary>
    private static LotteryModuleManager _instance = new LotteryModuleManager();
}
