/*
 * Fills one achievement row from an AchievementAttr: description and points, then one status
 * element. A completed entry shows the complete mark. Single-round types show a not-unlocked
 * label. Cumulative types show progress against the requirement.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就系统条文item属性赋值
/// </summary>
public class AchievementUIItem : MonoBehaviour {

    public Text textDescribe;           //成就描述
    public Text textRewardScore;        //成就点
    public Text textProgress;           //进度
    public Text textNotComplete;        //未解锁提示
    public GameObject objComplete;      //已完成标记

    /// <summary>
    /// 成就item刷新函数
    /// </summary>
    /// <param name="_attr"></param>
    public void Refresh(AchievementAttr _attr)
    {
        textDescribe.text = _attr.describe;
        textRewardScore.text = _attr.achievementScore.ToString();
        // All three status elements are hidden first, so a reused row never keeps an earlier
        // state.
        textNotComplete.gameObject.SetActive(false);
        textProgress.gameObject.SetActive(false);
        objComplete.SetActive(false);
        if (_attr.isComplete)
        {
            objComplete.SetActive(true);
        }
        else
        {
            switch (_attr.type)
            {
                // Single-round types show only the not-unlocked label, since their round values do
                // not carry over between games.
                case (int)AchievementType.单局达到积分:
                case (int)AchievementType.单局收集金币:
                case (int)AchievementType.单局奔跑距离:
                    textNotComplete.gameObject.SetActive(true);
                    break;
                case (int)AchievementType.进行游戏次数:
                case (int)AchievementType.拥有角色个数:
                case (int)AchievementType.累计撞到小动物:
                case (int)AchievementType.累计使用道具:
                case (int)AchievementType.累计击败光头强:
                    // Progress is the lifetime total over the requirement; for example, 3 games
                    // played with a requirement of 10 shows "3/10".
                    textProgress.text = AchievementManager.instance.GetAchievementProgress((AchievementType)_attr.type).ToString() + "/" + _attr.requireCount;
                    textProgress.gameObject.SetActive(true);
                    break;
            }
        }
    }
}
