/*
 * Shows a notice with a message and an item's sprite, and reports the answer once through a bool
 * callback. OnConfirm answers true and Close answers false; flag stops OnClose from answering
 * again.
 */
using UnityEngine;

public class NoticeLogoUI : MonoBehaviour
{
	private const string Name = "NoticeLogoUI";

	private bool flag = false;

	private static NoticeLogoUI instance;

	public UISprite spLogo;

	public UILabel labMessage;

	private CallBack_Void_B callback;

	private int itemId;

	public static void Show(string message, int itemId, CallBack_Void_B callback, int depth = 0)
	{
		UIManager.instance.ShowPanel("NoticeLogoUI", depth);
		instance.ShowPage(message, itemId, callback);
	}

	private void ShowPage(string message, int itemId, CallBack_Void_B callback)
	{
		labMessage.text = message;
		this.callback = callback;
		this.itemId = itemId;
		flag = false;
		RefreshPage();
	}

	private void Awake()
	{
		instance = this;
	}

	private void RefreshPage()
	{
		Item item = ItemManager.instance.GetItem(itemId);
		spLogo.spriteName = item.spriteName;
		spLogo.MakePixelPerfect();
		// Scales the sprite so its height becomes 157 units; a pixel-perfect height of 314 gives a
		// scale of 0.5.
		spLogo.transform.localScale = Vector3.one * (157f / (float)spLogo.height);
	}

	public void OnConfirm()
	{
		flag = true;
		if (callback != null)
		{
			callback(ob: true);
		}
		OnClose();
	}

	public void Close()
	{
		flag = true;
		if (callback != null)
		{
			callback(ob: false);
		}
		OnClose();
	}

	public void OnClose()
	{
		// When called alone, it still answers false once before hiding.
		if (!flag && callback != null)
		{
			callback(ob: false);
		}
		UIManager.instance.HidePanel("NoticeLogoUI", destroy: false);
	}
}
