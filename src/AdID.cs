/// <summary>
/// Video ad positions named by the revive screens (negative: gift-type videos, as IosVideoType).
/// </summary>
public static class AdID
{
    public const int 暂未开发青少年大礼包 = (int)IosVideoType.视频礼包;
    public const int 死亡复活视频 = (int)IosVideoType.死亡复活界面;
}
