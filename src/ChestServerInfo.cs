/**
 * 服务器宝箱用途
 */
public enum ChestServerInfo
{
    /// <summary>
    /// Values are server-side purposes and must match the server.
    /// </summary>
    显示通关奖励宝箱 = 1,///需要和current time和result time做比较
    显示加速带倒计时礼包 = 2,                    ///需要和current time和result time做比较
    显示游戏内宝箱 = 3                                ///需要和pause 游戏内宝箱开关和宝箱导弹开关做比较
}
