/// <summary>The places in the game that offer a reward video.</summary>
public enum DomobVideoPosType
{
    帝摩视频 = 1,
    OnlineGift,
    TAG_POS_FREE_VIP,
    PK赛技能解锁,
    PK结算失败,
    Domob_VideoAdPosH5,
}
