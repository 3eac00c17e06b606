/// <summary>The game's confirm dialog: the message, then the player's answer to the callback.</summary>
public static class DialogUI
{
    public static void ShowDialog(string message, CallBack_Void_B callBack, bool isOnlyConfirm = false)
    {
        GameHelper.ShowDialogPanel(UIManager.instance, message, result =>
        {
            if (callBack != null) callBack(result);
        });
    }
}
