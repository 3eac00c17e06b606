/// <summary>
/// Four obstacle movement kinds, numbered 0 to 3 in declaration order.
/// </summary>
public enum ObstacleType
{
    静止,
    两点移动,
    曲线移动,
    折线移动
}
