/*
 * Shows a skill notice with the skill's item sprite and pauses a running game while it is open.
 * OnConfirm and Close both go through OnClose, which passes flag to the callback and resumes the
 * game only when this panel paused it and the player did not confirm.
 */
using UnityEngine;

public class NoticeSkillUI : MonoBehaviour
{
	private const string Name = "NoticeSkillUI";

	private bool flag = false;

	public static NoticeSkillUI instance;

	public UILabel labMessage;

	public UISprite spLogo;

	private CallBack_Void_B callback;

	private int skillId;

	private bool needResume;

	public static void Show(string message, int skillId, CallBack_Void_B callback, int depth = 0)
	{
		UIManager.instance.ShowPanel("NoticeSkillUI", depth);
		instance.ShowPage(message, skillId, callback);
	}

	private void Awake()
	{
		instance = this;
	}

	private void ShowPage(string message, int skillId, CallBack_Void_B callback)
	{
		// needResume records whether this panel paused the game; a game that was not running is
		// left as it was.
		if (needResume = LTUIInterface.instance.IsGameRunState())
		{
			LTUIInterface.instance.SaveGameStateAndPause();
		}
		labMessage.text = message;
		this.callback = callback;
		this.skillId = skillId;
		flag = false;
		RefreshPage();
	}

	private void RefreshPage()
	{
		Item item = ItemManager.instance.GetItem(LTUIInterface.instance.mInf.getSkillItemId(skillId));
		spLogo.spriteName = item.spriteName;
	}

	public void OnConfirm()
	{
		flag = true;
		OnClose();
	}

	public void Close()
	{
		flag = false;
		OnClose();
	}

	public void OnClose()
	{
		if (callback != null)
		{
			callback(flag);
		}
		// After a confirm the game stays paused.
		if (needResume && !flag)
		{
			LTUIInterface.instance.ReverseGameState();
		}
		UIManager.instance.HidePanel("NoticeSkillUI", destroy: false);
	}
}
