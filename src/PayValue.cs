/// <summary>Ids that the pay log records for purchases that are not items.</summary>
public static class PayValue
{
    public const int PVP_RESET = 1530;
}
