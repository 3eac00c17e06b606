/// <summary>What a quick-upgrade order records as its first part (MissionOrderCensor.RecordForCharge10): 3 is a role.</summary>
public enum MissionOrderTrigger
{
    人物快速解锁升级 = 3,
}
