/*
 * Keeps PK and arena state for one lazily created instance plus static members. The static PK
 * properties read and write a PlayerUtils key on every access, so they survive restarts, while the
 * enemy and AI fields live only in memory. Arena requests go out through the SDK; OnRankData
 * parses the answer into the rank arrays, then refreshAfterGetBaominData stores the group and
 * score of the current type and opens ChallengeRankUI. For single PK, GetSinglePKData builds a
 * local opponent, and the server's answer may later replace its name and score. The countdown
 * needs overTime set, then SaveTime, then isStartOverTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The PK and challenge state: the player's PK rank, points, streaks and boxes, the AI opponent of
/// the last match, the arena (challenge) sign-ups, ranks and rewards. Saved values go through
/// PlayerUtils.
/// </summary>
public class ChallengeManager
{
    private static ChallengeManager s_instance;
    public static ChallengeManager instance
    {
        // Created on first access and reused after that.
        get { if (s_instance == null) s_instance = new ChallengeManager(); return s_instance; }
    }

    #region PK (rank match) state
    /// <summary>
    /// Nothing here is cached, so each read goes to storage. An unsaved key returns the default
    /// given, such as role index 1.
    /// </summary>
    public static int SelectRoleIndex { get { return PlayerUtils.GetInt("PK_SelectRoleIndex", 1); } set { PlayerUtils.Save("PK_SelectRoleIndex", value); } }
    /// <summary>
    /// Setting points clears the cached rank, so UserRank is recomputed from the new points on its
    /// next read.
    /// </summary>
    public static int PlayerPoint { get { return PlayerUtils.GetInt("PK_PlayerPoint", 0); } set { PlayerUtils.Save("PK_PlayerPoint", value); s_userRank = null; } }
    /// <summary>
    /// Setting the best points clears the cached highest rank in the same way.
    /// </summary>
    public static int HighPoint { get { return PlayerUtils.GetInt("PK_HighPoint", 0); } set { PlayerUtils.Save("PK_HighPoint", value); s_highestRank = null; } }
    public static int PKGameTimes { get { return PlayerUtils.GetInt("PK_GameTimes", 0); } set { PlayerUtils.Save("PK_GameTimes", value); } }
    public static int PKContinueWinTimes { get { return PlayerUtils.GetInt("PK_ContinueWin", 0); } set { PlayerUtils.Save("PK_ContinueWin", value); } }
    public static int PKContinueLoseTimes { get { return PlayerUtils.GetInt("PK_ContinueLose", 0); } set { PlayerUtils.Save("PK_ContinueLose", value); } }
    public static int CurrentBoxNum { get { return PlayerUtils.GetInt("PK_CurrentBoxNum", 1); } set { PlayerUtils.Save("PK_CurrentBoxNum", value); } }
    /// <summary>
    /// Counted from PKBoxManager's list on each read and never saved.
    /// </summary>
    public static int MaxBoxNum { get { return PKBoxManager.instance.GetPKBoxList().Count; } }
    public static bool BoxEnough;
    public static int LoginTime { get { return PlayerUtils.GetInt("PK_LoginTime", -1); } set { PlayerUtils.Save("PK_LoginTime", value); } }
    public static int LoginGameTimes { get { return PlayerUtils.GetInt("PK_LoginGameTimes", 0); } set { PlayerUtils.Save("PK_LoginGameTimes", value); } }

    /// <summary>
    /// Null means not yet computed. The getters fill these from the saved points, and setting the
    /// points resets them to null.
    /// </summary>
    private static RankLevel s_userRank, s_highestRank;
    public static RankLevel UserRank
    {
        get { return s_userRank ?? (s_userRank = RankLogic.instance.GetRankByScore(PlayerPoint)); }
        set { s_userRank = value; }
    }
    public static RankLevel UserHighestRank
    {
        get { return s_highestRank ?? (s_highestRank = RankLogic.instance.GetRankByScore(HighPoint)); }
        set { s_highestRank = value; }
    }

    /// <summary>The player's nickname and portrait, one saved value each for the PK and the arena screens.</summary>
    public static string NickName { get { return instance.m_PlayerNickName; } set { instance.m_PlayerNickName = value; } }
    /// <summary>
    /// Read-only here. It changes through m_PlayerIcon.
    /// </summary>
    public static string PlayerIconName { get { return instance.m_PlayerIcon; } }

    /// <summary>
    /// The enemy and AI fields are plain statics, not saved, so they hold only for the current
    /// session.
    /// </summary>
    public static RankLevel EnemyRank;
    public static int EnemyPoint;
    public static string EnemyNickName = "";
    public static string EnemyIconName = "";
    public static int LastEnemy { get { return PlayerUtils.GetInt("PK_LastEnemy", 0); } set { PlayerUtils.Save("PK_LastEnemy", value); } }

    /// <summary>
    /// AIWeaponID and the wing, skin and pet levels start at 0.
    /// </summary>
    public static int AILevel = 1, AIWeaponLevel = 1, AIWeaponID, AIWingLevel, AISkinLevel, AIPetLevel;
    #endregion

    #region Arena (challenge) state
    public static int groupId;
    public static int highScore;

    /// <summary>
    /// Picks the battle type that IsSinglePK tests and that refreshAfterGetBaominData uses to
    /// choose which group and score fields to update.
    /// </summary>
    public ChallengeType m_ChallengeType = ChallengeType.无;
    public ChallengeType serverSignType = ChallengeType.无;
    public VSState vsUIState = VSState.NO;
    public SinglePKInfo singleEnemyPKInfo = new SinglePKInfo();
    public ChallengeUserInfo mChallengeUserInfo;
    public ChallengeUserInfo[] rankChallengeUsersInfo;
    public int overTime;
    public bool isStartOverTime;
    public bool isFirstInChallenge = true;
    public bool _isJoinChallenge;
    public int severGroupId;
    public int LastMatchId;
    public int GoldVipGroupId, RobCoinGroupId, GoldVipHighScore, RobCoinHighScore;

    /// <summary>The arena's ranking rewards per type (index type-1): "place_itemId_count" triples.</summary>
    public string[] m_ChallengeReward = { "1_1_100,2_1_50,3_1_20", "1_2_10000,2_2_5000,3_2_2000" };

    /// <summary>
    /// Set by GetSinglePKData and returned by GetVirtualCompat.
    /// </summary>
    private int m_VirtualCompat;
    /// <summary>
    /// The start value and the Time.time of the last virtualEnemyScore assignment. The getter
    /// climbs from this pair.
    /// </summary>
    private int m_VirtualScoreStart;
    private float m_VirtualScoreTime;
    /// <summary>
    /// Stays MinValue until SaveTime is called.
    /// </summary>
    private DateTime m_OverTimeEnd = DateTime.MinValue;

    public string m_PlayerNickName
    {
        get { return PlayerUtils.GetString("PK_NickName", "玩家"); }
        set { PlayerUtils.Save("PK_NickName", value); }
    }
    public string m_PlayerIcon
    {
        get { return PlayerUtils.GetString("PK_PlayerIcon", "portrait1"); }
        set { PlayerUtils.Save("PK_PlayerIcon", value); }
    }

    public ChallengeType GoldVipSignType { get { return SignType(ChallengeType.黄金VIP场); } set { SetSignType(ChallengeType.黄金VIP场, value); } }
    public ChallengeType RobCoinSignType { get { return SignType(ChallengeType.全民抢金币); } set { SetSignType(ChallengeType.全民抢金币, value); } }
    public ChallengeType WinDiamondSignType { get { return SignType(ChallengeType.对战赢钻石); } set { SetSignType(ChallengeType.对战赢钻石, value); } }
    public ChallengeType WinCoinSignType { get { return SignType(ChallengeType.对战赢金币); } set { SetSignType(ChallengeType.对战赢金币, value); } }

    /// <summary>
    /// The key is "Challenge_Sign_" plus the type's number. An unsaved key reads 0, cast to
    /// ChallengeType.
    /// </summary>
    private ChallengeType SignType(ChallengeType type) { return (ChallengeType)PlayerUtils.GetInt("Challenge_Sign_" + (int)type, 0); }
    private void SetSignType(ChallengeType type, ChallengeType value) { PlayerUtils.Save("Challenge_Sign_" + (int)type, (int)value); }

    /// <summary>The opponent's shown score: climbs from the value set at the start of a run to the opponent's real score.</summary>
    public int virtualEnemyScore
    {
        get
        {
            // The climb rate is score/90 per second, so a climb from 0 takes 90 seconds. For score
            // 1800 and start 0, after 30 s climbed is 600 and 600 is shown; after 90 s or more the
            // Min caps it at 1800. Max(1, …) keeps the rate positive when the score is 0.
            float climbed = (Time.time - m_VirtualScoreTime) * Mathf.Max(1, singleEnemyPKInfo.score) / 90f;
            return Mathf.Min(singleEnemyPKInfo.score, m_VirtualScoreStart + Mathf.FloorToInt(climbed));
        }
        set { m_VirtualScoreStart = value; m_VirtualScoreTime = Time.time; }
    }
    #endregion

    /// <summary>Single PK: the two battle types, one opponent each run.</summary>
    public bool IsSinglePK()
    {
        return m_ChallengeType == ChallengeType.对战赢金币 || m_ChallengeType == ChallengeType.对战赢钻石;
    }

    /// <summary>
    /// A new match picks the opponent: the server's sign-up when it answers, else a player of about the
    /// player's best score. Any other state keeps the opponent of the match.
    /// </summary>
    public void GetSinglePKData()
    {
        // Only the Match state rolls a new opponent. Any other state leaves singleEnemyPKInfo as
        // it was.
        if (vsUIState != VSState.Match) return;
        // The server's reply goes to OnSinglePKBaomin, which overwrites the name and score of
        // whatever SinglePKInfo is current when it arrives.
        AldeniaManager.instance.aldeniaSDK.PKSingleBaomin("" + (int)m_ChallengeType, OnSinglePKBaomin);
        // Floors the base at 1000. With highestScore 500, base is 1000 and the rolled score is
        // between 800 and 1200.
        int best = Mathf.Max(1000, RankManager.instance.highestScore);
        singleEnemyPKInfo = new SinglePKInfo
        {
            nickName = "玩家_" + UnityEngine.Random.Range(1000, 10000),
            score = Mathf.FloorToInt(best * UnityEngine.Random.Range(0.8f, 1.2f)),
            imageIndex = UnityEngine.Random.Range(1, 7),
        };
        // The player's total fight value plus -200..200, never below 100.
        m_VirtualCompat = Mathf.Max(100, FightValueManger.instance.GetTotalFightValue() + UnityEngine.Random.Range(-200, 201));
    }

    private void OnSinglePKBaomin(string data)
    {
        var json = LitJson.JsonMapper.ToObject(data);
        // An answer without "nickname" keeps the locally rolled opponent.
        if (!json.Keys.Contains("nickname")) return;
        singleEnemyPKInfo.nickName = json["nickname"].ToString();
        // A score that is not integer text makes int.Parse throw, and the nickname has already
        // been replaced by then.
        singleEnemyPKInfo.score = int.Parse(json["score"].ToString());
    }

    public int GetVirtualCompat()
    {
        return m_VirtualCompat;
    }

    /// <summary>The win reward of a battle type as "itemId_count": the entry fee back twice.</summary>
    public string GetReward(ChallengeType type)
    {
        // Each string is "itemId_count" for GiveReward. Any other type gets a count of 0, which
        // GiveReward skips.
        switch (type)
        {
            case ChallengeType.对战赢钻石: return "1_20";
            case ChallengeType.对战赢金币: return "2_1200";
            default: return "2_0";
        }
    }

    public void GiveReward(ChallengeType type)
    {
        // "2_1200" splits into item 2 and count 1200.
        string[] datas = GetReward(type).Split('_');
        int count = int.Parse(datas[1]);
        if (count > 0) ItemManager.instance.AddItem(int.Parse(datas[0]), count);
    }

    /// <summary>The head portrait picked for a rival, kept under the type and the rival's id.</summary>
    public void AddUids(string userId, int seed, ChallengeType type)
    {
        // Written to PlayerPrefs directly, not through PlayerUtils. The key is the type's number
        // followed at once by the id, so type 3 and user "45" give "345".
        PlayerPrefs.SetInt(((int)type).ToString() + userId, seed);
    }

    /// <summary>The rivals other than the player, lowest score first: the next target is the first.</summary>
    public ChallengeUserInfo[] GetSortedOtherChallengeUsersInfo()
    {
        // Null until the first rank list has been parsed.
        if (rankChallengeUsersInfo == null) return null;
        return rankChallengeUsersInfo.Where(u => u != null && !u.mySelf)
            .OrderBy(u => { int s; int.TryParse(u.score, out s); return s; }).ToArray();
    }

    public void PKBaoming(string type)
    {
        // The sign-up and the rank query both hand their answer to OnRankData.
        AldeniaManager.instance.aldeniaSDK.PKBaoming(type, OnRankData);
    }

    public void GetRankData(string type)
    {
        AldeniaManager.instance.aldeniaSDK.GetChallengeRank(type, OnRankData);
    }

    /// <summary>The server's rank list: {'data':{'gid','time','myrank':{score,rank},'rank':[{uid,nickname,score,rank}]}}.</summary>
    private void OnRankData(string data)
    {
        var json = LitJson.JsonMapper.ToObject(data);
        // Accepts the payload either wrapped in "data" or bare.
        var d = json.Keys.Contains("data") ? json["data"] : json;
        overTime = int.Parse(d["time"].ToString());
        severGroupId = int.Parse(d["gid"].ToString());
        // The player's own entry comes from "myrank", and its name from the saved nickname, not
        // from the server.
        mChallengeUserInfo = new ChallengeUserInfo { mySelf = true, nickName = m_PlayerNickName, score = d["myrank"]["score"].ToString(), rank = int.Parse(d["myrank"]["rank"].ToString()) };
        var list = new List<ChallengeUserInfo>();
        foreach (LitJson.JsonData r in d["rank"])
        {
            var u = new ChallengeUserInfo { userId = r["uid"].ToString(), nickName = r["nickname"].ToString(), score = r["score"].ToString(), rank = int.Parse(r["rank"].ToString()) };
            // A row counts as the player's when its rank equals the player's rank.
            u.mySelf = u.rank == mChallengeUserInfo.rank;
            list.Add(u);
        }
        rankChallengeUsersInfo = list.ToArray();
        refreshAfterGetBaominData();
    }

    /// <summary>After a sign-up or a rank list: keep the group and best score of the type and show the ranking.</summary>
    public void refreshAfterGetBaominData()
    {
        int myScore = 0;
        // A missing or unparsable score stays 0.
        if (mChallengeUserInfo != null) int.TryParse(mChallengeUserInfo.score, out myScore);
        if (m_ChallengeType == ChallengeType.黄金VIP场) { GoldVipGroupId = severGroupId; GoldVipHighScore = myScore; }
        else if (m_ChallengeType == ChallengeType.全民抢金币) { RobCoinGroupId = severGroupId; RobCoinHighScore = myScore; }
        // The ranking opens for every type. Only the two arena types above store a group and
        // score.
        ChallengeRankUI.Show();
    }

    public void SaveTime()
    {
        // Fixes the end time from now plus overTime, so overTime must be set before this call.
        m_OverTimeEnd = DateTime.Now.AddSeconds(overTime);
    }

    /// <summary>The time left of the arena's round, "hh:mm:ss".</summary>
    public string GetOverTime()
    {
        // Shows zeros until the countdown is started.
        if (!isStartOverTime) return "00:00:00";
        TimeSpan left = m_OverTimeEnd - DateTime.Now;
        if (left < TimeSpan.Zero) left = TimeSpan.Zero;
        // Uses total hours, so a round longer than a day reads like "26:05:03".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)left.TotalHours, left.Minutes, left.Seconds);
    }

    /// <summary>A new day: every sign-up ends.</summary>
    public void ResetJoin()
    {
        GoldVipSignType = ChallengeType.无;
        RobCoinSignType = ChallengeType.无;
        WinDiamondSignType = ChallengeType.无;
        WinCoinSignType = ChallengeType.无;
        // Clears the four saved sign-ups and the in-memory join flag. The group ids and best
        // scores are left as they are.
        _isJoinChallenge = false;
    }
}
