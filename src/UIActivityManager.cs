/*
 * Holds the client's copy of the competition leaderboard and the daily login activity state.
 * GetActivityRankData asks the SDK for the raw leaderboard JSON. ParseData then rebuilds the rank
 * list and the userId map, adds the player's own entry, sets the open flag and reports success or
 * failure through the one stored callback. Panels read that cache through GetRankData,
 * GetSelfRankData and GetChanllenges. Counters and flags for challenges and login rewards live in
 * PlayerUtils under fixed or date-based keys, while tunable defaults come from ServerData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIActivityManager
{
    private ActivityRankData mRankData = new ActivityRankData();

    //用于存储已经上榜的排名数据
    private List<int> rankedData = new List<int>();

    private List<UIActivityLoginRewardConfig> loginConfigs = new List<UIActivityLoginRewardConfig>();

    private bool isActivityOpen = true;

    public string[] bannerPaths = new string[3];

    private ActivityRankData mVirsual = new ActivityRankData();

    private Dictionary<int, int> mViralRankScoreMap = new Dictionary<int, int>();

    private Dictionary<int, int> mViralRankAttackMap = new Dictionary<int, int>();

    static UIActivityManager instance;

    /// <summary>
    /// Created lazily on first access; this getter is the only place the instance is assigned, so
    /// one cache serves the whole session.
    /// </summary>
    public static UIActivityManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIActivityManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Sets up the reward and avatar managers and starts the first leaderboard request with no
    /// callback.
    /// </summary>
    public void Initialize()
    {
        UIActivityRewardManager.Instance.Initialize();

        UIAvatarManager.Initialize();


        GetActivityRankData(null);
    }

    void Start()
    {
        
    }

    /// <summary>
    /// 是否需要更新玩家的用户名和头像
    /// </summary>
    public bool IsNeedUpdateUserInfo
    {
        // Defaults to true when the server sends no value.
        get { return ServerData.GetBoolParam("isNeedUpdateUserInfo", true); }
    }


    public int Avatarid {
        get {
            // The player's chosen avatar, 1 when never saved; ParseData copies it into the
            // player's own rank entry.
            return PlayerUtils.GetInt("user_avatar_id____", 1);
        }
        set { PlayerUtils.Save("user_avatar_id____",value); }
    }









    /// <summary>
    /// When online with no cached data, this returns null and starts a fetch that reports to
    /// callback. Offline, it works with whatever is cached, which may be empty.
    /// </summary>
    public List<ActivityRankItem> GetChanllenges(CallBack_Void_B callback) {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        { }
        else {
            if (!HaveData())
            {
                GetActivityRankData(callback);
                return null;
            }
        }
        // With three or fewer entries, the player's own included, the whole list is returned as
        // is.
        if (mRankData.rankItems.Count <= 3) {
            return mRankData.rankItems;
        }
        List<ActivityRankItem> virsual = new List<ActivityRankItem>();

        int totalItemCount = mRankData.rankItems.Count;
        // First gathers the entries ranked above the player, meaning a smaller rank number.
        for (int i = 0; i < totalItemCount; i++) {
            if (mRankData.rankItems[i].rank < mRankData.selfRank.rank) {
                virsual.Add(mRankData.rankItems[i]);
            }
        }

        // Tops up to three entries from the front of the list, in list order, skipping entries
        // already taken.
        if (virsual.Count < 3) {
            int startpos = 0;
            totalItemCount = 3 - virsual.Count;

            while (virsual.Count < 3 && startpos < mRankData.rankItems.Count) {
                if (!virsual.Contains(mRankData.rankItems[startpos])) {
                    virsual.Add(mRankData.rankItems[startpos]);
                }
                startpos++;
            }
        }
        List<ActivityRankItem> ret = new List<ActivityRankItem>();
        // Draws three distinct entries at random by removing each pick; UnityEngine.Random.Range
        // with ints excludes the upper bound.
        for (int i = 0; i < 3; i++) {
            int idx = UnityEngine.Random.Range(0, virsual.Count);
            ret.Add(virsual[idx]);
            virsual.RemoveAt(idx);
        }
        virsual.Clear();
        return ret;
    }

    /// <summary>
    /// 判断是否有数据
    /// </summary>
    /// <returns></returns>
    public bool HaveData() {
        // Data counts as present only when the list holds at least one entry.
        if (mRankData == null || mRankData.rankItems == null || mRankData.rankItems.Count <= 0)
        {
            return false;
        }
        return true;
    }

    public ActivityRankData GetVirsualRankData()
    {
        return mRankData;
    }

    /// <summary>
    /// Invents an entry for rank from the nearest existing entry on each side: beginItem has the
    /// smallest rank number above rank, and endItem has the largest at or below it. Score and
    /// attack are drawn between the two; a begin score of 800 and an end score of 1200 give a value
    /// from 800 to 1199.
    /// </summary>
    private ActivityRankItem FindPerfectRank(int rank, ActivityRankData data)
    {
        ActivityRankItem item = new ActivityRankItem();
        item.rank = rank;
        ActivityRankItem beginItem = null;
        ActivityRankItem endItem = null;
        int offset;
        int tempBeginOffset = 9999;
        int tempEndOffset = -9999;
        int matchTotal = data.rankItems.Count;
        // With fewer than two entries, score and attack are set 500 to 2999 above the last cached
        // entry's values.
        if (matchTotal < 2)
        {
            item.score = UnityEngine.Random.Range(500, 3000) + mRankData.rankItems[mRankData.rankItems.Count - 1].score;
            item.attack = UnityEngine.Random.Range(500, 3000) + mRankData.rankItems[mRankData.rankItems.Count - 1].attack;
            return item;
        }
        for (int i = 0; i < matchTotal; i++)
        {
            offset = data.rankItems[i].rank - rank;
            if (offset > 0)
            {
                if (offset < tempBeginOffset)
                {
                    tempBeginOffset = offset;
                    beginItem = data.rankItems[i];
                }
            }
            else
            {
                if (offset > tempEndOffset)
                {
                    tempEndOffset = offset;
                    endItem = data.rankItems[i];
                }
            }
        }
        // A side with no neighbour falls back to a random entry.
        if (beginItem == null)
        {
            beginItem = data.rankItems[UnityEngine.Random.Range(0, data.rankItems.Count)];
        }
        if (endItem == null)
        {
            endItem = data.rankItems[UnityEngine.Random.Range(0, data.rankItems.Count)];
        }
        int tempBeginScore = beginItem.score;
        int tempEndScore = endItem.score;
        int tempBeginAttack = beginItem.attack;
        int tempEndAttack = endItem.attack;
        // Three independent 10% rolls can widen the range. One lowers begin attack by up to 999
        // when it is above 1000, one raises end attack by less than a tenth, and one raises end
        // score by less than a tenth.
        int persent = UnityEngine.Random.Range(0, 100);
        if (persent < 10)
        {
            int abssub = tempBeginAttack > 1000 ? 1000 : 0;
            tempBeginAttack -= UnityEngine.Random.Range(0, abssub);
        }
        persent = UnityEngine.Random.Range(0, 100);
        if (persent < 10)
        {
            tempEndAttack += UnityEngine.Random.Range(0, tempEndAttack / 10);
        }
        persent = UnityEngine.Random.Range(0, 100);
        if (persent < 10)
        {
            tempEndScore += UnityEngine.Random.Range(0, tempEndScore / 10);
        }

        item.score = UnityEngine.Random.Range(tempBeginScore, tempEndScore);
        item.attack = UnityEngine.Random.Range(tempBeginAttack, tempEndAttack);
        return item;
    }

    /// <summary>
    /// Refetches when six or fewer entries, the player's own included, are cached.
    /// </summary>
    public void IgnoreRanks()
    {
        if (mRankData.rankItems.Count <= 6)
        {
            GetActivityRankData(null);
        }
    }

    /// <summary>
    /// 获取竞技场数据
    /// </summary>
    CallBack_Void_B OnGotActivityRankDataCallback = null;

    /// <summary>
    /// Only one callback is kept: a second request before the first answer replaces it, and
    /// ParseData reports to whichever callback is stored at that moment.
    /// </summary>
    public void GetActivityRankData(CallBack_Void_B callback)
    {
        OnGotActivityRankDataCallback = callback;


        CallBack_Void_S logCallback = (string result) =>
        {
            ParseData(result);
        };
        AldeniaManager.instance.aldeniaSDK.GetCompetitionData(logCallback);
    }

    public void ParseData(string data)
    {
        if (!string.IsNullOrEmpty(data))
        {
            Debug.Log("data==" + data);
            try
            {
                // Clears before parsing, so a failed parse leaves the lists empty or partial and
                // reports false through the callback.
                mRankData.rankItems.Clear();
                mRankData.rankMaps.Clear();
                Dictionary<string, object> json = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
                // Status 1 or -101 marks the activity open and any other value marks it closed,
                // but parsing continues in both cases.
                int status = int.Parse(json["status"].ToString());
                if(status == 1 || status == -101)
                {
                    //接口是开启状态的时候
                    isActivityOpen = true;
                }
                else {
                    isActivityOpen = false;
                }

                Dictionary<string, object> mainData = json["data"] as Dictionary<string, object>;
                Dictionary<string, object> userData = json["data"] as Dictionary<string, object>;
                ///个人信息部分
                selfUserId = int.Parse(mainData["id"].ToString());
                // bannerPaths holds three paths; more banners than that throw and send the parse
                // to the outer catch. After storing them, the PK logos are rebuilt.
                if (mainData.ContainsKey("banners"))
                {
                    var banners = mainData["banners"] as List<object>;
                    for (int i = 0; i < banners.Count; i++)
                    {
                        bannerPaths[i] = banners[i].ToString();
                    }
                    LTUIInterface.instance.InitPKLogo();
                }

                ///奖励领取部分
                if (mainData.ContainsKey("reward"))
                {
                    List<object> serverRewardData = mainData["reward"] as List<object>;
                    if (serverRewardData != null)
                    {
                        UIActivityRewardManager.Instance.OnGotServerRewardData(serverRewardData);
                    }
                }

                //挑战者数据
                Dictionary<string, object> rankData = mainData["fightRank"] as Dictionary<string, object>;
                // Each fightRank value becomes a non-player entry. A repeated userId makes
                // rankMaps.Add throw, which ends the parse with false.
                foreach (var itemKey in rankData.Keys)
                {
                    ActivityRankItem item = ParseRankItem(rankData[itemKey.ToString()] as Dictionary<string, object>);
                    item.isMine = false;
                    mRankData.rankItems.Add(item);
                    mRankData.rankMaps.Add(item.userId, item);
                }
                Dictionary<string, object> selfData = userData["myRank"] as Dictionary<string, object>;
                ActivityRankItem meRankItem = new ActivityRankItem();
                meRankItem.isMine = true;
                meRankItem.avatarId = Avatarid;
                // If the player's own block is missing or malformed, a placeholder entry is used
                // so parsing can go on: id 99999, rank 9999, zero score and attack, and the SDK
                // nickname.
                try
                {
                    meRankItem.userId = int.Parse(selfData["uid"].ToString());
                    meRankItem.attack = int.Parse(selfData["fight"].ToString());
                    meRankItem.score = int.Parse(selfData["score"].ToString());
                    meRankItem.rank = int.Parse(selfData["rank"].ToString());
                    meRankItem.nickName = selfData["nickname"].ToString();
                }
                catch (Exception ex) {

                    Debug.LogError("解析自己数据的时候报错 ：" + ex.Message);
                    meRankItem.userId = 99999;
                    meRankItem.attack = 0;
                    meRankItem.score = 0;
                    meRankItem.rank = 9999;
                    meRankItem.nickName = AldeniaManager.instance.aldeniaSDK.getNickName();
                }

                mRankData.rankItems.Add(meRankItem);
                mRankData.rankMaps.Add(meRankItem.userId, meRankItem);
                mRankData.selfRank = meRankItem;

                // endTime must be present and numeric, or the parse fails before success is
                // reported.
                long endTime = long.Parse(mainData["endTime"].ToString()); //以后做活动用的

                // Success is reported only after every step above has finished.
                if (OnGotActivityRankDataCallback != null)
                {
                    this.OnGotActivityRankDataCallback(true);
                }


            }
            catch (Exception ex)
            {
                Debug.LogError("解析竞技场数据出错了 : " + ex.Message);
                if (this.OnGotActivityRankDataCallback != null)
                {
                    this.OnGotActivityRankDataCallback(false);
                }
            }
        }
        else {
            // An empty or null response reports false without touching the cached lists.
            if (this.OnGotActivityRankDataCallback != null)
            {
                this.OnGotActivityRankDataCallback(false);
            }
        }
    }

    /// <summary>
    /// Every field must be present, and numeric where it is parsed as a number. The avatar id is
    /// derived from the user id into the range 1 to count: with 3 avatars, userId 7 gives 7 % 3 + 1
    /// = 2, then (2 + 3) % 3 + 1 = 3.
    /// </summary>
    public static ActivityRankItem ParseRankItem(Dictionary<string, object> dic)
    {
        ActivityRankItem item = new ActivityRankItem();
        item.attack = int.Parse(dic["fight"].ToString());
        item.score = int.Parse(dic["score"].ToString());
        item.rank = int.Parse(dic["rank"].ToString());
        item.nickName = dic["nickname"].ToString();
        item.userId = int.Parse(dic["uid"].ToString());

        var avatars = UIAvatarManager.GetAllAvatars();

        int avatarTotal = avatars.Count;
        item.avatarId = item.userId % avatarTotal + 1;
        item.avatarId = (item.avatarId + avatarTotal) % avatarTotal + 1;
        return item;
    }



    /// <summary>
    /// 判断是否需要更新
    /// </summary>
    private bool isRankListDataDirty = true;


    public ActivityRankItem GetSelfRankData()
    {
        return mRankData.selfRank;
    }

    /// <summary>
    /// Returns null for ids not in the current map.
    /// </summary>
    public ActivityRankItem GetRankData(int userId)
    {
        if (mRankData.rankMaps.ContainsKey(userId))
        {
            return mRankData.rankMaps[userId];
        }
        return null;
    }

    public ActivityRankData GetActivityRankData()
    {
        return mRankData;
    }

    public int GetVSUnLockRolrRate
    {
        get
        {
            return ServerData.GetIntParam("useUnlockRoleRateInVS", 70);
        }
    }

    /// <summary>
    /// 挑战价格
    /// </summary>
    public Item ChanllengePrice
    {
        // Reads a type_id_quality string whose default is "1_5_3". Fewer than three parts fall
        // back to that same item, and a non-numeric part throws.
        get
        {
            var cfg = ServerData.GetStringParam("chanllengePrice", "1_5_3");
            var cfgArr = cfg.Split('_');
            if (cfgArr.Length < 3)
            {
                Item item = ItemManager.instance.CloneItem(1, 5);
                item.quality = 3;
                return item;
            }

            var tp = -1;
            var id = -1;
            var quality = -1;

            tp = int.Parse(cfgArr[0]);
            id = int.Parse(cfgArr[1]);
            quality = int.Parse(cfgArr[2]);

            Item ret = ItemManager.instance.CloneItem(tp, id);
            ret.quality = quality;
            return ret;
        }
    }

    /// <summary>
    /// 排行榜数据是否过期
    /// </summary>
    public bool IsRankLitDirty
    {
        get
        {
            return isRankListDataDirty;
        }
        set
        {
            isRankListDataDirty = value;
        }
    }

    public bool HasUpdateUserInfo {
        get { return PlayerUtils.GetInt("has_update_user_info", 0) == 1; }
        set { PlayerUtils.Save("has_update_user_info", value ? 1 : 0); }

    }


    public int CanCompetitionTimeTotal
    {
        get
        {
            return ServerData.GetIntParam("getCompetitionTimesTotal", 10);
        }
    }
    public int HasCompetitionTimes
    {
        get
        {
            // The key holds the local year, month and day without padding, so the count starts
            // again from 0 each calendar day.
            DateTime now = DateTime.Now;
            string colockFormat = now.Year + "_" + now.Month + "_" + now.Day;
            return PlayerUtils.GetInt("hasCompetitionTimes_" + colockFormat, 0);
        }
        set
        {
            DateTime now = DateTime.Now;
            string colockFormat = now.Year + "_" + now.Month + "_" + now.Day;
            PlayerUtils.Save("hasCompetitionTimes_" + colockFormat, value);
        }
    }


    /// <summary>
    /// Follows the flag set by the last parse that reached the status field; it is open until a
    /// response says otherwise.
    /// </summary>
    public ActivityStatus IsActivityOpen {
        get
        {
            if (this.isActivityOpen == false)
            {
                return ActivityStatus.未开启;
            }
            return ActivityStatus.开启;
        }
    }


    #region 每日登陆活动

    /// <summary>
    /// 今日奖励领取次数
    /// </summary>
    public int TodayGetLoginRewardCount
    {
        // Defaults to -1 when never saved.
        get { return PlayerUtils.GetInt("TodayGetLoginRewardCount", -1); }
        set { PlayerUtils.Save("TodayGetLoginRewardCount", value); }
    }

    /// <summary>
    /// 存储是否已获取奖励
    /// </summary>
    /// <param name="rewardId"></param>
    public void SetTodayGetLoginReward(int rewardId, int isLogin)
    {
        PlayerUtils.Save("UITodayGetLoginReward" + rewardId, isLogin);
    }

    /// <summary>
    /// 存储是否已获取奖励
    /// </summary>
    /// <param name="rewardId"></param>
    public bool GetTodayGetLoginReward(int rewardId)
    {
        // Any stored value other than 0 counts as claimed.
        return PlayerUtils.GetInt("UITodayGetLoginReward" + rewardId, 0) == 0 ? false : true;
    }

    /// <summary>
    /// 今日参与活动次数
    /// </summary>
    public int TodayJoinActivityCount
    {
        get { return PlayerUtils.GetInt("UITodayJoinActivityCount", 0); }
        set { PlayerUtils.Save("UITodayJoinActivityCount", value); }
    }

    public void LoginIn()
    {
        // Resets the daily join count and every loaded reward flag when the saved login time falls
        // on an earlier day. The stored default is DateTime.MinValue, so the first call resets.
        // The year check covers a year change, such as saved day 365 and current day 1.
        DateTime now = DateTime.Now;
        DateTime localTime = UIActivityLoginTime;
        if (localTime.DayOfYear < now.DayOfYear || localTime.Year < now.Year)
        {
            UIActivityLoginTime = now;

            TodayJoinActivityCount = 0;

            for (int i = 0; i < loginConfigs.Count; i++)
            {
                SetTodayGetLoginReward(loginConfigs[i].rewardId, 0);
            }


        }
    }


    /// <summary>
    /// Appends four sample configs, reward ids 1 to 4 with login counts 0, 2, 4 and 6, to the
    /// loaded list and writes the list out.
    /// </summary>
    public void WriteLoginRewardConifgToFile()
    {
        for (int i = 0; i < 4; i++)
        {
            UIActivityLoginRewardConfig item = new UIActivityLoginRewardConfig();
            item.rewardId = i + 1;
            item.loginInCount = i * 2;
            item.desrection = "挑战" + i + "次";
            item.rewardItems = "1_3,2_100";
            loginConfigs.Add(item);
        }

        FileUtil.writeConfigToFile("UIActivityLoginRewardConfig", loginConfigs);
    }
    public void LoadLoginConfig()
    {
        // Passes OnCfgUpdateResult so that a later update of this config reloads it.
        FileUtil.loadConfig("UIActivityLoginRewardConfig", ref loginConfigs, OnCfgUpdateResult);
    }

    public UIActivityLoginRewardConfig GetLoginReward(int _id)
    {
        foreach (UIActivityLoginRewardConfig item in loginConfigs)
        {
            if (item.rewardId == _id)
            {
                return item;
            }
        }
        return null;
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == "UIActivityLoginRewardConfig")
        {
            LoadLoginConfig();
        }
    }

    public DateTime UIActivityLoginTime {
        get { 
            // Stored as tick text, so a missing key reads back as DateTime.MinValue.
            string tickStr = PlayerUtils.GetString("UIActivityLoginTime",DateTime.MinValue.Ticks.ToString());
            return new DateTime(long.Parse(tickStr));
        }

        set {
            PlayerUtils.Save("UIActivityLoginTime", value.Ticks.ToString());
        }
    }
    
    #endregion

    public string GetRankReward {
        get { 
            return ServerData.GetStringParam("rankRewardData", "24|1_1_10"); 
        }
    
    }










    public int selfUserId;


    /// <summary>
    /// Forwards to the game panel only while one exists.
    /// </summary>
    public void CatchNPC(int npcID)
    {
        if (UIActivityGamePanel.instance != null)
        {
            UIActivityGamePanel.instance.ShowCatchUpRole(npcID);
        }
    }

    public ActivityRankItem GetRandomData()
    {
        // Needs at least one cached entry, and the player's own entry can be picked.
        return mRankData.rankItems[UnityEngine.Random.Range(0, mRankData.rankItems.Count)];
    }
}


/// <summary>
/// Container rebuilt by ParseData. rankItems keeps parse order with the player last, and rankMaps
/// indexes the same objects by userId.
/// </summary>
public class ActivityRankData
{

    public ActivityRankItem selfRank;

    public int chanllengeTimesTotal;

    public int chanllengeTimesRemain;

    public long TimeRemain;

    public List<ActivityRankItem> rankItems = new List<ActivityRankItem>();

    public Dictionary<int, ActivityRankItem> rankMaps = new Dictionary<int, ActivityRankItem>();
}

public class ActivityRankItem
{
    /// <summary>
    /// ID
    /// </summary>
    public int userId;

    /// <summary>
    /// True only for the player's own entry built in ParseData.
    /// </summary>
    public bool isMine;

    /// <summary>
    /// 昵称
    /// </summary>
    public string nickName;

    /// <summary>
    /// 攻击力
    /// </summary>
    public int attack;

    /// <summary>
    /// 总积分
    /// </summary>
    public int score;

    /// <summary>
    /// 当前排名
    /// </summary>
    public int rank;

    /// <summary>
    /// For other players this comes from ParseRankItem's id formula; for the player it comes from
    /// the saved avatar id.
    /// </summary>
    public int avatarId;
}
