/*
 * Fills one day's cell: it shows either the big or the small icon with the config sprite, the
 * count label, a today background, and the claimed marker when hasGot is true.
 */
using UnityEngine;

public class SignInRewardItemChristmas : MonoBehaviour
{
    public UISprite Background;
    public UISprite RewardIcon;
    public UISprite RewardIconBig;
    public UILabel RewardCount;
    public GameObject GetIcon;
    /// <summary>
    /// 显示领取奖励界面内容
    /// </summary>
    /// <param name="rewardConfig">奖励图标及数量数据</param>
    /// <param name="hasGot">是否已领取奖励</param>
    /// <param name="today">是否为今天</param>
    /// <param name="isBigIcon">显示大图标 or 小图标</param>
    public void Show(SignInConfig rewardConfig, bool hasGot, bool today, bool isBigIcon = false)
    {
        // Only one icon is active at a time; the big one keeps its pixel-perfect native size,
        // while the small one goes through SetMaxScale(85).
        if (isBigIcon)
        {
            RewardIconBig.gameObject.SetActive(true);
            RewardIconBig.spriteName = rewardConfig.RewardSpriteName;
            RewardIconBig.MakePixelPerfect();
            RewardIcon.gameObject.SetActive(false);
        }
        else
        {
            RewardIcon.gameObject.SetActive(true);
            RewardIcon.spriteName = rewardConfig.RewardSpriteName;
            RewardIcon.SetMaxScale(85);
            RewardIconBig.gameObject.SetActive(false);
        }
        RewardCount.text = "×" + rewardConfig.RewardCount;
        // The background sprite changes only to mark today; a claimed day is shown by GetIcon, not
        // by the background.
        Background.spriteName = today ? "shengdanyi2" : "shengdanyiyi";
        GetIcon.SetActive(hasGot);


    }



}
