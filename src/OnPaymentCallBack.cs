/// <summary>Asked to confirm a charge with the player before billing starts.</summary>
public interface OnPaymentCallBack
{
    /// <summary>
    /// msg is optional and defaults to null; the player's answer goes to listener.
    /// </summary>
    void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null);
}
