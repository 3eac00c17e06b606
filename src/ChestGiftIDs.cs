/**
 * 宝箱和各种礼包ID(服务器)
 */
public enum ChestGiftIDs
{
    /// <summary>
    /// Values are server gift ids and must match the server.
    /// </summary>
    免费礼包 = 1, //不能用，会产生比钻礼包优先级高
    奥特曼家族 = 2,   //服务器发送通知显示
    武器大礼包 = 3,   //服务器发送通知显示
    宠物大礼包 = 4,   //服务器发送通知显示
    黄金VIP = 5,      //服务器发送通知显示
    白金VIP = 6,      //服务器发送通知显示
    钻石VIP = 7,      //服务器发送通知显示
    普通礼包 = 8      //服务器发送通知显示
}
