/// <summary>
/// Two container kinds; the last two members are aliases with values 0 and 1.
/// </summary>
public enum ObstacleContainerType
{
    两点移动,
    曲线移动,
    MoveObstacleAttribute = 两点移动,
    SplineObstacleAttribute = 曲线移动
}
