/// <summary>
/// Three obstacle animation modes, numbered 0 to 2 in declaration order.
/// </summary>
public enum ObstacleAnimType
{
    无,
    循环,
    随机待机
}
