/// <summary>A yes/no notice: the message with a confirm button (its text given) and a cancel button.</summary>
public static class NoticeUI
{
    public static void Show(string message, CallBack_Void_B callBack, CallBack_Void onClose = null, bool isOnlyConfirm = false, int z = 0, string confirmText = "确定")
    {
        GameHelper.ShowDialogPanel(UIManager.instance, message, result =>
        {
            if (callBack != null) callBack(result);
            if (onClose != null) onClose();
        });
    }

    /// <summary>The older form (a pay config, never null, as third argument): the notice shows the price of the pay config after the message.</summary>
    public static void Show<T>(string message, CallBack_Void_B callBack, T payConfig, bool isOnlyConfirm = false, int z = 0, string confirmText = "确定") where T : PayConfig
    {
        if (payConfig != null)
        {
            if (payConfig.priceInMoney > 0) message += " (" + payConfig.priceInMoney + "元)";
            else if (payConfig.priceInDiamond > 0) message += " (" + payConfig.priceInDiamond + "钻石)";
            else if (payConfig.priceInCoin > 0) message += " (" + payConfig.priceInCoin + "金币)";
        }
        Show(message, callBack, (CallBack_Void)null, isOnlyConfirm, z, confirmText);
    }
}
