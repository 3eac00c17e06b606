/**
 * 进入宝箱动画展示场景
 */
public enum EnterRewardShowFrom
{
    /// <summary>
    /// Values start at one, so the default zero matches no member.
    /// </summary>
    normal = 1,
    resultPanel = 2
}
