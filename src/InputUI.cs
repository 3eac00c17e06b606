/*
 * Collects a redeem code. OnSure passes non-empty input to the Aldenia SDK's getCDKeyData and
 * closes the panel, while empty input keeps the panel open with a tip.
 */
using UnityEngine;
using UnityEngine.UI;


public class InputUI : IptvPanel {
	

	public InputField textInput;
	
	public static void Show()
	{
		GameHelper.ShowPanelCustom(UIManager.instance,"currentUI/InputUI");
	}
	public void OnSure()
	{
		MusicManager.instance.PlayButtonClick();
        // Closing after a valid code plays the click sound a second time through OnClose.
        if (textInput.text != null && textInput.text.Length > 0)
        {
            string cdkeyStr = textInput.text;
            AldeniaManager.instance.aldeniaSDK.getCDKeyData(cdkeyStr);
            OnClose();
        }
        else
        {
            UIManager.instance.showAlertTip("请输入兑换码！");
        }
	}
	public void OnClose()
	{
		MusicManager.instance.PlayButtonClick();
		GameHelper.HidePanelCustom(UIManager.instance,"currentUI/InputUI");
	}
}
