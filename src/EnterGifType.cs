/**
 * 1:战甲界面购买  2:宠物界面购买
 */
/// <summary>
/// 进入的礼包类型
/// </summary>
public enum EnterGifType
{
    /// <summary>
    /// Values follow the doc comment: 1 is the fight screen and 2 is the family screen.
    /// </summary>
    fight = 1,
    /// <summary>
    /// 抽奖界面进入（奥特家族大礼包）
    /// </summary>
    family = 2,
    /// <summary>
    /// 单独进入（4盾大礼包）
    /// </summary>
    shield = 3
}
