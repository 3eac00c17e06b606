/// <summary>The PK panels' names for the deal reasons; each is the DealReason of the same meaning.</summary>
public static class PayMgr
{
    public enum DealReason
    {
        unlock = global::DealReason.Unlock,
        levelUp = global::DealReason.Upgrade,
        quickLevelUp = global::DealReason.QuickUpgrade
    }
}
