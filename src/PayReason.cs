/// <summary>Why a payment was made (the pay log's reason).</summary>
public enum PayReason
{
    Buy,
    BUYITEM,
    ProcessShop,
    Upgrade,
    LotteryDraw,
    Challenge,
    EXCHANGE,
    USER_EVENT,
    ResurrectionReward,
    购买钻石,
    TAG_REASON_ITEM,
    用道具支付,
    ENTER_LOTTERYUI,
    恢复体力1,
    BUY_POINTS,
    Card,
    Item,
    UpgradeRole,
    Activity,
    Other,
    vip_level
}
