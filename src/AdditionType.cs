/// <summary>What an addition (AdditionAttr.type) raises: score, coins, or a prop's time.</summary>
public enum AdditionType
{
    积分 = 1,
    金币 = 2,
    金币和积分 = 3,
    吸铁石时间 = 4,
    双倍金币时间 = 5,
    护盾时间 = 6,
    开场飞行时间 = 7,
}
