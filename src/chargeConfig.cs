using System;

/// <summary>A row of the charge table (Resources/ChargeConfig): a purchase with money and what it grants.</summary>
[Serializable]
public class chargeConfig
{
    public int chargeId;
    public string desc = "";
    public int money;
    public ChargeType type = ChargeType.NORMAL;
    public int itemId;
    public int nums;
    public string tag = "";
}
