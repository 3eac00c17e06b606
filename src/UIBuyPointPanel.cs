/*
 * Shows a prompt for buying points and reports the player's choice through the close callback.
 * Confirming passes (true, 1), the go-to button passes (true, 0), and closing without either
 * passes (false, 0). Each button also sends a page log.
 */
using UnityEngine;

public class UIBuyPointPanel : MonoBehaviour {
	const string Name = "UIBuyPointPanel";

	static UIBuyPointPanel instance;

	public UILabel Message;
	public PriceItem price;

	public delegate void callback_V_BI(bool b, int i);

	private callback_V_BI closeCallback;
	/// <summary>
	/// Set once confirm or go-to has fired the callback, so the following close does not fire it
	/// again; it is reset each time the prompt is shown.
	/// </summary>
	private bool flag = false;

	void Awake() {
		instance = this;
	}

	public static void Show(string msg, callback_V_BI callback,int depth = 0)
	{
		UIManager.instance.ShowPanel(Name, depth);
		instance.showPage(msg, callback);
	}
	/// <summary>
	/// 购买胜点
	/// @param	msg  提示信息
	/// </summary>
	void showPage(string msg, callback_V_BI callback)
	{
		Message.text = msg;
		closeCallback = callback;
		flag = false;

		price.Refresh(54);
	}

	//确定
	public void OnConfim()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "购买180胜点按钮", "");
		flag = true;
		if (closeCallback != null)
			closeCallback(true, 1);
		UIManager.instance.HidePanel(Name, false);
	}

	public void OnClose()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "关闭提示按钮", "关闭购买胜点提示");
		if (!flag)
		{
			if (closeCallback != null)
				closeCallback(false, 0);
		}
		UIManager.instance.HidePanel(Name, false);
	}

	public void GotoCompetition()
	{
		AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "前往获取按钮", "");
		flag = true;
		if(closeCallback != null)
			closeCallback(true, 0);

		UIManager.instance.HidePanel(Name, false);

	}

}
