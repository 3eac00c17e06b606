/*
 * Opens and closes the customer-service panel by its resource path, and sends complaints to an
 * external web page in the system browser.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Networking;

public class ServiceUI : IptvPanel
{
	public static void Show()
	{
		GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/ServiceUI");
	}
	public void OnClose()
	{
		GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ServiceUI");
	}
	public void OnComplain()
	{
		Application.OpenURL("http://service.example:8100/bear/index.php?m=Top&a=kefu");
	}
}
