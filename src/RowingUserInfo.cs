/*
 * Loads the ranking's player list from config. Once per day, when TimeManager allows a refresh, it
 * randomizes each player's score and stores it in PlayerPrefs. Otherwise the scores are read back
 * from PlayerPrefs. Awake loads the list before resetting it, so scores are only touched after the
 * list is filled. Other code reads the results through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// 获取该玩家的用户数据
/// 排行分数啊 昵称啊  图片啊等等
/// </summary>
public class UserInfoManager : MonoBehaviour
{
    /// <summary>
    /// 游戏内所有的玩家信息
    /// </summary>
    private List<UserInfo> userList = new List<UserInfo>();
    private const string userListName = "userInfoConfig";
    private List<UserInfo> realUserInfo = new List<UserInfo>();

    public static UserInfoManager instance;

    /// <summary>
    /// Upper offset for score randomization. It stays 100 unless a refresh sets it from the login
    /// count.
    /// </summary>
    private int randomMaxNum = 100;

    private  void Awake()
    {
        instance = this;
        LoadUserInfo();
        TryToResetUserList();
    }
    /// <summary>
    /// 加载json文件的信息
    /// </summary>
    private  void LoadUserInfo()
    {
        FileUtil.loadConfig(userListName, ref userList);
    }
    /// <summary>
    /// 尝试重置排行榜的数据
    /// </summary>
    private  void TryToResetUserList()
    {
        // LoginTime holds the day of year of the last refresh. On the same day the stored scores
        // are only read back.
        if (ChallengeManager.LoginTime != TimeManager.getTodayOfYear())
        {
            //如果可以刷排行榜
            if (TimeManager.canRefreshList())
            {
                ChallengeManager.LoginTime = TimeManager.getTodayOfYear();
                ChallengeManager.LoginGameTimes++;

                // LoginGameTimes counts refresh days and is incremented just above. The first
                // refresh gives a spread of 30, the second 60, and later ones 100.
                switch (ChallengeManager.LoginGameTimes)
                {
                    case 0:
                        break;
                    case 1:
                        randomMaxNum = 30;
                        break;
                    case 2:
                        randomMaxNum = 60;
                        break;
                    default:
                        randomMaxNum = 100;
                        break;
                }

                ReSetList();
            }
            else
            {
                ///两个刷新时间的前后  就直接读取数据
                DonotRfreshList();
            }
        }
        else
        {
            DonotRfreshList();
        }
    }

    private void ReSetList()
    {
        int randomScore = 0;
        List<UserInfo> newUserInfo = new List<UserInfo>();

        for (int i = 0; i < userList.Count; i++)
        {
            if (userList[i].UserScore > 30)
            {
                // Scores above 30 only rise. A score of 50 with a spread of 30 yields 50 to 79,
                // because the integer Range excludes its maximum.
                randomScore = UnityEngine.Random.Range(userList[i].UserScore, userList[i].UserScore + randomMaxNum);
            }
            else
            {
                // Scores of 30 or less are redrawn in the range 0 to score+4, so they may drop. A
                // score of 10 gives 0 to 14.
                randomScore = UnityEngine.Random.Range(0, userList[i].UserScore + 5);
            }
            //存储玩家信息
            UnityEngine.PlayerPrefs.SetInt(userList[i].UserNickName + userList[i].UserID, randomScore);
            //更改UI的排行榜
            userList[i].UserScore = randomScore;
        }
    }

    private void DonotRfreshList()
    {
        int hasSaveScore = 0;

        for (int i = 0; i < userList.Count; i++)
        {
            // The key is the nickname followed by the ID, the same key ReSetList writes. A missing
            // key yields 0.
            hasSaveScore = UnityEngine.PlayerPrefs.GetInt(userList[i].UserNickName + userList[i].UserID);
            userList[i].UserScore = hasSaveScore;
        }
    }

    public List<UserInfo> GetUserInfoList()
    {
        // Returns null, not an empty list, when no players are loaded.
        if (userList != null && userList.Count>0)
        {
            return userList;
        }
        else
            return null;
    }

    /// <summary>
    /// 按照Id找到对应的玩家  只找到一个
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public UserInfo GetUserInfoByID(int _id)
    {
        if (userList!=null && userList.Count>0)
        {
            for (int i = 0; i < userList.Count; i++)
            {
                // Matches by list position, not by UserID, so an _id of 2 returns the third entry.
                int id = i;
                if (_id == id)
                {
                    return userList[id];
                }
            }
        }
        return null;
    }
}
 
/// <summary>
/// Plain serializable record for one ranking entry.
/// </summary>
[Serializable ]
public class UserInfo
{
    public int UserID;
    public string UserNickName;
    public int UserScore;
    public string UserIconName;

    public UserInfo()
    {
    }
    public UserInfo(int _userID, string _userName, int _score, string _userIcon)
    {
        UserID = _userID;
        UserNickName = _userName;
        UserScore = _score;
        UserIconName = _userIcon;
    }

}
