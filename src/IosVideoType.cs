/**
 * @brief 视频种类
 * 播放视频类型，负数为礼包类类型，正数为无限券类型
 * 
 */
public enum IosVideoType
{
    视频礼包            = -1,
    选人界面            = -2,
    选关界面            = -3,
    在线奖励            = -4,
    商店界面            = -5,
    金币钻石不足提示界面 = -6,
    购买经验晶石界面     = -7,
    死亡复活界面        = -8,
    关卡详情界面        = -9,
    提示界面            = -10,
    打怪兽界面            = -11,
    /// <summary>
    /// An alias of 商店界面, so both equal -5 and ToString may yield either name.
    /// </summary>
    视频获得钻石          = 商店界面,
    /// <summary>
    /// Negative numbering continues here at -12.
    /// </summary>
    插屏广告            = -12,
    GAME_ENTER          = -13,
}
