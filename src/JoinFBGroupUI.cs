/*
 * Panel that invites the player to a Facebook page or group and logs each time it is shown.
 * Joining opens the link, sets hasJoinedFbGroup in DataController and opens the reward panel.
 */
using UnityEngine;

public class JoinFBGroupUI : MonoBehaviour
{
	public static JoinFBGroupUI instance;

	public bool isFacebookHome;

	public GameObject[] facebookGroup;

	public GameObject[] facebookHome;

	private string url;

	private void Awake()
	{
		instance = this;
	}

	public static void Show(string url)
	{
		GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/JoinFBGroupUI", UIManager.instance.GetTopPanelZ() + 500);
		GMGSDK.sendJoinGroupPageShowLog();
		if (!Application.isEditor)
		{
			instance.url = url;
			instance.ShowFacebookHome(url.StartsWith("fb://page"));
		}
		else
		{
			instance.ShowFacebookHome(instance.isFacebookHome);
		}
	}

	/// <summary>
	/// Turns one object set on and the other off.
	/// </summary>
	private void ShowFacebookHome(bool flag)
	{
		for (int i = 0; i < facebookHome.Length; i++)
		{
			facebookHome[i].SetActive(flag);
		}
		for (int j = 0; j < facebookGroup.Length; j++)
		{
			facebookGroup[j].SetActive(!flag);
		}
	}

	public void OnClose()
	{
		MusicManager.instance.PlayButtonClick();
		GameHelper.HidePanelCustom(UIManager.instance, "currentUI/JoinFBGroupUI", false);
	}

	public void OnClickJoin()
	{
		MusicManager.instance.PlayButtonClick();
		GameHelper.HidePanelCustom(UIManager.instance, "currentUI/JoinFBGroupUI", false);
		GMGSDK.jumpToFBPage(url);
		DataController.instance.hasJoinedFbGroup = true;
		JoinFBGroupRewardUI.Show();
	}
}
