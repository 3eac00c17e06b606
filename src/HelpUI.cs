/*
 * Shows help text from the payment SDK on enable and closes its panel.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour {

	public UILabel help;

	void OnEnable()
	{
		help.text = PaymentManager.instance.paymentSdk.getHelp ();
	}

	public void OnClose()
	{
		UIManager.instance.HidePanel ("HelpPanel", false);
	}
}
