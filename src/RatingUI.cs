/*
 * Rating prompt. Like hides the panel and calls jumpToGP, and Dislike hides it and opens the
 * complaint dialog.
 */
using UnityEngine;

public class RatingUI : IptvPanel
{
	public static RatingUI instance;

	private void Awake()
	{
		instance = this;
	}

	public static bool HasPanel()
	{
		GameObject panelCustom = GameHelper.GetPanelCustom(UIManager.instance, "currentUI/RatingUI");
		return panelCustom && panelCustom.activeSelf;
	}

	public static void Show()
	{
		// HasPanel stops a second copy from opening while the panel is already active.
		if (!HasPanel())
		{
			GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/RatingUI", UIManager.instance.GetTopPanelZ() + 500);
		}
	}

	public void OnClose()
	{
		MusicManager.instance.PlayButtonClick();
		GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RatingUI", false);
	}

	public void OnClickLike()
	{
		OnClose();
		GMGSDK.jumpToGP();
	}

	public void OnClickDislike()
	{
		OnClose();
		GMGSDK.showComplaintDialog();
	}
}
