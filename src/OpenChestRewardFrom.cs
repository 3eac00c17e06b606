/// <summary>
/// 从哪个功能界面进入打开宝箱界面
/// </summary>
public enum OpenChestRewardFrom
{
    /// <summary>
    /// 等级界面打开
    /// </summary>
    ActiveValuePanel = 0,
    /// <summary>
    ///  怪兽攻击界面打开
    /// </summary>
    KillBeastPanel = 1,
}
