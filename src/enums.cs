/// <summary>
/// Three enums with explicit values; ChallengeType skips 3 to 10, so its values are not
/// consecutive.
/// </summary>
public enum ChallengeType
{
    无 = 0,
    黄金VIP场 = 1,
    全民抢金币 = 2,
    对战赢钻石 = 11,
    对战赢金币 = 13,
}

public enum AchievementType
{
    单局达到积分 = 1,
    单局收集金币 = 2,
    单局奔跑距离 = 3,
    进行游戏次数 = 4,
    拥有角色个数 = 5,
    累计撞到小动物 = 6,
    累计使用道具 = 7,
    累计击败光头强 = 8,
    累计登陆天数 = 9,
    拥有宠物个数 = 10,
    累计奔跑距离 = 11,
    累计参加单挑赛 = 12,
    累计完成每日挑战 = 13,
}

public enum BuyCostType
{
    None,
    Coin,
    Diamond,
    Peach,
    Melon,
    RMB,
}
