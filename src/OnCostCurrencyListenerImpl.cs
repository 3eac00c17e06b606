/// <summary>
/// OnCost keeps the result callback, and for request code 100 it confirms at once. Otherwise an
/// empty message is filled with one of two fixed prompts, chosen by whether itemId is ItemID.金币. It
/// then opens PayConfirmDialog with itself as listener, whose OK or Cancel reports true or false.
/// </summary>
public class OnCostCurrencyListenerImpl : OnCostCurrencyListener, OnConfirmPaymentListener
{
	private CallBack_Void_B mCostCallback;

	public void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult)
	{
		mCostCallback = onResult;
		if (reqCode == 100)
		{
			OnConfirm();
			return;
		}
		if (string.IsNullOrEmpty(message))
		{
			switch (itemId)
			{
			case ItemID.金币:
				message = "金币不足，是否立即购买?";
				break;
			default:
				message = "钻石不足，是否立即购买?";
				break;
			}
		}
		PayConfirmDialog.Show(itemId, message, requestCount, this);
	}

	public void OnCancel()
	{
		if (mCostCallback != null)
		{
			mCostCallback(ob: false);
		}
	}

	public void OnConfirm()
	{
		if (mCostCallback != null)
		{
			mCostCallback(ob: true);
		}
	}
}
