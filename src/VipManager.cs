/*
 * Singleton that loads the VIP tiers from the VipConfig file into a dictionary keyed by level,
 * reports the player's tier and hands out the daily VIP reward. The tier is not stored here but
 * read from item 803, whose level counts only while the player holds at least one. Daily claims
 * are tracked in PlayerUtils under a key built from the local date, so IsTodayCanGetDailyReward
 * and GetDailyReward share the same per-day key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class VipManager : MonoBehaviour
{
    /// <summary>
    /// vip配置文件名称
    /// </summary>
    private const string VIPXMLFILENAME = "VipConfig";
    private const string VIP_LEVEL = "VIP_LEVEL";

    private const string VIP_MESSAGE_PREFIX = "VIP_Prefix";

    public static VipManager instance;

    private void Awake()
    {
        // The first instance to wake becomes the singleton; later ones leave it unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    //vip加成百分比
    public float m_CoinAdd = 0.15f;
    public float m_ScoreAdd = 0.15f;
    public float m_PropTimeAdd = 0.15f;
    public float m_BoxNumAdd = 0.15f;

    //vip数据集合
    public Dictionary<int, VipData> m_DicVipData = new Dictionary<int, VipData>();

    public int m_VipLevel
    {
        get 
        {
            int vipLevel = 0;
            Item vipItem = ItemManager.instance.GetItem(803);
            // A count of 0 gives tier 0 even if the item still has a level.
            if (vipItem.Count > 0)vipLevel = vipItem.Level;
            return vipLevel;
        }
    }

    /// <summary>
    /// 初始化配置，测试用
    /// </summary>
    [ContextMenu("测试读取XML")]
    public void Initialize()
    {
        LoadConfig();
    }

    /// <summary>
    /// 返回是否是vip
    /// </summary>
    /// <returns></returns>
    public bool IsVip()
    {
        return m_VipLevel > 0;
    }

    /// <summary>
    /// 通过Vip层数获取VipData
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public VipData GetVipDataByLevel(int _level)
    {
        if (m_DicVipData.ContainsKey(_level))
        {
            return m_DicVipData[_level];
        }
        else
        {
            Debug.LogError("wrong");
            return null;
        }
    }

    /// <summary>
    /// 根据等级获得Vip的名称
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public string GetVipNameByLevel(int _level)
    {
        // Assumes the level exists in m_DicVipData; otherwise GetVipDataByLevel logs an error and
        // returns null.
        VipData vipData = GetVipDataByLevel(_level);
        return vipData.name;
    }

    /// <summary>
    /// 加载VIPconfig
    /// </summary>
    private void LoadConfig()
    {
        int count = 0;
        VipData tempData;
        List<VipData> tempList = new List<VipData>();
        // OnLoadConfig re-runs LoadConfig when notified with this file name. The Clear below lets
        // each run replace the earlier entries rather than add to them.
        FileUtil.loadConfig<List<VipData>>(VIPXMLFILENAME, ref tempList, OnLoadConfig, false);
        m_DicVipData.Clear();
        if (tempList != null && tempList.Count > 0)
        {
            count = tempList.Count;
            for (int i = 0; i < count; i++)
            {
                // Add throws on a repeated level, so each config entry needs a unique level.
                tempData = (VipData)(tempList[i]);
                tempData.Init();
                m_DicVipData.Add(tempData.level, tempData);
            }
        }
    }

    private void OnLoadConfig(string _name)
    {
        if (_name.CompareTo(VIPXMLFILENAME) == 0)
        {
            LoadConfig();
        }
    }

    /// <summary>
    /// 创建XML文档
    /// </summary>
    [ContextMenu("创建VIPXML")]
    public void CreateVipXml()
    {
        VipData ex = new VipData();
        ex.itemID = 803;
        ex.level = 1;
        ex.name = "111";
        ex.unlockPayID = 0;
        ex.dailyReward = "1_,3_4,5_6";
        ex.showAttribute = "111";

        List<VipData> tempList = new List<VipData>();
        tempList.Add(ex);
        FileUtil.writeConfigToFile(VIPXMLFILENAME, tempList, false);
    }

    /// <summary>
    /// 现在是否可以领取每日奖励
    /// </summary>
    /// <returns></returns>
    public bool IsTodayCanGetDailyReward()
    {
        // The key uses the ticks of today's local midnight, so it stays the same all day and
        // changes at the next date. Any nonzero stored value means today's reward was taken.
        string todayGetRewardKey = VIP_MESSAGE_PREFIX + new System.DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day).Ticks;
        int todayGetReward;
        todayGetReward = PlayerUtils.GetInt(todayGetRewardKey, 0);
        return todayGetReward == 0 ? true:false;
    }

    /// <summary>
    /// 领取每日奖励
    /// </summary>
    public void GetDailyReward()
    {
        // Neither VIP status nor today's claim is checked here, so callers check IsVip and
        // IsTodayCanGetDailyReward first. The claim is saved only after the items are granted.
        VipData vipData = GetVipDataByLevel(m_VipLevel);
        vipData.GetDailyReward();

        string todayGetRewardKey = VIP_MESSAGE_PREFIX + new System.DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).Ticks;
        PlayerUtils.Save(todayGetRewardKey,1);
    }
}
