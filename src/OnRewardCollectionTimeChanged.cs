/*
 * A game event, tagged with its own EVT_TAG, that carries whether a reward collection time has
 * been reached.
 */
using UnityEngine;

// 基于时间的奖励完成
public class OnRewardCollectionTimeChanged : GameEvent
{
    // 事件tag
    public new const string EVT_TAG = "OnRewardCollectionTimeChanged";

    // 时间是否已到
    public bool isTimeReach;

    public OnRewardCollectionTimeChanged(bool isTimeReach) : base(EVT_TAG)
    {
        this.isTimeReach = isTimeReach;
    }
}
