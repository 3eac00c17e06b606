/**
 * 从哪里进入每日抽奖界面
 */
public enum OpenDailyRewardFrom
{
    /// <summary>
    /// LevelMode is zero, making it the enum's default value.
    /// </summary>
    LevelMode = 0,
    EndlessMode = 1
}
