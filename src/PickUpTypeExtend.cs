/**
 * 拾取物品 节点备注--拾取需要领取的节点type对应。 
 */
public enum PickUpTypeExtend
{
    /// <summary>
    /// Values are sparse; casting an unlisted int still compiles but names no member.
    /// </summary>
    积分 = 36,
    金币 = 39,
    钻石 = 40,
    碎片 = 44,
    卡片 = 52,
    宝箱 = 53,
    抽奖券 = 57,
    重建材料A = 160,
    重建材料B = 161,
    重建材料C = 162,
}
