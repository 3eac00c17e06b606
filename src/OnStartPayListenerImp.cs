/// <summary>The special offer to show when a payment starts (an item and the deal it is for).</summary>
public static class OnStartPayListenerImp
{
    public static int s_SpecialItemId = -1;
    public static DealReason s_SpecialReason = DealReason.Other;

    public static void SetShowSpecialUserBuyItem(int itemId, DealReason reason)
    {
        s_SpecialItemId = itemId;
        s_SpecialReason = reason;
    }
}
