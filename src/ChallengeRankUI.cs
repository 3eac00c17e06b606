/*
 * Shows a challenge leaderboard with three reward slots and a countdown, then launches the
 * challenge. Show opens the panel and a wait overlay and calls Refresh. Refresh fills the reward
 * slots from ChallengeManager's reward string for the current type, starts the manager's timer,
 * and rebuilds one row per ranked user under the scroll content. Starting the challenge copies the
 * group id and high score for the current type into ChallengeManager's static fields, then hides
 * the panels and opens RoleUI.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChallengeRankUI : IptvPanel
{
    #region 构造函数
    public static ChallengeRankUI instance;
    #endregion

    public Text textTimeCountDown;

    public GameObject objChallengeRankItemPrefab;

    public RectTransform transItemFather;

    public ChallengeRewardShow[] m_ChallengeReward = new ChallengeRewardShow[3];
    List<ChallengeRankUIItem> m_ChallengeRankList = new List<ChallengeRankUIItem>();

    public Vector3 m_StartPos;
    public float m_HeightAdd = 110;

    /// <summary>
    /// Update waits one second before writing the countdown; interval is never reset, so after that
    /// the text is rewritten every frame.
    /// </summary>
    private float waitTime = 1f, interval = 0f;

    #region 基类函数

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        // When the challenge panel exists but another panel sits above it, the request is ignored.
        if (GameHelper.GetPanelCustom(UIManager.instance, "currentUI/ChallengeUI") != null
            && UIManager.instance.GetTopPanel() != GameHelper.GetPanelCustom(UIManager.instance, "currentUI/ChallengeUI"))
        {
            return;
        }
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/ChallengeRankUI");
        LoadWaitUI.Show();
        instance.Refresh();
    }


    #endregion


    #region 界面跳转
    /// <summary>
    ///关闭界面
    /// </summary>
    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ChallengeRankUI");
    }
    #endregion

    void Update()
    {
        if (interval < waitTime)
        {
            interval += Time.deltaTime;
            return;
        }
        textTimeCountDown.text = ChallengeManager.instance.GetOverTime();
    }

    private void Refresh()
    {
        RefreshRankReward();
        ChallengeManager.instance.SaveTime();
        ChallengeManager.instance.isStartOverTime = true;
        ResurrectionUI.compareRank = 0;
        RefreshRank();
    }

    private void RefreshRankReward()
    {
        Item item;
        string[] strings = new string[3];
        // Rewards are indexed by challenge type minus one; each comma entry reads
        // rank_itemId_count, and entry i must carry rank i+1. Example: entry 1_101_5 in slot 0
        // shows item 101's sprite and x5.
        string[] Reward = ChallengeManager.instance.m_ChallengeReward[(int)ChallengeManager.instance.m_ChallengeType - 1].Split(',');   
        int length = m_ChallengeReward.Length;
        for (int i = 0; i < length; i++)
        {
            strings = Reward[i].Split('_');
            if (int.Parse(strings[0]) - 1 == i)
            {
                item = ItemManager.instance.GetItem(int.Parse(strings[1]));
                ImageUtil.SetSprite(m_ChallengeReward[i].imgReward, item.spriteName);
                m_ChallengeReward[i].textCount.text = "x" + int.Parse(strings[2]);
            } else {
                Debug.LogError("wrong");
            }
        }
    }

    private void RefreshRank()
    {
        if (m_ChallengeRankList != null && m_ChallengeRankList.Count > 0)
        {
            int length = m_ChallengeRankList.Count;
            for (int i = 0; i < length; i++)
            {
                Destroy(m_ChallengeRankList[i].gameObject);
            }
            m_ChallengeRankList.Clear();
        }

        if (ChallengeManager.instance.rankChallengeUsersInfo == null)
        {
            Debug.LogError("wrong");
            GameHelper.HidePanelCustom(UIManager.instance, "currentUI/LoadWaitUI");
            return;
        }
        int length2 = ChallengeManager.instance.rankChallengeUsersInfo.Length;
        // The content height fits every row; row i sits i*m_HeightAdd below m_StartPos, so with
        // 110 the third row is 220 lower.
        transItemFather.sizeDelta = new Vector2(0, length2 * m_HeightAdd);
        for (int i = 0; i < length2; i++)
        {
            GameObject go = GameObject.Instantiate(objChallengeRankItemPrefab) as GameObject;
            go.transform.parent = transItemFather;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = new Vector3(m_StartPos.x, m_StartPos.y - i * m_HeightAdd, m_StartPos.z);

            ChallengeRankUIItem challengeRankUIItem = go.GetComponent<ChallengeRankUIItem>();
            m_ChallengeRankList.Add(challengeRankUIItem);
            challengeRankUIItem.Refresh(ChallengeManager.instance.rankChallengeUsersInfo[i], ChallengeManager.instance.mChallengeUserInfo);
        }
        // The wait overlay opened in Show is hidden here, and also on the null-data early return
        // above.
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/LoadWaitUI");
    }

    public void OnClickStartChallenge()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "全民竞技场界面", "开始挑战按钮", "" + ChallengeManager.instance.m_ChallengeType);
        // Challenge types other than these two keep whatever group id and high score were last
        // set.
        if (ChallengeManager.instance.m_ChallengeType == ChallengeType.黄金VIP场)
        {
            ChallengeManager.groupId = ChallengeManager.instance.GoldVipGroupId;
            ChallengeManager.highScore = ChallengeManager.instance.GoldVipHighScore;
        }
        else if (ChallengeManager.instance.m_ChallengeType == ChallengeType.全民抢金币)
        {
            ChallengeManager.groupId = ChallengeManager.instance.RobCoinGroupId;
            ChallengeManager.highScore = ChallengeManager.instance.RobCoinHighScore;
        }
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ChallengeRankUI");
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ChallengeUI");
		GameHelper.HidePanelCustom(UIManager.instance, "currentUI/MainUI");
        RoleUI.Show(-1);
    }
}

[System.Serializable]
public class ChallengeRewardShow
{
    public Image imgReward;
    public Text textCount;
}
