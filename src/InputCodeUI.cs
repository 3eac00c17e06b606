/*
 * Panel for entering a code. On enable it clears the input and shows the player's uid. Confirming
 * sends a non-empty code to the SDK and closes the panel.
 */
using UnityEngine;
public class InputCodeUI : MonoBehaviour {
	public const string Name = "InputCodeView";

	public UILabel inputText;

	public UILabel m_PlayerUid;
	
	void OnEnable()
	{
		inputText.text = "";
		m_PlayerUid.text = "用户编号:" + AldeniaManager.instance.aldeniaSDK.getUid();
	}
	
	void Update()
	{
		
	}
	
	public void OnSure()
	{
		Debug.Log(inputText.text);
		if(inputText.text != null && inputText.text.Length > 0)
		{
			string cdkey = inputText.text;
			AldeniaManager.instance.aldeniaSDK.getCDKeyData(cdkey);
			OnClose();
		}else
		{
			UIManager.instance.showAlertTip("请输入兑换码！");
		}
	}
	
	public void OnClose()
	{
		UIManager.instance.HidePanel ("InputCodeView", false);
	}
}
