/*
 * Reward panel shown after joining the group. Claiming it hides the panel, adds 2000 of item 2 and
 * shows a tip. Show stacks the panel 500 above the current top panel.
 */
using UnityEngine;

public class JoinFBGroupRewardUI : MonoBehaviour
{
	public static JoinFBGroupRewardUI instance;

	private void Awake()
	{
		instance = this;
	}

	public static void Show()
	{
		GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/JoinFBGroupRewardUI", UIManager.instance.GetTopPanelZ() + 500);
	}

	public void OnClickObtain()
	{
		MusicManager.instance.PlayButtonClick();
		GameHelper.HidePanelCustom(UIManager.instance, "currentUI/JoinFBGroupRewardUI", true);
		ItemManager.instance.AddItem(2, 2000);
		UIManager.instance.showAlertTip(" 2000 Gold Coins Received!");
	}
}
