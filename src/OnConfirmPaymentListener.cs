/// <summary>Told whether the player confirmed a purchase prompt (PayConfirmDialog, BuyCoinUI, BuyDiamondUI).</summary>
public interface OnConfirmPaymentListener
{
    void OnConfirm();
    void OnCancel();
}
