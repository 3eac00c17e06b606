/*
 * Shows one wing per role slot, chosen by a 1-based index, and lets the player unlock or upgrade
 * it through pay buttons. Show opens the pooled panel, then init picks the index from the match
 * selection or the main UI, saves the side buttons' base positions, fills the slot icons and
 * names, runs Refresh and sets the package button's visibility. Refresh rebuilds the model,
 * preview scene, page dots, pay buttons, property panel and side-button offsets from the cached
 * wing config, which reloads whenever the index changes. Previous and next wrap the index around
 * the wing count. Listeners added in OnEnable refresh the panel when the shown wing is upgraded or
 * a package item's count changes. OnClose resets the buttons and returns to the match preparation
 * panel or to the main UI at the current index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//战刃相关界面
public class WarWingUI : IptvPanel
{
	/// <summary>
	/// Set in Awake, so instance stays null until the panel object has awoken once.
	/// </summary>
	private static WarWingUI s_instance;
	public const string Name="WarWingUI";
	public static WarWingUI instance
	{
		get{ return s_instance;}
	}


	/// <summary>
	/// Page-dot strip; RefreshNodes passes it the 0-based wing index and the wing count.
	/// </summary>
	[Header("战器底部标号")]
	public UIPositionPoint m_postionPoint;

//右下角解锁
	public GameObject m_objectWingMsgUnlockVIP;
	/// <summary>
	/// Each pay button sits under the GameObject declared just above it; the VIP variants are shown
	/// only when RefreshPayButtonsStatus computes isVIP, and the plain ones only when it does not.
	/// </summary>
	public ButtonPayConfig m_buttonWingMsgUnlockVIP;

	public GameObject m_objectWingMsgUnlock;
	public ButtonPayConfig m_buttonWingMsgUnlock;
	//快速升级按钮
	public GameObject m_objectQuickUpgrade;
	public ButtonPayConfig m_buttonQuickUpgrade;
	//中间解锁升级按钮
	public GameObject m_objectUnlock;
	public ButtonPayConfig m_buttonWingUnlock;

	public GameObject m_objectUnlockVIP;
	public ButtonPayConfig m_buttonWingUnlockVIP;


	public GameObject m_objectUpgrade;
	public ButtonPayConfig m_buttonWingUpgrade;

	public GameObject m_objectVIP;

	/// <summary>
	/// Labels passed to ButtonPayConfig.init; m_stringUpgradeMax is the second label given to the
	/// upgrade button.
	/// </summary>
	public string m_stringUnlock;
	public string m_stringQuickUpgrade;
	public string m_stringMax;
	public string m_stringUpgrade;
	public string m_stringUpgradeMax;

	public UIHelper m_upgradeInfor;
	public Text m_wingName;
	public Text m_level;
	public Text m_desc;
	public Text m_wingTitle;
	//这些是表达当前的解锁情况
	public GameObject m_unLockObj;
	public GameObject m_lockObj;
	public GameObject m_maxObj;
	public List<Text> m_wingCurInfor;
	public List<Text> m_wingNextInfor;

	/// <summary>
	/// Side buttons indexed from 0, so entry i belongs to wing index i+1; m_savePos and m_cdIcon
	/// must line up with it entry for entry.
	/// </summary>
	public List<GameObject> m_listLeftObj;
	/// <summary>
	/// Filled by noticePos; RefreshButtonPos indexes it by button, so it must be captured before
	/// the first Refresh.
	/// </summary>
	private List<Vector3> m_savePos = new List<Vector3>();
	/// <summary>
	/// Extra x offset for the selected side button, e.g. a saved x of 100 and m_moveDis 20 place it
	/// at 120.
	/// </summary>
	public float m_moveDis;

	public Image m_grade;
	public List<Image> m_iconList;
	public List<Image> m_cdIcon;
	public List<Text>  m_wingNameList;
	public PropertyInterface m_propertyInterface;
    public WingBtnMove wingMove;
	/// <summary>
	/// 1-based wing index; 0 is handled in RepeatRefreshRoleModel by showing the package item
	/// instead of a wing.
	/// </summary>
	private int m_wingIndex= 1;

    /// <summary>
    /// Sets the raw index only; nothing is redrawn until Refresh runs.
    /// </summary>
    public int  SetWingIndex
    {
		get
		{
			return m_wingIndex;
		}
        set
        {
            m_wingIndex = value;
        }
    }
    /// <summary>
    /// Cache behind m_wingAttr, matched against the index through its showIndex.
    /// </summary>
    private WingConfig _wingAttr;

	#region unity

	public void Awake()
	{
		s_instance = this;

	}


	/// <summary>
	/// init needs the instance assigned in Awake, and it runs only after the pooled panel has been
	/// shown.
	/// </summary>
	public static void Show()
	{
        GameHelper.ShowPanelPoor(UIManager.instance, Name, 0);
		instance.init();
		instance.OnEnablef();
	}
	private UIModelShow m_model {
		get { return UIModelShow.instance;}
	}

	private int getPackageItemID()
	{
		return CallsManager.instance.getZXJPackage();
	}
	//当前装备的
	private Item m_wingItem
	{
		// Reads the cache directly, so it relies on m_wingAttr having been read first; in Refresh
		// the model and pay-button steps do that before m_wingItem is used.
		get
		{
			return _wingAttr.Iitem;
		}
	}
	private WingConfig m_wingAttr
	{
		get
		{
			// Reloads when the cache is empty or belongs to another index, so changing m_wingIndex
			// is enough to switch wings on the next read.
			if (_wingAttr == null || _wingAttr.showIndex != m_wingIndex)
			{
				_wingAttr = WingManger.instance.getWingAttrsByItemIDByIndex(m_wingIndex);
			}
			return _wingAttr;
		}
	}
	private void init()
	{
		if (GameDataManager.GetCurrentGameMode() == (int)CSProtocol.ZMATCH_TYPE.ZMT_Match)
		{
			m_wingIndex = ChallengeManager.SelectRoleIndex;
		}
		else
		{
			m_wingIndex = MainUI.instance.ShowIndex;
		}
		Debug.Log ("m_wingIndex===============" + m_wingIndex);
		// noticePos must run before Refresh, because RefreshButtonPos reads the saved positions.
		noticePos ();
		initBtnName ();
		Refresh ();
		CheckWingPackage ();
	}

	private void initBtnName()
	{
		// Slot i shows the role and wing with show index i+1; m_wingNameList must be at least as
		// long as m_iconList.
		for (int i = 0; i < m_iconList.Count; i++) {
			RoleAttr role = RoleManager.instance.getRolesbyShowIndex (i+1);
			ImageUtil.SetSprite (m_iconList [i], role.smallLogo);
			Item item = ItemManager.instance.GetItem(WingManger.instance.getWingAttrsByItemIDByIndex(i+1).itemID);
			m_wingNameList [i].text = item.name;
		}

	}

	//保存偏移量
	void noticePos()
	{
		// Cleared first so that repeated Show calls do not append duplicates; OnDisablef moves the
		// buttons back, so the values captured here are the unshifted ones.
		m_savePos.Clear ();
		for (int i = 0; i < m_listLeftObj.Count; i++)
		{
			Vector3 postion1 = m_listLeftObj[i].transform.localPosition;
			m_savePos.Add(postion1);
		}
	}

	/// <summary>
	/// isPlayAnimation has no effect in this body. Passing isModel false keeps the current model,
	/// which the upgrade event needs so its effect plays on the existing model. Assets are unloaded
	/// last, after the model switch has released the old ones.
	/// </summary>
	public void Refresh (bool isPlayAnimation = false, bool isModel=true)
	{
		if (isPlayAnimation)
		{
		}
		if (isModel)RepeatRefreshRoleModel();
		PlaySmallVideo ();
		RefreshNodes();
		RefreshPayButtonsStatus();
		RefreshInfor();
		RefreshAttr();
		RefreshButtonPos();
		Resources.UnloadUnusedAssets ();
	}
	private void PlaySmallVideo()
	{




		// The role with the same show index supplies the camera skill, the step of its current
		// weapon and golden-skin ownership; the preview scene takes a 0-based index and is set not
		// to loop.
		RoleAttr role = RoleManager.instance.getRolesbyShowIndex (m_wingIndex);
		int cameraSkillID = role.cameraSkillID;
		int rolestep = EquipmentManage.instance.getEquipmentByItemID(role.getCurWeaponItemID()).getWeaponStepLv();
        GoldenSkinConfig equi = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(role.showIndex);
        LTUIInterface.instance.PreviewScenes_initRole (m_wingIndex - 1, rolestep,true, cameraSkillID, equi.isGet());
		LTUIInterface.instance.PreviewScenes_SetLoop (false);
	}

	//属性
	private void RefreshInfor()
	{
		//Refresh属性面板
		m_propertyInterface.InitProPerMsg(m_wingAttr);
	}

	//刷新属性通过翅膀类型
	private void RefreshAttr()
	{


	}

	/// <summary>
	/// With m_wingIndex 2, button 1 is shifted and shows its icon while the others return to their
	/// saved spots; resertPos true resets every button.
	/// </summary>
	private void RefreshButtonPos(bool resertPos = false)
	{
		for (int i = 0; i < m_listLeftObj.Count; i++)
		{
            if (i == m_wingIndex-1 && !resertPos)
            {
                m_listLeftObj[i].transform.localPosition = new Vector3(m_savePos[i].x + m_moveDis, m_savePos[i].y, m_savePos[i].z);
                m_cdIcon[i].enabled =true;
            }
            else
            {
                m_listLeftObj[i].transform.localPosition = new Vector3(m_savePos[i].x, m_savePos[i].y, m_savePos[i].z);
                m_cdIcon[i].enabled = false;
            }
				
		}

	}

	//判断是否VIP
	private void RefreshPayButtonsStatus()
	{
        // isVIP is true only if a VIP purchase message exists, it is bound to this wing's item,
        // and the wing is unowned or below the bound level, e.g. bound level 5 with current level
        // 3 gives true and level 5 gives false.
        VipMessage vipMessage = VipManager.getBuyMessage();
        bool isVIP = vipMessage != null ? (vipMessage.bindItemId == m_wingAttr.itemID && (!m_wingAttr.isGet() || GameHelper.getLevel(m_wingAttr) < vipMessage.bindItemLevel)) : false;

        RefreshRoleButtonQuickUpgrade(isVIP);
        RefreshButtonUnlockUpgrade(isVIP);
	}
	//刷新右下快速升级按钮
	private void RefreshRoleButtonQuickUpgrade(bool isVIP)
	{
		m_objectWingMsgUnlock.SetActive(! isVIP);
		m_objectWingMsgUnlockVIP.SetActive(isVIP);
		m_objectQuickUpgrade.SetActive(! isVIP);

		// The predicate lambdas read m_wingAttr when they run, so they follow whichever wing is
		// current then: the unlock buttons need the wing unowned, quick upgrade needs it owned and
		// below max.
		m_buttonWingMsgUnlockVIP.init (m_wingAttr.getPayConfigIDUnlock (), () => {return m_wingAttr.isGet() == false;}, m_stringUnlock, null, TypeButtonPay.PayType1,0);
		m_buttonWingMsgUnlock.init (m_wingAttr.getPayConfigIDUnlock (), () => {return m_wingAttr.isGet() == false;}, m_stringUnlock, null, TypeButtonPay.PayType1,0);
		m_buttonQuickUpgrade.init (m_wingAttr.getPayConfigIDQuickUpgrade (), () => {return m_wingAttr.isGet() && !GameHelper.isMaxLevel(m_wingAttr);} , m_stringQuickUpgrade, null, TypeButtonPay.PayType4,0);
	}

	//刷新解锁升级
	private void RefreshButtonUnlockUpgrade(bool isVIP)
	{
		m_objectUnlock.SetActive(! isVIP);
		// The upgrade group appears only outside the VIP case and when the wing item's count is
		// above zero.
		m_objectUpgrade.SetActive(! isVIP && m_wingItem.Count > 0);

		m_objectUnlockVIP.SetActive(isVIP);
		m_objectVIP.SetActive(isVIP);

		m_buttonWingUnlock.init(m_wingAttr.getPayConfigIDUnlock(), () => {return !m_wingAttr.isGet();}, m_stringUnlock, null, TypeButtonPay.PayType1,0);
		m_buttonWingUnlockVIP.init(m_wingAttr.getPayConfigIDUnlock(), () => {return !m_wingAttr.isGet();}, m_stringUnlock, null, TypeButtonPay.PayType1,0);
		// The last argument is the number of levels left, e.g. max 10 and level 7 give 3.
		m_buttonWingUpgrade.init(m_wingAttr.getUpgradePayConfigID(GameHelper.getLevel(m_wingAttr)), () => {return !GameHelper.isMaxLevel(m_wingAttr);}, m_stringUpgrade, m_stringUpgradeMax, TypeButtonPay.PayType3,  m_wingAttr.getMaxLevel() - GameHelper.getLevel(m_wingAttr));
	}


	public void RepeatRefreshRoleModel()
	{
        if (m_wingIndex == 0)
        {
			m_model.init(ItemManager.instance.GetItem(getPackageItemID()),null,false);
        }
        else
        {
			Debug.Log ("getWingCount===============" + m_wingAttr.Iitem.Count);
            Item item = null;
			m_model.init (m_wingAttr.Iitem, item,false);
        }
	}

	/// <summary>
	/// Full refresh that also rebuilds the model.
	/// </summary>
	private void RefreshModel()
	{
		Refresh (false,true);
	}
	#endregion





	#region click
	//点击京城进阶
	public void OnClickWingPackage()
	{
        //item7	战翅界面_超级觉醒按钮
        DebugLog.SendButtonLog(PageID.战翅界面, ButtonID.战翅界面_超级觉醒按钮);
       // The callback flag is true on a successful purchase; the model is rebuilt and the package
       // button hidden.
       UIPackageWing.Show(PayPosCustom.PayPosCustom_WingBig, (s) =>
           {
               if (s)
               { 
                   RefreshModel();
                   wingMove.gameObject.SetActive(false);
               }
           }); 
	}

    private void CheckWingPackage()
    {
       // The package button stays visible only while the special wing package is not owned.
       PackageConfigUI packageconfigui= GameHelper.getDataByItemID(PackageManager.instance, (int)SpecialItemID.special_wingpackageEquip) as PackageConfigUI;
       if (packageconfigui.isGet())
       {
           wingMove.gameObject.SetActive(false);
       }else
       {
           wingMove.gameObject.SetActive(true);
       }
    }
	//刷新底部节点
	private void RefreshNodes()
	{
		m_postionPoint.init (m_wingIndex - 1, WingManger.instance.getWingCount ());
	}
	//前一把
	public void OnClickPreviousWing()
	{
		int count = WingManger.instance.getWingCount ();
		// Adding count keeps the left side of % from going negative; with count 4, index 1 gives
		// (1-2+4)%4+1 = 4 and index 3 gives 2.
		m_wingIndex = (m_wingIndex - 2 + count ) % count + 1;
		MusicManager.instance.PlayChangePage();
		Refresh (true,true);
	}

	//下一把
	public void OnClickNextWing()
	{
 		int count = WingManger.instance.getWingCount ();
		// With count 4, index 4 wraps to 4%4+1 = 1.
		m_wingIndex = (m_wingIndex) % count + 1;
		MusicManager.instance.PlayChangePage();
		Refresh (true,true);
	}
	//关闭翅膀界面
	public void OnClose()
	{
		HowinLog.Log ("EquipmentUI:OnClose");
		// Buttons are reset and the preview hidden before the panel is hidden; the main UI
		// receives the current index so it stays on the wing last viewed.
		OnDisablef();
		GameHelper.HidePanelPoor(UIManager.instance,Name,false); 
		LTUIInterface.instance.PreviewScenes_Show (false);
		if(GameDataManager.GetCurrentGameMode() == (int)CSProtocol.ZMATCH_TYPE.ZMT_Match)
		{
			UIModelShow.Hide();
			PrepareForMatchPanel.Show();
		}
		else
		{
			MainUI.Show(false,true, m_wingIndex,true);
		}

	}

	public override void Cancel()
	{
		OnClose ();
	}
	//动画播放过程中升级
	public void OnItemUpgradeEvent(object sender, GameEvent evt)
	{
		// Events that arrive while the panel is not enabled are ignored.
		if (!GameHelper.isOnEnable (this))
			return;
		ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
		// Only an upgrade of the shown wing matters here; Refresh keeps the model so the upgrade
		// effect and animation play on it.
		if ((int)e.itemId == m_wingItem.itemId)
		{
			Refresh(false,false);
			m_model.PlayRoleUpgradeEffect ();
			m_model.playUpgradeAnimation ();
		}
	}
	void OnItemCountChangeEvent(object sender, GameEvent evt)
	{
		if (!GameHelper.isOnEnable (this))
			return;
		
		ItemCountChangeEvent e = evt as ItemCountChangeEvent;
        Item item = ItemManager.instance.GetItem(e.itemId);
		// Any item tagged package triggers a full refresh with a rebuilt model.
		if(item.tag == "package")
		{
			RefreshModel();
		}
	}
    public void OnClickBigBuyCheck()
    {
        // Acts only while the static big-button flag is set, and pays only for an unowned wing.
        if (PackageConfigUI.s_isBigButton)
        {
            //item11	战翅界面_隐藏面板觉醒按钮
            DebugLog.SendButtonLog(PageID.战翅界面, ButtonID.战翅界面_隐藏面板觉醒按钮);
            if (!m_wingAttr.isGet())
            { 
                GameHelper.dealPay(m_wingAttr, DealReason.UpgradeUnlock, PayPosCustom.PayPosCustom_WingBig);
            }
        }
    }

    //点击中间解锁按钮
    public void OnClicMidkUnlock()
    {
        //item9	战翅界面_人物下方觉醒按钮
        DebugLog.SendButtonLog(PageID.战翅界面, ButtonID.战翅界面_人物下方觉醒按钮);
        if (!m_wingAttr.isGet())
        {
            // The wing index is recorded before the pay request is made.
            MissionOrderCensor.instance.RecordForCharge11 =m_wingIndex;
            GameHelper.dealPay(m_wingAttr, DealReason.UpgradeUnlock, PayPosCustom.PayPosCustom_WingBig);
        }
    }

    //点击右下解锁按钮
    public void OnClickRightUnlock()
    {
        //item10	战翅界面_右下角觉醒按钮
        DebugLog.SendButtonLog(PageID.战翅界面, ButtonID.战翅界面_右下角觉醒按钮);
        if (!m_wingAttr.isGet())
        {
            MissionOrderCensor.instance.RecordForCharge11 = m_wingIndex;
            GameHelper.dealPay(m_wingAttr, DealReason.UpgradeUnlock, PayPosCustom.PayPosCustom_WingBig);
        }
    }

    //快速升级
    public void OnClickQuickUpgrade()
    {
        if (m_wingAttr.isGet() && ! GameHelper.isMaxLevel(m_wingAttr))
        {
            // Records the quick-upgrade menu value, the wing index and 0, joined by underscores.
            MissionOrderCensor.instance.RecordForCharge10 = string.Format("{0}_{1}_{2}",(int)MissionOrBattleCensor.PayMenu_QuickUpgrade, m_wingIndex,0);
            GameHelper.dealPay(m_wingAttr, DealReason.UpgradeQuickUpgrade, PayPosCustom.PayPosCustom_WingBig);
        }
    }

    //升级
    public void OnClickUpgrade()
    {
        if (m_wingItem.Count > 0)
        {
            // Compares the config's maxLevel with the item's level; at max an alert tip is shown
            // instead.
            if (m_wingAttr.maxLevel > m_wingItem.Level)
            {
                GameHelper.dealPay(m_wingAttr, DealReason.UpgradeLevel, PayPosCustom.PayPosCustom_WingBig);
            }
            else
            {
                UIManager.instance.showAlertTip("战翅已满级!");
            }
        }
    }
	#endregion
	public void OnEnablef()
	{
	}

	/// <summary>
	/// Each listener added here is removed in OnDisable, so none stays registered while the panel
	/// is inactive.
	/// </summary>
	public void OnEnable()
	{
		base.OnEnable ();
		GameEventDispatcher.addListener ("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
		LTUIInterface.instance.PreviewScenes_Show (true);
	}
	public void OnDisablef()
	{
		// Restoring the base positions lets the next noticePos capture unshifted values.
		RefreshButtonPos (true);
		LTUIInterface.instance.PreviewScenes_Show (false);
	}
	public void OnDisable()
	{
		base.OnDisable ();
		GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
	}
}
