/// <summary>
/// Gift kinds one to seven, plus a separate value of 100.
/// </summary>
public enum ShowGiftsPushGiftType
{
    奥特家族大礼包 = 1,
    装备大礼包 = 2,
    宠物大礼包 = 3,
    武器大礼包 = 4,
    新手礼包 = 5,
    双礼包 = 6,
    特惠礼包 = 7,
    iOS视频礼包 = 100
}
