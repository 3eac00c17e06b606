/// <summary>
/// Three named values, numbered 0, 1 and 2 in declaration order.
/// </summary>
public enum ActiveType
{
    距离激活,
    触发器激活,
    关键帧激活
}
