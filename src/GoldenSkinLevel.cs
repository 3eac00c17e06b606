/// <summary>The skin level a role order records (MissionOrderCensor.RecordForCharge10, third part).</summary>
public enum GoldenSkinLevel
{
    非黄金头像 = 0,
}
