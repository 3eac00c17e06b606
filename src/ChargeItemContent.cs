/// <summary>One charge of a tagged group: the charge-table row and what it grants.</summary>
public class ChargeItemContent
{
    public int chargeId;
    public int itemId;
    public int nums;
}
