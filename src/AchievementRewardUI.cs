/*
 * Shows the six achievement-point reward tiers and lets the player claim them. Refresh reads the
 * point total from AchievementManager and sets each tier to locked, claimed or claimable. It also
 * fills the progress bars up to the first tier not yet reached. OnClickGetReward rechecks a tier's
 * state through the manager before granting it and updates only that tier's markers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就奖励界面
/// </summary>
public class AchievementRewardUI : IptvPanel
{
    public static AchievementRewardUI instance;

    private const int RewardCount = 6;   //成就点可领6档奖励
    /// <summary>
    /// -1 means no unreached tier has been found; otherwise it holds the index of the first tier
    /// whose threshold is above the score.
    /// </summary>
    private int cur_ProgressIndex = -1; //当前进度是处于哪档
    public GameObject[] objHalo;         //成就点可领红包框列表
    public GameObject[] objGotRewardMark;//成就点可领已领取标志列表
    public Image[] objProgress;          //成就点可领进度条列表
    public Text textScore;               //成就点总积分

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/AchievementRewardUI",0);
        // Refresh runs after the panel is shown and relies on Awake having already set instance.
        instance.Refresh();
    }

    ///关闭界面响应
    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/AchievementRewardUI", true);
        if(AchievementUI.instance != null)
            AchievementUI.instance.CheckTips();
    }

    private void Refresh()
    {
        int _tempScore = AchievementManager.instance.m_AchievementData.achievementScore;
        textScore.text = _tempScore.ToString();
        // Each tier is in one of three states: below its threshold (no halo, no mark), reached and
        // claimed (mark), or reached and unclaimed (halo).
        for (int i = 0; i < RewardCount; i++)
        {
            if (!AchievementManager.instance.IsScoreCanGetReward(i))
            {
                if (cur_ProgressIndex == -1)
                {
                    cur_ProgressIndex = i;
                }
                objHalo[i].SetActive(false);
                objGotRewardMark[i].SetActive(false);
            }
            else if (AchievementManager.instance.IsGotReward(i))
            {
                objHalo[i].SetActive(false);
                objGotRewardMark[i].SetActive(true);
            }
            else
            {
                objHalo[i].SetActive(true);
                objGotRewardMark[i].SetActive(false);
            }
        }

        // Bars before the first unreached tier are full, and each full tier's threshold is
        // subtracted from the score. For example, with a score of 220, tiers 0 and 1 fill,
        // 220-50-150 leaves 20, and bar 2 gets 20/250 = 0.08.
        int _fullCount = cur_ProgressIndex == -1 ? RewardCount : cur_ProgressIndex;
        for (int i = 0; i < _fullCount; i++)
        {
            objProgress[i].fillAmount = 1f;
            _tempScore -= AchievementManager.instance.m_RewardNeedScore[i];
        }
        if (cur_ProgressIndex != -1)
            objProgress[cur_ProgressIndex].fillAmount = (float)_tempScore / (float)AchievementManager.instance.m_RewardNeedScore[cur_ProgressIndex];
    }

    /// <summary>
    /// 单个积分档领取奖励响应
    /// </summary>
    /// <param name="_id"></param>
    public void OnClickGetReward(int _id)
    {
        MusicManager.instance.PlayButtonClick();
        // Repeating the checks here stops a click from claiming an unreached or already claimed
        // tier.
        if (!AchievementManager.instance.IsScoreCanGetReward(_id) || AchievementManager.instance.IsGotReward(_id))
            return;
        AchievementManager.instance.GetReward(_id);
        objHalo[_id].SetActive(false);
        objGotRewardMark[_id].SetActive(true);
    }
}
