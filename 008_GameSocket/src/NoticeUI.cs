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
}
