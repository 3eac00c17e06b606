/// <summary>
/// Video positions of AndroidFreeVideoManager.
/// </summary>
public static class AndroidVideoID
{
    public const int DieReliveVideo = (int)IosVideoType.死亡复活界面;
}
