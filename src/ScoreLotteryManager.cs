/*
 * Builds and persists a nine-slot score lottery. Initialize loads the reward config and sorts its
 * entries into tier buckets by Tag. refreshRewards draws one weighted reward per slot from those
 * buckets and saves the chosen entries' OrderNum values, so a later launch rebuilds the same list
 * through setRewards. Awake runs Initialize before either path because both read lotteryConfigs.
 * Player storage also keeps the index of the next reward to reveal, a record of revealed
 * positions, and values for the refresh time, multiplier, free refresh button and daily
 * competition wins.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ScoreLotteryManager : MonoBehaviour {

    public static ScoreLotteryManager instance;               // 单例对象

    /// <summary>
    /// Chance, from 0 to 1, that a slot from 0 to 7 is filled with a tag E multiplier instead of
    /// its tier reward; it is only rolled while fewer than two multipliers have appeared.
    /// </summary>
    public float NumProbability = 0.5f;         // 翻倍的概率
    [HideInInspector]
    public bool rewardChanged;                  // 本次是否有奖励信息改变
    /// <summary>
    /// Filled by FileUtil.loadConfig. The tier buckets hold references to these same entries, so
    /// setting IsAppear on a bucket entry also shows here.
    /// </summary>
    private List<ScoreLotteryConfig> lotteryConfigs;	 // 配置文件数据集
    private List<ScoreLotteryConfig> rewardsList = new List<ScoreLotteryConfig>();     // 当前抽取的9勾奖励列表
    // 配置文件分类
    private List<ScoreLotteryConfig> rewardsA;
    private List<ScoreLotteryConfig> rewardsB;
    private List<ScoreLotteryConfig> rewardsC;
    private List<ScoreLotteryConfig> rewardsD;
    private List<ScoreLotteryConfig> rewardsE;
    private List<ScoreLotteryConfig> rewardsF;
    /// <summary>
    /// Counts multipliers drawn in the current refresh; getUnselectedReward increments it and
    /// refreshRewards stops rolling for more at 2.
    /// </summary>
    private int NumAppearCount = 0;                     //翻倍出现次数
    /// <summary>
    /// Per-RewardItemID count that caps each item at two slots per refresh; set to 1 on the first
    /// pick and 2 on the second.
    /// </summary>
    private Dictionary<int,int> itemAppearDic = new Dictionary<int,int>();       //每个物品出现次数

    /// <summary>
    /// Parallel arrays parsed from the saved GotRewardPosInfo string: entry i holds a revealed
    /// position and the value recorded with it.
    /// </summary>
    private int[] posIndex;
    private int[] reward;

    private void Awake()
    {
        instance = this;

        rewardChanged = false;
        Initialize();
        // 如果没有拿到奖励数据，开启时就要创建一份
        Debug.Log("物品序号：【" + RewardOrderNum + "】");
        // An empty saved order means no list has been drawn yet, so one is drawn and saved;
        // otherwise the saved order numbers are looked up in the current config.
        if (RewardOrderNum == "")
        {       
            // 随机获取奖励列表
            refreshRewards();
        }
        else
        {
            // 彻底重写刷新方式，本地保存上次的序号，通过序号反向找配置数据
            // 这样以后方便做配置的扩充和修改,解决热更新后配置变化的问题
            setRewards();
        }

        // 获取上次抽奖记录
        initGotRewardInfo();
    }

    // 保存所获抽奖物品的排序号信息，用于热更之后避免和配置不能及时更新而造成的读取奖品错误问题
    public string RewardOrderNum
    {
        get { return PlayerUtils.GetString("RewardOrderNum", ""); }
        set { PlayerUtils.Save("RewardOrderNum", value); }
    }
    
    // 根据保存的order序号数据设置奖励序列
    private void setRewards()
    {
        rewardsList.Clear();
        int[] orderArray = new int[rewardsList.Count];
        ConfigAnalyse.StrToIntArry(RewardOrderNum, ref orderArray);

        // Each saved number appends every config entry with that OrderNum, in saved order. A
        // number missing from the current config adds nothing, so the list can come out shorter
        // than nine.
        for (int i = 0; i < orderArray.Length; i++)
        {
            for (int j = 0; j < lotteryConfigs.Count; j++)
            {
                if (lotteryConfigs[j].OrderNum == orderArray[i])
                {
                    rewardsList.Add(lotteryConfigs[j]);
                }
            }
        }
    }

    /// <summary>
    /// 返回获奖列表
    /// </summary>
    /// <returns></returns>
    public List<ScoreLotteryConfig> GetLatestRewards(bool refresh)
    {
        // A refresh rebuilds the buckets first because getUnselectedReward removes appeared
        // entries from them for good, then clears the saved reveal record. posIndex and reward are
        // nulled because initGotRewardInfo leaves them untouched when the record is empty.
        if (refresh)
        {
            rewardChanged = true;
            Initialize();
            posIndex = null;
            reward = null;
            PlayerUtils.Save("GotRewardPosInfo", "");
            initGotRewardInfo();
            refreshRewards();

        }
        return rewardsList;
    }

    /// <summary>
    /// 读取配置文件，并将相应的奖励添加到队列中
    /// </summary>
    private void Initialize()
	{		
        // The callback re-runs Initialize when the loader reports this config by name, which
        // rebuilds the buckets from the reloaded list.
        FileUtil.loadConfig<List<ScoreLotteryConfig>>("ScoreLotteryConfig", ref lotteryConfigs, (string cfgName) =>
        {
            if(cfgName == "ScoreLotteryConfig")
            {
                Initialize();
            }
        });

        rewardsA = new List<ScoreLotteryConfig>();
        rewardsB = new List<ScoreLotteryConfig>();
        rewardsC = new List<ScoreLotteryConfig>();
        rewardsD = new List<ScoreLotteryConfig>();
        rewardsE = new List<ScoreLotteryConfig>();
        rewardsF = new List<ScoreLotteryConfig>();
        // 分类
        for (int i = 0; i < lotteryConfigs.Count; i++)
        {
            // Entries whose Tag is not A to F go into no bucket, so only setRewards can reach
            // them.
            switch (lotteryConfigs[i].Tag)
            {
                case "A":
                    rewardsA.Add(lotteryConfigs[i]);
                    break;
                case "B":
                    rewardsB.Add(lotteryConfigs[i]);
                    break;
                case "C":
                    rewardsC.Add(lotteryConfigs[i]);
                    break;
                case "D":
                    rewardsD.Add(lotteryConfigs[i]);
                    break;
                case "E":
                    rewardsE.Add(lotteryConfigs[i]);
                    break;
                case "F":
                    rewardsF.Add(lotteryConfigs[i]);
                    break;
            }
        }

    }

	//随机产生 奖池上9种 物品	（现在是正序，有按顺序的概率会改为逆序排列，可以改为乱序，但影响到设置旋转箭头的位置查找方法）
	private void refreshRewards()
    {
        NumAppearCount = 0;     // 计数归零     
        rewardsList.Clear();    // 数据清除
        itemAppearDic.Clear();  // 每次刷新，默认物品均未出现

        // IsAppear is cleared on every entry so that draws from the freshly built buckets do not
        // drop rewards picked in an earlier refresh.
        for (int j = 0; j < lotteryConfigs.Count; j++)
        {
            lotteryConfigs[j].IsAppear = false;
        }
        // Slot tiers are fixed: 0-1 A, 2-4 B, 5-6 C, 7 D and 8 F, and any slot from 0 to 7 may
        // become an E multiplier instead. If multipliers land in slots 1 and 3, every later slot
        // keeps its tier because the count has reached 2.
        for (int i = 0; i < 9; i++)
        {
            if (NumAppearCount >= 2 || i >= 8)
            {
                // 加了<8的限制，默认减少一次翻倍的概率
            }
            else
            {
                float randomF = UnityEngine.Random.Range(0.0f, 1.0f);
                if (randomF < NumProbability)
                {
                    rewardsList.Add(getUnselectedReward(rewardsE));
                    continue;
                }
            }

            if (i < 2)
            {
                rewardsList.Add(getUnselectedReward(rewardsA));
            }
            else if (i >= 2 && i < 5)
            {
                rewardsList.Add(getUnselectedReward(rewardsB));
            }
            else if (i >= 5 && i < 7)
            {
                rewardsList.Add(getUnselectedReward(rewardsC));
            }
            else if (i == 7)
            {
                rewardsList.Add(getUnselectedReward(rewardsD));
            }
            else if (i == 8)
            {
                // When slot 7 already holds a multiplier, the D tier was skipped there, so slot 8
                // takes D or F with even odds (r runs from 0 to 99 and below 50 picks D).
                if (rewardsList[7].Tag == "E")
                {
                    int r = UnityEngine.Random.Range(0, 100);
                    List<ScoreLotteryConfig> templist = r < 50 ? rewardsD : rewardsF;
                    ScoreLotteryConfig reward = getUnselectedReward(templist);
                    rewardsList.Add(reward);
                }
                else
                {
                    rewardsList.Add(getUnselectedReward(rewardsF));
                }

            }
        }

        // Joins the OrderNums with commas, so entries numbered 4, 9 and 17 give "4,9,17", which
        // setRewards later splits back.
        string RewardOrder = "";
        for (int k = 0; k < rewardsList.Count; k++)
        {
            RewardOrder += rewardsList[k].OrderNum.ToString();
            if (k < rewardsList.Count - 1)
            {
                RewardOrder += ",";
            }
        }
        RewardOrderNum = RewardOrder;
    }

    // 随机获取一个未出现的奖励 返回null表示未获取奖励
    private ScoreLotteryConfig getUnselectedReward(List<ScoreLotteryConfig> rlist)
    {
        float maxValue = 0;
        //移除已经出现的奖励
        for (int i = rlist.Count - 1; i >= 0; i--)
        {
            if (rlist[i].IsAppear)
            {
                rlist.RemoveAt(i);
            }
            else
            {
                maxValue += rlist[i].Probability;
            }
        }

        // Returns null only when no remaining entry is a multiplier or an item under its two-slot
        // cap; without this check the loop below could not end.
        if (!rlist.Exists(r => r.Tag == "E" || itemIdsAvailable(r.RewardItemID)))
        {
            return null;
        }

        bool result = false;
        //根据概率随机抽取
        do
        {
            // Roulette pick: each weight is subtracted from v until v reaches zero. With weights
            // 0.2, 0.3 and 0.5 and v = 0.4, the running value goes 0.2 then -0.1, so the second
            // entry wins. If the winner's item is capped, v stays at or below zero and the
            // following entries are tried in order; running off the end starts a new draw.
            float v = UnityEngine.Random.Range(0.0f, maxValue);
            for (int i = 0; i < rlist.Count; i++)
            {
                v -= rlist[i].Probability;

                if (v <= 0)
                {
                    if (rlist[i].Tag == "E")
                    {
                        // Multipliers skip the item cap but count toward the limit of two per
                        // refresh.
                        NumAppearCount++;
                        rlist[i].IsAppear = true;
                        return rlist[i];
                    }
                    else if (itemIdsAvailable(rlist[i].RewardItemID))
                    {
                        result = true;
                        rlist[i].IsAppear = true;
                        setItemIds(rlist[i].RewardItemID);
                        return rlist[i];
                    }
                }
            }
        } while (!result);
        return null;
    }

    // 设置物品出现记录
    private void setItemIds(int _itemID)
    {
        // A second pick of the same item sets its count to 2, which itemIdsAvailable treats as
        // used up.
        if (itemAppearDic.ContainsKey(_itemID))
        {
            itemAppearDic[_itemID] = 2;
        }
        else
        {
            itemAppearDic.Add(_itemID, 1);
        }
    }

    // 物品是否可以抽取
    private bool itemIdsAvailable(int _itemID)
    {
        bool available = true;
        if (itemAppearDic.ContainsKey(_itemID))
        {
            if (itemAppearDic[_itemID] >= 2)
            {
                available = false;
            }
        }

        return available;
    }


    // 上次刷新时间
    public DateTime LastRefreshTime
    {
        get
        {
            string p = "ScoreLotteryRefreshTime";
            // Falls back to the current time when nothing has been saved.
            string timeStr = PlayerUtils.GetString(p, DateTime.Now.ToString());
            return DateTime.Parse(timeStr);
        }
        set
        {
            PlayerUtils.Save("ScoreLotteryRefreshTime", value.ToString());
        }
    }

    // 设置当前抽取道具的序号
    public void SetCurRewardIndex(int index = -1)
    {
        // Any value below 9 other than -1 is saved as given. -1, or anything from 9 up, advances
        // the saved index by one and wraps to 0 at the list length, so with nine rewards 8 becomes
        // 0.
        if (index != -1 && index < 9)
        {
            PlayerUtils.Save("CurRewardIndex", index);
        }
        else
        {
            int curIndex = PlayerUtils.GetInt("CurRewardIndex", 0);
            curIndex++;
            if (curIndex >= rewardsList.Count)
            {
                curIndex = 0;
            }
            PlayerUtils.Save("CurRewardIndex", curIndex);
        }
    }

    // 获取当前可抽取的奖励的全局排序号
    public int GetCurRewardIndex()
    {
        // Index into the reward list of the next reward to reveal; 0 when nothing has been saved.
        return PlayerUtils.GetInt("CurRewardIndex", 0);
    }

    // 抽取道具，并记录下结果
    public void AddGotRewards(int positionIndex, int rewardNum)
    {
        // Appends position_value pairs joined by commas; positions 2 and 7 with values 5 and 11
        // give "2_5,7_11".
        string gotRewards = PlayerUtils.GetString("GotRewardPosInfo", "");
        if (gotRewards != "")
        {
            gotRewards += ",";
        }
        gotRewards += positionIndex + "_" + rewardNum;
        PlayerUtils.Save("GotRewardPosInfo", gotRewards);
    }

    // 读取(每次)抽取结果，重置posIndex,rewards
    private void initGotRewardInfo()
    {
        string gotRewards = PlayerUtils.GetString("GotRewardPosInfo", "");
        // An empty record returns without touching posIndex or reward, so they keep whatever they
        // held before.
        if (gotRewards == "")
        {
            return;
        }

        string[] gotArray = gotRewards.Split(',');
        posIndex = new int[gotArray.Length];
        reward = new int[gotArray.Length];
        for (int i = 0; i < gotArray.Length; i++)
        {
            string[] tempStr = gotArray[i].Split('_');
            posIndex[i] = int.Parse(tempStr[0]);
            reward[i] = int.Parse(tempStr[1]);
        }
    }

    // 获取当前抽取记录
    public int[] GetHasGotInfo(bool isPosIndex)
    {
        // Re-reads storage on every call; the result may be null when nothing has been recorded.
        initGotRewardInfo();
        if (isPosIndex)
        {
            return posIndex;
        }
        else
        {
            return reward;
        }
    }

    // 获取地图的倍数
    public int MultipleNum
    {
        // Reads -1 when no multiple has been saved.
        get { return PlayerUtils.GetInt("RewardMultipleNum", -1); }
        set { PlayerUtils.Save("RewardMultipleNum", value); }
    }

    // 是否展示免费刷新按钮
    public bool ShowFreeRefresh
    {
        // The flag is stored as the int 1 or 0.
        get { return PlayerUtils.GetInt("ShowFreeRefreshBtn", 0) == 1; }
        set
        {
            int showVal = value ? 1 : 0;
            PlayerUtils.Save("ShowFreeRefreshBtn", showVal);
        }
    }

    public int winCount
    {
        get
        {
            DateTime lastTime = CompetitionWinTime;
            DateTime now = DateTime.Now;
            // The count only holds on the calendar day of CompetitionWinTime and reads 0 on any
            // other day. The setter saves only the count, so the time must be saved separately for
            // the count to be read back.
            if (now.Year != lastTime.Year || now.Month != lastTime.Month || now.Day != lastTime.Day)
            {
                return 0;
            }
            return PlayerUtils.GetInt("CompetitionWinCount", 0);
        }

        set
        {
            PlayerUtils.Save("CompetitionWinCount", value);
        }
    }

    public DateTime CompetitionWinTime
    {
        get
        {
            string wincount = "CompetitionWinTime";
            // Defaults to DateTime.MinValue, so winCount reads 0 until a win time is saved.
            string timeStr = PlayerUtils.GetString(wincount, DateTime.MinValue.ToString());
            return DateTime.Parse(timeStr);
        }
        set
        {
            PlayerUtils.Save("CompetitionWinTime", value.ToString());
        }
    }



    /// <summary>
    /// Editor context-menu action that writes a config of 12 identical tag-A cash entries, each
    /// weighted 0.8, to the ScoreLotteryConfig file.
    /// </summary>
    [ContextMenu("创建积分抽奖数据配置文件")]
    public void CreateConfig()
    {
        List<ScoreLotteryConfig> configList = new List<ScoreLotteryConfig>();
        for (int i = 0; i < 12; i++)
        {
            ScoreLotteryConfig temp = new ScoreLotteryConfig();
            temp.RewardItemID = (int)ItemId.Cash;
            temp.IconName = "shop_cash2";
            temp.RewardCount = 20;
            temp.Probability = 0.8f;
            temp.Tag = "A";
            configList.Add(temp);
        }

        FileUtil.writeConfigToFile<List<ScoreLotteryConfig>>("ScoreLotteryConfig", configList);
    }
}
