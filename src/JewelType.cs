/// <summary>
/// Lists jewel colours, the pearl and NONE (aliased as Null), plus the jewel module's UI tag values
/// 10 to 13.
/// </summary>
public enum JewelType
{
    REDJEWEL,
    YELLOWJEWEL,
    BLUEJEWEL,
    GREENJEWEL,
    CYANJEWEL,
    PURPLEJEWEL,
    PEARL,//珍珠
    NONE,//拿错的话，莫名其妙的一个类型
    Null = NONE
}

#region 用来代替唯一的那个enum  UITag  为了模块化独立修改
public enum UITagJewel
{
    JewelUITag = 10,
    JewelShopUITag = 11,
    JewelLackUITag = 12,
    JewelResultUITag=13
    
}
#endregion
