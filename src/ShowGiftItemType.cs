/// <summary>The gift page a push shows; the values are those of ShowGiftsPushGiftType.</summary>
public enum ShowGiftItemType
{
    FamilyRecommendPage = ShowGiftsPushGiftType.奥特家族大礼包,
    EquipGiftPage = ShowGiftsPushGiftType.装备大礼包,
}
