using UCommonModule;

/// <summary>
/// The game's answer to the SDK's callbacks: the default one, with the SDK's tips put on screen.
/// </summary>
internal class GMGSDKCallbackImpl : DefaultSDKCallback, SDKCallback
{
    public new void ShowTips(string tip)
    {
        UIManager.instance.showAlertTip(tip);
    }
}
