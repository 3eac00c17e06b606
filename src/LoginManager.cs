/*
 * Tracks daily login state and the table of egg-smashing rewards. Initialize must run first. It
 * parses m_RewardString into EggRewardItem entries and works out the day count from the date saved
 * under LOGIN_DAY. When the calendar day has moved on, it resets the daily counters through
 * OnNewDay, then saves today's date back. The daily pound and lottery counters are properties
 * backed by PlayerUtils keys, and the egg and lottery panels read and raise them. GetReward draws
 * one entry from the parsed table, grants it through ItemManager and shows a tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginManager : MonoBehaviour
{
    public static LoginManager instance;

    /// <summary>
    /// 奖励概率
    /// </summary>
    public string m_RewardString = "1_3_2,2_2000_5,3_1_11,2_800_15,5_1_5,2_500_40,6_1_5,20_1_5,8_1_12";

    /// <summary>
    /// 是否显示砸蛋界面
    /// </summary>
    public bool Is_ShowPoundEggUI = true;


    /// <summary>
    /// 今天砸蛋的次数
    /// </summary>
    public int m_TodayPoundTimes
    {
        get
        {
            return PlayerUtils.GetInt("TODAY_POUND_TIMES", 0);
        }
        set
        {
            // Writes only when the value differs from the stored one, so assigning the same count
            // saves nothing.
            if (PlayerUtils.GetInt("TODAY_POUND_TIMES", 0) != value)
            {
                PlayerUtils.Save("TODAY_POUND_TIMES", value);
            }
        }
    }
    /// <summary>
    /// 今天砸蛋的次数
    /// </summary>
    public int m_TodayPoundTotalTimes
    {
        get
        {
            return PlayerUtils.GetInt("TODAY_POUND_TOTAL_TIMES", 0);
        }
        set
        {
            if (PlayerUtils.GetInt("TODAY_POUND_TOTAL_TIMES", 0) != value)
            {
                PlayerUtils.Save("TODAY_POUND_TOTAL_TIMES", value);
            }
        }
    }

    /// <summary>
    /// 今天转盘的次数
    /// </summary>
    public int m_TodayLottertTimes
    {
        get
        {
            return PlayerUtils.GetInt("TODAY_LOTTERY_TIMES", 0);
        }
        set
        {
            if (PlayerUtils.GetInt("TODAY_LOTTERY_TIMES", 0) != value)
            {
                PlayerUtils.Save("TODAY_LOTTERY_TIMES", value);
            }
        }
    }

    private List<EggRewardItem> m_EggRewardItemList = new List<EggRewardItem>();

    /// <summary>
    /// 登录是今天的第几天
    /// </summary>
    public int m_LogInDay = 0;

    public bool is_LoginGame = true;


    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
        AnalysisData();

        m_LogInDay = GetLogInDay();

        SaveLogInDay();

        // The count is 0 in two cases. Either nothing was stored yet, in which case OnNewDay has
        // just set the pound total to 0. Or a day-0 entry from the same date was reloaded. Only
        // the second case can hide the egg panel.
        if (m_LogInDay == 0)
        {
            if (m_TodayPoundTotalTimes > 20)
            {
                Is_ShowPoundEggUI = false;
            }
        }


    }
    /// <summary>
    /// 解析数据
    /// </summary>
    private void AnalysisData()
    {
        // Each comma-separated entry is itemId_num_probability, so "2_2000_5" gives itemId 2, num
        // 2000 and probability 5. The probabilities in the default string add up to 100. Each call
        // appends to the list, so entries pile up if this runs more than once.
        string[] rewordList = m_RewardString.Split(',');

        int len = rewordList.Length;
        for (int i = 0; i < len; i++)
        {
            EggRewardItem item = new EggRewardItem();
            string[] rewordItemList = rewordList[i].Split('_');
            item.itemId = int.Parse(rewordItemList[0]);
            item.num = int.Parse(rewordItemList[1]);
            item.probability = int.Parse(rewordItemList[2]);

            m_EggRewardItemList.Add(item);
        }

    }

    /// <summary>
    /// 保存登录信息
    /// </summary>
    public void SaveLogInDay()
    {
        DateTime time = DateTime.Now;
        //2016_4_6_0 ==> 2016-4-6 登录的第一天
        string str = time.Year + "_" + time.Month + "_" + time.Day + "_" + m_LogInDay;
        PlayerPrefs.SetString("LOGIN_DAY", str);
    }

    /// <summary>
    ///  得到登录是今天的第几天
    /// </summary>
    /// <returns></returns>
    private int GetLogInDay()
    {
        string str = PlayerPrefs.GetString("LOGIN_DAY", "");
        DateTime time = DateTime.Now;

        if (string.IsNullOrEmpty(str))
        {
            OnNewDay();
            return 0;
        }
        else
        {
            string[] arr = str.Split('_');
            int year = int.Parse(arr[0]);
            int month = int.Parse(arr[1]);
            int day = int.Parse(arr[2]);

            // The stored date counts as earlier only if its year, then its month, then its day is
            // smaller. If the clock is set back, the stored count is returned unchanged and the
            // daily reset is skipped.
            if (time.Year > year || (time.Year == year && time.Month > month) || (time.Year == year && time.Month == month && time.Day > day))
            {
                OnNewDay();
                return int.Parse(arr[3]) + 1;
            }
            else
            {
                return int.Parse(arr[3]);
            }
        }
    }

    /// <summary>
    /// 砸蛋获得奖励
    /// </summary>
    public void GetReward()
    {
        // Random.Range with int arguments excludes the upper bound, so rand runs from 1 to 100.
        int rand = UnityEngine.Random.Range(1, 101); //1~100
        int len = m_EggRewardItemList.Count;

        int currentLenth = 0;
        int j = 0;
        // The loop stops at the first j whose sum of earlier weights exceeds rand, and entry j - 1
        // is chosen. With the default weights 2,5,11,…, rand 1 stops at j=1 and picks entry 0, and
        // rand 5 stops at j=2 and picks entry 1. Rand 100 never stops early, so j ends at the
        // count and the last entry is picked.
        for (j = 0; j < len; j++)
        {
            if (rand < currentLenth)
            {
                break;
            }
            currentLenth += m_EggRewardItemList[j].probability;
        }


        int i = j - 1;

        ItemManager.instance.AddItem(m_EggRewardItemList[i].itemId, m_EggRewardItemList[i].num);
        //描述

        UIMangerExtendsion.ShowAlertPicTip(UIManager.instance, m_EggRewardItemList[i].itemId + "_" + m_EggRewardItemList[i].num, 0f);
    }

    /// <summary>
    /// Resets the per-day counters and flags. It runs inside GetLogInDay, before SaveLogInDay
    /// stores the new date, and needs the ChallengeManager and OnTrialManager instances to exist
    /// already.
    /// </summary>
    private void OnNewDay()
    {
        ChallengeManager.instance.isFirstInChallenge = true;
        PlayerPrefs.SetInt("notFirstSubmitScore", 0);

        PlayerPrefs.SetInt("showWeiXinShare", 0);
        PlayerPrefs.SetInt("todayDeathRelayFreeCount", 2);
        PlayerPrefs.SetInt("todayHaveShareWeixin", 0);
        PlayerUtils.Save("GMG_FREEVIDEO_DAILY", 0);
        PlayerUtils.Save("IOS_FREEVIDEO_DAILY", 0);

        PlayerUtils.Save("Play_Video_Times_In_One_Day", 0);
        PlayerUtils.Save("FreeRelive", 0);
        PlayerPrefs.SetInt("_currentResurrectionGiftCount", 0);

        //每日试玩时间初始化
        OnTrialManager.instance.InitTrialTime();

        //IOS每日是否已经购买视频礼包
        IosVideoGiftUI.SaveTodayIsBuy(false);

        //android插屏次数
        AndroidFreeVideoManager.SaveInterstitialDayCount(0);

        //砸蛋次数
        m_TodayPoundTimes = 0;
        //砸蛋总次数 
        m_TodayPoundTotalTimes = 0;
        //幸运转盘次数 
        m_TodayLottertTimes = 0;
        //帮助好友次数
        CommonDefine.LastVisitFriendTime = "0";
        CommonDefine.VisitFriendTime = 0;
        CommonDefine.MaxPlantingTreeItemOneDay = 0;

        ChallengeManager.instance.ResetJoin();
    }
}
