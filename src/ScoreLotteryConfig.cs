/*
 * A data row for one lottery reward, loaded from config; IsAppear is runtime state that each draw
 * resets and sets.
 */
using UnityEngine;

public class ScoreLotteryConfig
{
    public int OrderNum;                    // 排序号
    public int RewardItemID;
    public string IconName;                 // 奖励图标spriteName
    public int RewardCount;                 // 奖励物品数量
    public float Probability;               // 物品出现概率
    public string Tag;
    public bool IsAppear;                   // 是否已经出现
}
