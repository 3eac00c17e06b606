/*
 * Singleton that tracks a sign-in streak of up to seven days in saved player data through
 * PlayerUtils. Awake sets instance and loads the config, splitting it into once-only entries
 * (RewardType 1) and looping entries. GetRewardsConfig picks one of these lists by
 * SignInRewardType. SetSignDays raises the day count, capped at 7, and stamps today's date.
 * CanSignInNow and GetTodayIndex compare that stamp with today as short date strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SignInManager : MonoBehaviour
{
    public static SignInManager instance;
    public List<SignInConfig> configList;
    /// <summary>
    /// 只可领取一次的签到奖励
    /// </summary>
    public List<SignInConfig> rewardsOnce;
    /// <summary>
    /// 循环领取的签到奖励
    /// </summary>
    public List<SignInConfig> rewardsLoop;

    void Awake()
    {
        instance = this;
        Initialize();
    }

    void Initialize()
    {
        this.FileLoad();       
    }

    public List<SignInConfig> GetRewardsConfig()
    {
        // Only a value of 1 selects the once-only set; any other value, including the 0 written by
        // ResetSignDays, selects the loop set.
        if (this.SignInRewardType == 1)
        {
            return rewardsOnce;
        }
        else
        {
            return rewardsLoop;
        }
    }

    //FileLoad 文件相关
    #region
    void FileLoad()
    {
        // If the config named SignInConfig is reloaded, the callback runs Initialize again, which
        // rebuilds both lists from scratch.
        FileUtil.loadConfig<List<SignInConfig>>("SignInConfig", ref this.configList, (cfgName) =>
        {
            if (cfgName == "SignInConfig")
                Initialize();
        });
        rewardsOnce = new List<SignInConfig>();
        rewardsLoop = new List<SignInConfig>();
        foreach (var item in configList)
        {
            // Any RewardType other than 1, including 0, goes to the loop list.
            if (item.RewardType == 1)
            {
                rewardsOnce.Add(item);
            }
            else
            {
                rewardsLoop.Add(item);
            }
        }
    }
    #endregion


    /// <summary>
    /// 设置签到
    /// </summary>
    public void SetSignDays()
    {
        int days = this.GetSignDays();
        days++;
        // The count stops at 7: from 6 it becomes 7, and from 7 it stays 7.
        if (days > 7)
        {
            days = 7;
        }
        PlayerUtils.Save("PlayerSignInDays", days);
        this.signDate = System.DateTime.Now;



    }



    /// <summary>
    /// 获取签到次数
    /// </summary>
    public int GetSignDays()
    {

        return PlayerUtils.GetInt("PlayerSignInDays", 0);

    }

    /// <summary>
    /// 是否可以签到
    /// </summary>
    public bool CanSignInNow()
    {
        string lastday = this.signDate.ToShortDateString();
        string today = System.DateTime.Now.ToShortDateString();
        // The player can sign in only once per calendar day, and not at all once the count reaches
        // 7 until ResetSignDays clears it.
        if (today == lastday || GetSignDays() == 7)
        {
            return false;
        }
        return true;
    }


    public int GetTodayIndex()
    {
        string lastday = this.signDate.ToShortDateString();
        string today = System.DateTime.Now.ToShortDateString();
        // After signing in today, the index points at the day just claimed; a count of 3 signed
        // today gives 2, and unsigned gives 3.
        if (today == lastday)
        {
            return GetSignDays() - 1;
        }
        return GetSignDays();


    }
    /// <summary>
    /// 最后一次领取的时间
    /// </summary>
    public DateTime signDate
    {

        get
        {
            // If no date has been saved yet, DateTime.MinValue is used, so it never matches today.
            // Only the short date string is stored, so the time of day is dropped.
            string time = PlayerUtils.GetString("SignInDate", DateTime.MinValue.ToShortDateString());
            return DateTime.Parse(time);

        }
        set
        {

            PlayerUtils.Save("SignInDate", value.ToShortDateString());

        }
    }


    /// <summary>
    /// 获取签到奖励第几套
    /// </summary>
    public int SignInRewardType
    {
        get
        {
            return PlayerUtils.GetInt("SignInRewardType", 1);
        }

        set
        {

            PlayerUtils.Save("SignInRewardType", value);

        }
    }

    public void ResetSignDays()
    {
        PlayerUtils.Save("PlayerSignInDays", 0);
        // Writing 0 makes GetRewardsConfig return the loop set.
        SignInRewardType = 0;


    }

    //测试用创建签到配置文件
    [ContextMenu("创建签到配置文件")]
    public void CreateCfg()
    {

        // Seven entries, each giving one of reward id 2; RewardType is left at 0, so they load
        // into the loop list.
        List<SignInConfig> li = new List<SignInConfig>();
        for (int i = 0; i < 7; i++)
        {

            SignInConfig c = new SignInConfig();
            c.RewardId = 2;
            c.RewardCount = 1;
            c.RewardSpriteName = "icon_shoujiwu_yidaijinbi";
            li.Add(c);

        }
        FileUtil.writeConfigToFile("SignInConfig", li);

    }
}

public class SignInConfig
{
    public string Days;
    public int RewardId;//奖励Id
    public int RewardCount;//奖励数量
    public string RewardSpriteName;//奖励图标
    public int RewardType;//1是签到不循环,2是签到第一天~第七天

}
