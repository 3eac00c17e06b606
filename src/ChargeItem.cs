using System.Collections.Generic;

/// <summary>The charges of the charge table that share a tag ("upgrade", "newPlayerGift" ...).</summary>
public class ChargeItem
{
    public string tag = "";
    public List<ChargeItemContent> content = new List<ChargeItemContent>();
}
