/// <summary>
/// A pay-table price as a purchase needs it (PayTools.GetPrice): payNum of itemId (coins or diamonds),
/// or money (payType Rmb); lessBuyNum is what the player lacks.
/// </summary>
public class PayPrice
{
    public int itemId;
    public int payNum;
    public PayType payType = PayType.PayName;
    public int lessBuyNum;
}
