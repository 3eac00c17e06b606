/// <summary>
/// The App Store side of payment. This build reaches no App Store account, so a restore finds no
/// earlier purchase: the callback is never told of one and the player is told so.
/// </summary>
public class IOSPaymentManager
{
    private static IOSPaymentManager s_Instance;
    public static IOSPaymentManager instance { get { return s_Instance ?? (s_Instance = new IOSPaymentManager()); } }

    public void restoreCompletedTransactions(OnIOSPaySuccess onRestored)
    {
        HowinLog.Log("restoreCompletedTransactions: no App Store account, nothing to restore");
        UIManager.instance.showAlertTip("没有可恢复的购买");
    }
}
