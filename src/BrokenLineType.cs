/// <summary>
/// Two named values, numbered 0 and 1 by their order.
/// </summary>
public enum BrokenLineType
{
    折点触发,
    播放结束后结束
}
