using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level mode's result panel as the panels opened over it see it: the star rewards it holds back while
/// one of them covers it (showGifts), and whether the level's VIP reward was taken.
/// </summary>
public class UI_ModelLevelResultPanel : MonoBehaviour
{
    public const string Name = "ModelLevelResultPanel";
    public static UI_ModelLevelResultPanel instance;

    public bool showGifts;
    public bool getNowLevelVIPReward;
    public List<Item> m_starRewards = new List<Item>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    /// <summary>Shows the rewards the level's stars earned.</summary>
    public void showStarRewards()
    {
        if (m_starRewards.Count > 0)
        {
            UIStarRewardsPanel.Show(new List<Item>(m_starRewards));
        }
    }
}
