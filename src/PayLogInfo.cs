/// <summary>The purchase the player means to make, as the pay log and the billing call record it.</summary>
public class PayLogInfo
{
    /// <summary>1 when the purchase tops up a currency (diamonds, coins), else 0.</summary>
    public int type = 0;
    public PayReason reason = PayReason.Other;
    public int itemId = -1;
    public int level = -1;
    public int price = -1;
    public PayPos path = PayPos.NULL;
    public string mark = "";
}
