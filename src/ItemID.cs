/*
 * Makes ItemID usable under eight more names everywhere in the project, so code written with any
 * of them compiles against this one enum. Members set equal to another member are the same number,
 * so comparisons, switches and dictionary keys cannot tell them apart, and ToString may return any
 * one of the equal names.
 */
global using ItemId = ItemID;
global using Item_ID = ItemID;
global using ITEM_TYPE = ItemID;
global using ItemIDCustom = ItemID;
global using Id = ItemID;
global using PetId = ItemID;
global using SpecialItemID = ItemID;
global using PayItemID = ItemID;

/// <summary>
/// The one item-id enum. ItemId, Item_ID, ITEM_TYPE, ItemIDCustom, Id, PetId, SpecialItemID and PayItemID name the
/// same ids (the global aliases above); one item under several names is one value.
/// </summary>
public enum ItemID
{
    /// <summary>
    /// Example: ItemID.DIAMONDS, ItemID.钻石 and (ItemID)1 all compare equal.
    /// </summary>
    Diamond = 1, diamond = Diamond, DIAMOND = Diamond, DIAMONDS = Diamond, 钻石 = Diamond, ITEM_ID_DIAMOND = Diamond,
    ITEM_DIAMOND = Diamond, NumericalType_Diamond = Diamond,
    /// <summary>
    /// The GOLD that DoubleGiftBoxUI grants is this value, 2.
    /// </summary>
    Coin = 2, coin = Coin, COIN = Coin, 金币 = Coin, Gold = Coin, GOLD = Coin, gold = Coin, ITEM_ID_COIN = Coin, 骨头 = Coin,
    SHIELD = 3, Shield = SHIELD, 护盾 = SHIELD,
    /// <summary>
    /// Numbers with no name, such as 7, are still valid casts to the enum.
    /// </summary>
    双倍金币 = 4, 双倍金币道具 = 双倍金币,
    Melon = 5,
    Peach = 6,
    起飞器 = 8,
    Apple = 9, 苹果 = Apple, 宠物食物1 = Apple,
    Honey = 10, 蜂蜜 = Honey, 宠物食物 = Honey,
    MAGNET = 20, 磁铁 = MAGNET,
    /// <summary>
    /// 金翼天马 is set to 37 directly and is not an alias of PetOne (31).
    /// </summary>
    PetOne = 31, PetIDCustom = PetOne, 金翼天马 = 37,
    /// <summary>
    /// 100 is the start id that GameModelHelper gives the "Player" prefix.
    /// </summary>
    RoleIDCustom = 100, S_Player = RoleIDCustom, ROLE_START_ID = RoleIDCustom, 角色解锁_0 = RoleIDCustom, 鲁班七号 = RoleIDCustom,
    雷娜 = 101,
    ITEM_ID_ROLE_TIME_PACKAGE = 120, ITEM_ID_WING_TIME_PACKAGE = 121, ITEM_ID_PET_TIME_PACKAGE = 122,
    ITEM_ID_COMPANION_TIME_PACKAGE = 123, XRK_WeaponPackage = 126, ItemId_BUY_ONLINE_GIFT = 128,
    special_wingpackageEquip = 129,
    人物亏本礼包 = 130,
    SPORT = 200,
    Card_Pk = 300,
    LEVEL = 301,
    ITEM_RANDOM = 302,
    VIP = 803, VIP宝石 = VIP,
    XPstone = 900, XP_STONE = XPstone,
    Points = 901, 比赛中勋章 = Points,
    Cash = 902,
    /// <summary>
    /// Declared here but set to Coin, so it is 2 and not a new id.
    /// </summary>
    千金币 = Coin,
    重置材料A = 910, 重置材料B = 911, 重置材料C = 912, 追踪药剂 = 913,
    Empyrean_Coin = 920,
    RedPaperOpenTimes = 930, RedPaperGetTimes = 931,
    Energy = 940, ActivePoints = 941, Health = 942,
    辉光源宝石_X = 950, 辉光源_X = 951, AEV = 952, RESOURCES = 953,
    FIRELIGHT = 960, WU = 961,
    Asian_Games_Badge = 970,
    石鳌碎片 = 1000, 乌那拉碎片 = 1009,
    /// <summary>
    /// Values need not follow declaration order: ITEM_WORLD_CUP_TICKET (1048) comes after 1102, and
    /// Fertilizer (1043) and Water (1042) come after 1400.
    /// </summary>
    ITEM_MALE_SOCCER = 1100, ITEM_FEMALE_SOCCER = 1101, ITEM_FAIRY_SOCCER = 1102, ITEM_WORLD_CUP_TICKET = 1048,
    ITEM_ID_WATER1400 = 1400, ITEM_ID_WATER1404 = 1404,
    Fertilizer = 1043, 植树化肥 = Fertilizer, huafei = Fertilizer,
    ALLROLE = 1600, ALLSHOES = 1601, CM_MONTH_GIFT = 1602, CU_MONTH_GIFT = 1603,
    Water = 1042, 植树水壶 = Water, shuihu = Water,
}
