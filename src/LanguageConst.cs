/// <summary>
/// Texts of the Google Play build's video tips.
/// </summary>
public static class LanguageConst
{
    public const string videoWait = "The video is not ready yet, ";
    public const string videoPlayOver = "No more videos today, come back tomorrow!";
    public const string videoPlayFailed = "The video failed to play!";
}
