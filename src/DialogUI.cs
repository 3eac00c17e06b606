/// <summary>The game's confirm dialog: the message, then the player's answer to the callback.</summary>
public static class DialogUI
{
    /// <summary>With a charge id, the dialog also names what that charge costs.</summary>
    public static void ShowDialog(string message, CallBack_Void_B callBack, bool isOnlyConfirm, int chargeId)
    {
        chargeConfig charge = PaymentManager.instance.getChargeItem(chargeId);
        if (charge != null)
            message += "\n" + charge.desc + " " + charge.money + "元";
        ShowDialog(message, callBack, isOnlyConfirm);
    }

    public static void ShowDialog(string message, CallBack_Void_B callBack, bool isOnlyConfirm = false)
    {
        GameHelper.ShowDialogPanel(UIManager.instance, message, result =>
        {
            if (callBack != null) callBack(result);
        });
    }
}
