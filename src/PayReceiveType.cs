/**
 * 道具类型
 * 根据strikedamage配置
 */
public enum PayReceiveType
{
    /// <summary>
    /// Values match the numbers noted in the comments.
    /// </summary>
    待购买 = 0, //0:代表待购买
    待领取 = 1, //1待领取的 2：已领取
    已领取 = 2
}
