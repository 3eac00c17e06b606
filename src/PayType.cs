/// <summary>How a price is paid: Rmb/直接充值 by billing, Max by a tagged charge pack, PayName in the game's currency.</summary>
public enum PayType
{
    PayName,
    Rmb,
    直接充值 = Rmb,
    Max
}
