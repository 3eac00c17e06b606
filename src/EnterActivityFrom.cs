using System;

/**
 * @brief 从哪里进入活动界面
 * 
 * @deatil 因为选人界面和选关界面都调用活动界面。
 * 所以 需要知道从什么地方进入活动界面。
 */
[Serializable]
public enum EnterActivityFrom
{
    /// <summary>
    /// Tells the activity screen which screen opened it.
    /// </summary>
    选人界面 = 0,
    选关界面 = 1
}
