/*
 * Holds two loaded config lists and serves random results from them: weighted lottery rewards, a
 * drop roll with a daily cap, and fake winner lines for a scrolling banner. Daily state lives in
 * PlayerUtils keys: the last lottery day as a short date string and the last drop day as ticks.
 * Each item also has a count under UIGetTodayElectricCount plus its id. GetReaminConfig and
 * AddTodayGetCount run ResetTodayCountOnNewDay first, so a new day clears the counters before they
 * are used. The lists stay empty until Initialize loads them.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ElectricManager : MonoBehaviour {

    public static ElectricManager instance;
    List<ElectricLotteryConfig> lotteryItems = new List<ElectricLotteryConfig>();
    List<DropElectricItemConfig> dropItems = new List<DropElectricItemConfig>();

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        // Each load passes OnCfgUpdateResult, which loads both lists again whenever either of
        // these two names is reported.
        FileUtil.loadConfig<List<ElectricLotteryConfig>>("ElectricLotteryConfig", ref lotteryItems, OnCfgUpdateResult);
        FileUtil.loadConfig<List<DropElectricItemConfig>>("ElectricDropConfig", ref dropItems, OnCfgUpdateResult);
    }

    void OnCfgUpdateResult(string cfgName)
    {
        if(cfgName == "ElectricLotteryConfig" || cfgName == "ElectricDropConfig")
        {
            Initialize();
        }
    }

    public int GetElctricCount(int itemid)
    {
        Item item = ItemManager.instance.GetItem(itemid);
        return item.Count;
    }

    public int ElectricRewardLackCount()
    {
        // Looks at four consecutive ids from ITEM_ID_WATER1400 and counts those not held, and each
        // missing one needs five of ITEM_ID_WATER1404. For example, two missing and three held
        // gives 10 - 3 = 7.
        int ME = 0;
        int WE = (int)Item_ID.ITEM_ID_WATER1400;
        for (int i = 0; i < 4; i++)
        {
            int itemId = WE + i;
            var eleItem = ItemManager.instance.GetItem(itemId);
            if (eleItem.Count <= 0)
            {
                ME++;
            }
        }
        var pluginItem = ItemManager.instance.GetItem((int)Item_ID.ITEM_ID_WATER1404);
        if (pluginItem.Count >= (ME * 5))
        {
            return 0;
        }
        int lackNum = (ME * 5) - pluginItem.Count;
        return lackNum;
    }

    public int GetDropElectricItemId()
    {
        return GetDropId();
    }

    public int GetDropId()
    {
        // The first roll draws a value from 0 to 999, and a value above the summed drop weights
        // means no drop. With weights 25 and 25 the sum is 50, so values 0 to 50 go on.
        int totalpro = GetTotalProperty(dropItems);
        int value = UnityEngine.Random.Range(0, 1000);
        if(value > totalpro)
        {
            return 0;
        }

        // The second roll picks among items still under their daily cap by subtracting weights
        // until the value is at or below zero. With weights 25 and 25, a value of 30 leaves 5
        // after the first and lands on the second. With no items left nothing is walked and 0 is
        // returned.
        var leftItems = GetReaminConfig();
        totalpro = GetTotalProperty(leftItems);
        int randValue = UnityEngine.Random.Range(0, totalpro);
        for (int i = 0; i < leftItems.Count; i++)
        {
            randValue -= leftItems[i].prablity;
            if (randValue <= 0)
            {
                return leftItems[i].itemId;
            }
        }

        return 0;
    }

    int GetTotalProperty(List<DropElectricItemConfig> proablitys)
    {
        int pros = 0;
        foreach (var item in proablitys)
        {
            pros += item.prablity;
        }
        return pros;
    }

    List<DropElectricItemConfig> GetReaminConfig()
    {
        // Resetting first keeps yesterday's counts from excluding items today.
        ResetTodayCountOnNewDay();
        List<DropElectricItemConfig> leftItems = new List<DropElectricItemConfig>();
        foreach (var item in dropItems)
        {
            if(GetTodayElectricCount(item.itemId) < item.dailyCount)
            {
                leftItems.Add(item);
            }
        }
        return leftItems;
    }

    public int GetAllPrablity()
    {
        int prablity = 0;
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            prablity += lotteryItems[i].probality;
        }
        return prablity;
    }
    /// <summary>
    /// 获取滚动用的总概率
    /// </summary>
    /// <returns></returns>
    public int GetAllShowPrablity()
    {
        int prablity = 0;
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            prablity += lotteryItems[i].showProablity;
        }
        return prablity;
    }
    /// <summary>
    /// 隔天第一次抽奖 返回小钻石
    /// 否则返回正常的抽奖内容
    /// </summary>
    /// <returns></returns>
    public Item GetRewardItem()
    {
        // Compares short date strings, so the first draw on a different calendar day returns one
        // of item 1508 and records today. Only later draws on that day use the weights.
        if (LastGetAtdTime.ToShortDateString() != DateTime.Now.ToShortDateString())
        {
            Item firstItem = ItemManager.instance.CloneItem(1508, 1);
            LastGetAtdTime = DateTime.Now;
            return firstItem;
        }
        int allPrablity = GetAllPrablity();
        // value runs from 1 to the weight total. With weights 10, 20 and 70, a value of 25 drops
        // to 15 and then to -5, so the second entry is chosen, and only the first item in its
        // reward string is returned.
        int value = UnityEngine.Random.Range(1,allPrablity + 1);
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            value -= lotteryItems[i].probality;
            if (value <= 0)
            {
                return ConfigAnalyse.ChangeStringToItems(lotteryItems[i].reward)[0];
            }
        }
        Debug.LogError("抽奖失败");
        return null;
    }

    public DateTime LastGetAtdTime
    {
        get
        {
            string key = "LastGetAtdTime";
            string value = PlayerUtils.GetString(key, DateTime.MinValue.ToShortDateString());
            return DateTime.Parse(value);
        }
        set
        {
            PlayerUtils.Save("LastGetAtdTime", value.ToShortDateString());
        }
    }

    void rearrangeItems(List<ElectricLotteryConfig> _itemsList)
    {
        for (int i = 0; i < _itemsList.Count; i++)
        {
            int val = UnityEngine.Random.Range(0, _itemsList.Count);
            if (val != i)
            {
                var item = _itemsList[i];
                _itemsList[i] = _itemsList[val];
                _itemsList[val] = item;
            }
        }
    }

    //滚动所用的依旧用这个方法
    public ElectricLotteryConfig GetRandomRewardItem()
    {
        // Uses the same walk as GetRewardItem, but over showProablity, and returns the config
        // itself rather than a parsed item.
        int allPrablity = GetAllShowPrablity();
        int value = UnityEngine.Random.Range(1, allPrablity + 1);
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            value -= lotteryItems[i].showProablity;
            if (value <= 0)
            {
                return lotteryItems[i];
            }
        }
        Debug.LogError("随机抽奖失败");
        return null;
    }

    [ContextMenu("写配置文件")]
    public void WriteElectlotteryConfig()
    {
        for (int i = 0; i < lotteryItems.Count; i++)
        {
            // Editor context menu: sets the display weights equal to the real ones before the list
            // is written out.
            lotteryItems[i].showProablity = lotteryItems[i].probality;//控制范围
        }
        FileUtil.writeConfigToFile("ElectricLotteryConfig", lotteryItems);
    }

    [ContextMenu("写掉落配置文件")]
    public void WriteElectDropConfig()
    {
        // Editor context menu: appends a sample entry to the loaded drop list and writes out the
        // whole list.
        DropElectricItemConfig config = new DropElectricItemConfig();
        config.itemId = 1;
        config.prablity = 25;
        config.dailyCount = 1;
        dropItems.Add(config);
        FileUtil.writeConfigToFile("ElectricDropConfig", dropItems);
    }

    /// <summary>
    /// 无限次掉落，每日记录掉落个数
    /// </summary>
    /// <param name="itemid"></param>
    public void AddTodayGetCount(int itemid, int addCount)
    {
        ResetTodayCountOnNewDay();
        int record = GetTodayElectricCount(itemid);
        // The reset check runs before the read, so on a new day the stored total restarts from
        // addCount.
        PlayerUtils.Save("UIGetTodayElectricCount" + itemid, record + addCount);
    }

    /// <summary>
    /// On the first call of a new day, today's counters start again from 0.
    /// </summary>
    void ResetTodayCountOnNewDay()
    {
        DateTime now = DateTime.Now;
        DateTime time = ElectricLastGetTime;
        // The stored default is DateTime.MinValue ticks, so the first call ever resets. Today's
        // time is saved before the counters are cleared.
        if (time.DayOfYear < now.DayOfYear || time.Year < now.Year)
        {
            ElectricLastGetTime = now;
            ResetTodayCount();
        }
    }

    void ResetTodayCount()
    {
        int start = (int)Item_ID.ITEM_ID_WATER1400;
        // Only the five ids from ITEM_ID_WATER1400 onward are cleared here.
        for (int i = 0; i < 5; i++)
        {
            PlayerUtils.Save("UIGetTodayElectricCount" + (start + i), 0);
        }
    }

    /// <summary>
    /// 获得电当日已获得次数
    /// </summary>
    /// <returns></returns>
    public int GetTodayElectricCount(int itemId)
    {
        return PlayerUtils.GetInt("UIGetTodayElectricCount" + itemId, 0);
    }

    public DateTime ElectricLastGetTime
    {
        get
        {
            string value = PlayerUtils.GetString("UIElectricLastGetTime", DateTime.MinValue.Ticks.ToString());
            return new DateTime(Int64.Parse(value));
        }
        set
        {
            PlayerUtils.Save("UIElectricLastGetTime", value.Ticks.ToString());
        }
    }

    public string GetRandomName()
    {
        string rnadomTopName = GetRnadomTopName().ToString();
        // Builds a masked name such as 135****0042 from a three-digit prefix and a zero-padded
        // number from 0 to 9999.
        int value = UnityEngine.Random.Range(0, 10000);
        return rnadomTopName + "****" + value.ToString("D4");
    }

    /// <summary>
    /// 轮播
    /// </summary>
    /// <returns></returns>
    public string GetRewardInformation()
    {
        string name = GetRandomName();
        ElectricLotteryConfig randomItem = GetRandomRewardItem();
        Item item = ConfigAnalyse.ChangeStringToItems(randomItem.reward)[0];
        return "恭喜手机号码为" + GetRandomName() + "的玩家获得" + item.name + "x" + item.Count;
    }

    public int GetRnadomTopName()
    {
        // Chooses one of five ranges evenly and then a value within it. The upper bounds are
        // exclusive, so case 0 gives 130 to 139.
        switch (UnityEngine.Random.Range(0,5))
        {
            case 0:
                return UnityEngine.Random.Range(130, 140);
            case 1:
                return UnityEngine.Random.Range(150, 154);
            case 2:
                return UnityEngine.Random.Range(155, 160);
            case 3:
                return UnityEngine.Random.Range(181, 184);
            case 4:
                return UnityEngine.Random.Range(185, 190);
            default:
                return 130;
        }
    }
}
