/*
 * Popup that shows one shaken gift and reports how it was dismissed. Show adds the gift item to
 * the inventory before the popup is seen, then fills icon and count. OnConfirm reports true and
 * OnClose reports false, and flag keeps a confirm from also reporting false.
 */
using UnityEngine;
using LitJson;

public class UIShowGiftPanel : MonoBehaviour 
{
	private const string Name = "UIShowGiftPanel";
	private static UIShowGiftPanel instance;
	
	public UISprite GiftIcon;
	public UILabel GiftCount;
	public UILabel TIps;
	
	private ShakeGiftConfig rewardConfig;
    private bool flag = false;
	private CallBack_Void_B showCallback;
	
	void Awake () 
	{
		instance = this;
	}
	
	public static void Show(ShakeGiftConfig config,CallBack_Void_B callback = null,int depth = 0)
	{

		UIManager.instance.ShowPanel(Name, depth);
		
		// Reset on every Show so a previous confirm does not suppress this popup's false report.
		instance.flag = false;
		instance.showCallback = callback;
		instance.rewardConfig = config;
		// The item is granted here, so closing without confirming still keeps the gift.
		ItemManager.instance.AddItem(config.GiftItemId, config.GiftCount);
		instance.initePage();
	}

	public static void Hide()
	{
		UIManager.instance.HidePanel(Name, false);
	}
	
	void initePage()
	{
		MusicManager.instance.PlayOpenCard();
		GiftIcon.spriteName = rewardConfig.GiftIcon;
		GiftIcon.SetMaxScale(110);
		GiftCount.text = "×"+rewardConfig.GiftCount;
	}
	public void OnConfirm()
	{
		// Set before OnClose runs so the false report there is skipped and the callback fires only
		// once.
		flag = true;
		if (showCallback != null)
		{
			showCallback(true);
		}
		OnClose();
	}
	public void OnClose()
	{
		if (!flag)
		{
			if (showCallback != null)
			{
				showCallback(false);
			}
		}
		UIManager.instance.HidePanel(Name, false);
	}
	
}
