/// <summary>
/// Three members valued zero to two; the zero member is default.
/// </summary>
public enum OpenDownloadUIFrom
{
    默认 = 0,
    购买游戏中推送宠物 = 1,
    购买关前或关后推送宠物 = 2,
}
