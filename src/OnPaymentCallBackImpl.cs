/// <summary>
/// ShowConfirm confirms through the listener at once when the request code is 100 or PaymentManager
/// returns no near charge item or content. Otherwise it opens PayConfirmDialog for
/// ItemID.RESOURCES, with count zero and the given message.
/// </summary>
public class OnPaymentCallBackImpl : OnPaymentCallBack
{
	public static bool BuyType;

	private OnConfirmPaymentListener mListener;

	public void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null)
	{
		mListener = listener;
		ChargeItemContent nearChargeItemContent = PaymentManager.instance.getNearChargeItemContent();
		ChargeItem nearChargeItem = PaymentManager.instance.getNearChargeItem();
		int count = 0;
		ItemID itemId = ItemID.RESOURCES;
		if (nearChargeItemContent != null && nearChargeItem != null && requestCode != 100)
		{
		}
		else
		{
			listener.OnConfirm();
			return;
		}
		PayConfirmDialog.Show(itemId, msg, count, listener);
	}
}
