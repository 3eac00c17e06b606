/// <summary>
/// Which of the monthly gift's price tiers is offered (an index into MonthGiftDescribe's arrays and
/// the CU pay images); the remote config may choose another.
/// </summary>
public partial class MonthGiftMgr
{
    public static int MonthGiftPriceUse
    {
        get { return GameHelper.GetIntParam("MonthGiftPriceUse", 0); }
    }
}
