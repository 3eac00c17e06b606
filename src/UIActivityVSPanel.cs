/*
 * Shows a short face-off screen between the player and a competition opponent, then moves on to
 * the game scene. ShowPage reads both role ids, fills in names, fight values and ranks, and places
 * a role model under each anchor. It also schedules ClosePage three seconds later, which destroys
 * the models, hides the panel and loads the game scene.
 */
using UnityEngine;

/**
 * CompetitionPanel子界面
 * */
[System.Serializable]
public class UIActivityVSPropertyInfo
{
	/// <summary>
	/// Labels for one side of the face-off.
	/// </summary>
	public UILabel labName;
	public UILabel labAttack;
	public UILabel labRank;
}

public class UIActivityVSPanel : MonoBehaviour {

	const string Name = "ActivityVSPanel";
	
	static UIActivityVSPanel instance;


	public UIActivityVSPropertyInfo mSelfData;
	public UIActivityVSPropertyInfo mOhterData;

	public Transform tranSelfModel;
	public Transform tranOhterModel;

	private int curRoleId;
	private int otherRoleId;

	private GameObject rlSelfModel;
	private GameObject rlOtherModel;

	void Awake() {
		instance = this;
	}


	public static void Show()
	{
		UIManager.instance.ShowPanel(Name, 0);
		instance.ShowPage();
	}

	public void ShowPage()
	{
		curRoleId = GameDataManager.getCurrentRoleId();
		// The opponent's rank data is looked up by this id, while its model is taken from
		// COMPETITION_ROLE_OLD in RefreshPage.
		otherRoleId = GameDataManager.getVali(G_DataType.COMPETITION_ROLE, false);
		RefreshPage();
		Invoke("ClosePage",3);
	}

	public void RefreshPage()
	{
		ActivityRankItem selfData = UIActivityManager.Instance.GetSelfRankData();
		ActivityRankItem otherData = UIActivityManager.Instance.GetRankData(otherRoleId);

		FillProperty(selfData, mSelfData);
		// Without rank data for the opponent, the player's own data fills the opponent side as
		// well.
		FillProperty(otherData ?? selfData, mOhterData);
		rlSelfModel = FillRoleModel(tranSelfModel, curRoleId,true);
		rlOtherModel = FillRoleModel(tranOhterModel, GameDataManager.getVali(G_DataType.COMPETITION_ROLE_OLD, false),false);
	}

	/// <summary>
	/// Reparents the model onto the anchor and moves it to the UI layer, then turns it 180 degrees
	/// about Y, centres it and scales it 150 times. It then attaches an animator control to play
	/// the selection animation.
	/// </summary>
	private GameObject FillRoleModel(Transform tran, int roleId,bool isSelf)
	{
		GameObject roleModel = RoleManager.instance.getRoleModel(roleId);
		NGUITools.SetLayer(roleModel, LayerMask.NameToLayer("UI"));
		roleModel.transform.parent = tran;
		roleModel.transform.localEulerAngles = new Vector3(0, 180, 0);
		roleModel.transform.localPosition = Vector3.zero;
		roleModel.transform.localScale = 150 * Vector3.one;
		UIAnimatorControl uiAnimCtrl = roleModel.AddComponent<UIAnimatorControl>();
		if(uiAnimCtrl != null)
		{		
			uiAnimCtrl.PlaySelect(roleId - 100,isSelf,true,false);
		}

		return roleModel;
	}

	
	private void FillProperty(ActivityRankItem item,UIActivityVSPropertyInfo ui)
	{
		ui.labName.text = item.nickName;
		ui.labAttack.text = RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId ()).FightValue + "";
		// A rank of 99999999 is shown as fixed text instead of the number.
		ui.labRank.text = item.rank==99999999?"暂无":""+item.rank;
	}
	

	private void ClosePage()
	{
		// The models are reparented under this panel's anchors, so they are destroyed explicitly
		// before the panel is hidden.
		Destroy(rlSelfModel);
		Destroy(rlOtherModel);

		UIManager.instance.HidePanel(Name, true);
		LTUIInterface.instance.GotoGameScene();
	}
}
