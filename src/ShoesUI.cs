/*
 * Drives the shoe detail panel, showing one shoe at a time by zero-based index and turning that
 * index into item id 1500 + index. Show opens the panel, stores the index and calls Refresh and
 * RefreshNode. Refresh rebuilds the name, images, description, attribute text and purchase buttons
 * from the shoe's item state. Previous and next buttons, swipes and item events all change or
 * re-read the index and repeat that pair of calls. cur_ShoesIndex and pre_ShoesIndex are shared by
 * every path. pre_ShoesIndex exists only so RefreshNode can unhighlight the old page dot. Buy and
 * upgrade clicks hand the current ShoesAttr to the pay flow. The panel then redraws when an item
 * event for the displayed shoe arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShoesUI : IptvPanel
{
	public static ShoesUI instance;
	//鞋子页面详细
	public Text textName;//鞋子名称
	public Image imgCurLevel;
	public Image imgMaxLevel;
	public UINodeHelper m_CurLevelNode;
	public UINodeHelper m_MaxLevelNode;
    public UINodeHelper m_CurLevelNodeCenter;
	public UIModelHelper m_UIModelHelp;
	public Text textDescribe;
	public Text textAttribute;
	public Image imgRole;
    public Text textRole;

	//下方右侧
	//	鞋子未解锁
    public GameObject objTopOneKeyUpgradeBtn;
    public PayPriceHelper m_TopOneKeyPrice;
	public GameObject objTopBuyBtn;
	public PayPriceHelper m_TopBuyPrice;

	//鞋子已经解锁
    public GameObject objTopUpgradeBtn;   //升级按钮
    public PayPriceHelper m_TopUpgradePrice;

	//下方左侧
	//	鞋子未解锁
	public GameObject objBottomOneKeyUpgradeBtn;
	public PayPriceHelper m_BottomOneKeyPrice;
	public GameObject objBottomBuyBtn;
	public PayPriceHelper m_BottomBuyPrice;
	//	鞋子已解锁
    public GameObject objBottomUpgradeBtn;   //升级按钮
    public PayPriceHelper m_BottomUpgradePrice;

    public GameObject objBottomMaxLevelBtn;  //已满级状态下的满级按钮
    public GameObject objTopMaxLevelBtn;   //已满级状态下的满级按钮

    //换页特效  插画滑动
    public UISliderListener m_UISliderListener;

	//分页点 Node
	public Transform transNodeFather;  //分页点的父节点
	public GameObject objNodePrefab;   //分页点的预制体
	public float m_NodeDistance;       //分页点之间的距离

    [HowinInspectorLabel("node点正常状态下图片名字")]
    public string m_NodeNormalImageName = "";
    [HowinInspectorLabel("node点选中时图片名字")]
    public string m_NodeSelectedImageName = "";

	private ShoesAttr cur_ShoesAttr;

	private int cur_ShoesIndex = 0;

    private Item m_RoleItem;
    private int pre_ShoesIndex = 0;

	/// <summary>
	/// The dots are built once here from ShoesManager's count, so the shoe config must be loaded
	/// before this panel wakes. Otherwise no dots exist and RefreshNode's indexing fails.
	/// </summary>
	void Awake()
	{
		instance = this;
		CreateNode();
    }

    /// <summary>
    /// 分页点list，个数
    /// </summary>
    private List<Image> m_NodeList = new List<Image>();

	public override void OnEnable()
	{
		base.OnEnable ();
		// Listeners are added on enable and removed on disable, so a hidden panel does not redraw
		// on swipes or item events.
		this.m_UISliderListener.OnSlideEvent.AddListener (this.OnSlider);
		GameEventDispatcher.addListener ("ItemCountChangeEvent", this.OnItemCountChange);
		GameEventDispatcher.addListener ("ItemUpgradeEvent", this.OnItemUpgrade);
        if (Application.platform == RuntimePlatform.Android) GMGSDKAssist.AndroidPlayVideo(6);
    }
    public override void OnDisable()
	{
		base.OnDisable ();
		this.m_UISliderListener.OnSlideEvent.RemoveListener (this.OnSlider);
		GameEventDispatcher.removeListener ("ItemCountChangeEvent", this.OnItemCountChange);
		GameEventDispatcher.removeListener ("ItemUpgradeEvent", this.OnItemUpgrade);
	}

	public static void Show(int _shoesIndex)
	{
		GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/ShoesUI");
        // The old index is saved before the new one is stored, so RefreshNode can reset the dot
        // that was highlighted last time the panel was shown.
        instance.pre_ShoesIndex = instance.cur_ShoesIndex;
        instance.cur_ShoesIndex = _shoesIndex;
		instance.Refresh();
		instance.RefreshNode();
		GiftPushManager.instance.IsShowGiftUI(PushUIDesPos.ShoesUI);
	}

	private void Refresh()
	{
		// Picks 0 or 1 at random, so each redraw swaps which row holds the buy button and which
		// holds the upgrade buttons.
		int rnd = UnityEngine.Random.Range (0, 2);
		bool isRightHandSport = rnd == 0;
		string str = "";

		MusicManager.self.PlayShoesTipMusic (cur_ShoesIndex);

		cur_ShoesAttr = ShoesManager.instance.GetShoesAttr(1500+cur_ShoesIndex);
        m_RoleItem = ItemManager.instance.GetItem(cur_ShoesAttr.roleId);
		textName.text = cur_ShoesAttr.Iitem.name;
        ImageUtil.SetSprite(imgCurLevel, cur_ShoesAttr.Iitem.spriteName);
        ImageUtil.SetSprite(imgMaxLevel, cur_ShoesAttr.Iitem.spriteName);
        ImageUtil.SetSprite(imgRole, cur_ShoesAttr.roleImageName);
        textRole.text = m_RoleItem.name + "专属";
		textDescribe.text = cur_ShoesAttr.describe;

		// Every action button is hidden first. Each branch below then turns on only the buttons
		// for the shoe's state.
		objTopOneKeyUpgradeBtn.SetActive(false);
		objTopBuyBtn.SetActive(false);
		objTopUpgradeBtn.SetActive(false);
		objBottomOneKeyUpgradeBtn.SetActive(false);
		objBottomBuyBtn.SetActive(false);
		objBottomUpgradeBtn.SetActive(false);
        objBottomMaxLevelBtn.SetActive(false);
        objTopMaxLevelBtn.SetActive(false);

        m_MaxLevelNode.RefreshNode(5);
        m_CurLevelNode.RefreshNode( cur_ShoesAttr.Iitem.Level);
		m_CurLevelNodeCenter.RefreshNode (cur_ShoesAttr.Iitem.Level);
        // A count of zero means the shoe is locked. It shows the unlock description and a buy
        // button, plus a one-key upgrade button or a max button if the level already reaches
        // maxLevel.
        if (cur_ShoesAttr.Iitem.Count <= 0)
		{
			textAttribute.text = cur_ShoesAttr.unlockAttributeDesc;
			if(isRightHandSport)
			{
				//右手，解锁按钮在下
                if (cur_ShoesAttr.Iitem.Level >= cur_ShoesAttr.maxLevel)
                {
                    objTopMaxLevelBtn.SetActive(true);
                }
                else
                {
				    objTopOneKeyUpgradeBtn.SetActive(true);
				    m_TopOneKeyPrice.SetPrice(cur_ShoesAttr.onekeyUpgradePayId);


                    if (DataController.instance.UseValidateUI())
                    {
                        m_TopOneKeyPrice.textMoney.text += "购买";
                    }
                }
                objBottomBuyBtn.SetActive(true);
				m_BottomBuyPrice.SetPrice(cur_ShoesAttr.unlockPayconfigId);
			}
			else
			{
				//左手，解锁按钮在上
				objTopBuyBtn.SetActive(true);
				m_TopBuyPrice.SetPrice (cur_ShoesAttr.unlockPayconfigId);

                if (cur_ShoesAttr.Iitem.Level >= cur_ShoesAttr.maxLevel)
                {
                    //满级，返回显示升级已满Max按钮
                    objBottomMaxLevelBtn.SetActive(true);
                }
                else
                {                 
				    objBottomOneKeyUpgradeBtn.SetActive(true);
				    m_BottomOneKeyPrice.SetPrice(cur_ShoesAttr.onekeyUpgradePayId);
                    if (DataController.instance.UseValidateUI())
                    {
                        m_BottomOneKeyPrice.textMoney.text += "购买";
                    }
                }
			}
		}
		else
		{
			//鞋子属性描述
			AdditionAttr addattr = AdditionManager.instance.GetAdditionAttr(cur_ShoesAttr.additionId);
			// The bonus text depends on the addition type. Types not listed leave str empty, and
			// the attribute text is cleared.
			switch ((AdditionType)addattr.type)
			{
			case AdditionType.吸铁石时间:
				str = "吸铁石道具持续时间+"+cur_ShoesAttr.GetAdditionNum(cur_ShoesAttr.Iitem.Level)+"秒";
				break;
			case AdditionType.开场飞行时间:
				str = "开场飞行道具持续时间+"+cur_ShoesAttr.GetAdditionNum(cur_ShoesAttr.Iitem.Level)+"秒";
				break;
			case AdditionType.积分:
				// Percentage bonuses are scaled by 100 and floored, so 0.25 is shown as +25%.
				str = "结算分数加成+"+Mathf.FloorToInt(cur_ShoesAttr.GetAdditionNum(cur_ShoesAttr.Iitem.Level)*100)+"%";
				break;
			case AdditionType.金币:
				str = "结算金币加成+"+Mathf.FloorToInt(cur_ShoesAttr.GetAdditionNum(cur_ShoesAttr.Iitem.Level)*100)+"%";
				break;
			}
			textAttribute.text = str;

                // At max level both rows show the max button. Otherwise one row gets one-key
                // upgrade and the other gets a single upgrade priced for the current level.
                if (cur_ShoesAttr.Iitem.Level >= cur_ShoesAttr.maxLevel)
                {
                    objBottomMaxLevelBtn.SetActive(true);
                    objTopMaxLevelBtn.SetActive(true);
                }
                else
                {
                    //已解锁，满级返回原形状
                    if (isRightHandSport)
                    {
                        //右手,升级一键
                        objTopOneKeyUpgradeBtn.SetActive(true);
                        m_TopOneKeyPrice.SetPrice(cur_ShoesAttr.onekeyUpgradePayId);
                        objBottomUpgradeBtn.SetActive(true);
                        // The single-upgrade price id comes from the level-indexed list, which is
                        // capped at its last entry.
                        m_BottomUpgradePrice.SetPrice(cur_ShoesAttr.getPayConfigIDUpgradeByLevel(cur_ShoesAttr.Iitem.Level));
                    }
                    else
                    {
                        //左手，一键升级
                        objBottomOneKeyUpgradeBtn.SetActive(true);
                        m_BottomOneKeyPrice.SetPrice(cur_ShoesAttr.onekeyUpgradePayId);
                        objTopUpgradeBtn.SetActive(true);
                        m_TopUpgradePrice.SetPrice(cur_ShoesAttr.getPayConfigIDUpgradeByLevel(cur_ShoesAttr.Iitem.Level));
                    }
                }
		}

		m_UIModelHelp.init(cur_ShoesAttr.itemId, false,false, true, -100);
	} 


	private void CreateNode()
	{
		// Clears any dots kept from an earlier build before creating new ones.
		if (m_NodeList.Count > 0) 
		{
			int count = m_NodeList.Count;
			for (int i = 0; i < count; i++)
			{
				Destroy(m_NodeList[i]);
			}
			m_NodeList.Clear();
		}

		int shoesMax = ShoesManager.instance.m_ShoesConut;
		GameObject go;
		Image img;
		RectTransform prefabRect = objNodePrefab.GetComponent<RectTransform>();
		for (int i = 0; i < shoesMax; i++)
		{
			go = Instantiate(objNodePrefab);
			img = go.GetComponent<Image>();
			go.transform.parent = transNodeFather;
			// Integer division centers the row. With 5 dots and a step of 30, i - 2 gives
			// positions -60, -30, 0, 30 and 60.
			go.transform.localPosition = new Vector3((i-shoesMax/2)*(this.m_NodeDistance+prefabRect.sizeDelta.x),0,0);
			go.transform.localEulerAngles = Vector3.zero;
			go.transform.localScale = Vector3.one;
            //图片
			go.SetActive(true);
            ImageUtil.SetSprite(img, m_NodeNormalImageName);
			this.m_NodeList.Add(img);
		}

		// With an even count the row leans left. For 4 dots the positions -60, -30, 0 and 30
		// become -45, -15, 15 and 45 after the parent moves by half a step (15).
		if (shoesMax % 2 == 0)
		{
			transNodeFather.localPosition = new Vector3(transNodeFather.localPosition.x + (this.m_NodeDistance + prefabRect.sizeDelta.x) / 2, transNodeFather.localPosition.y, transNodeFather.localPosition.z);
		}
    }

    private void RefreshNode()
    {
        // The old dot is reset before the new one is highlighted. When both indices are equal, the
        // dot still ends up selected.
        ImageUtil.SetSprite(m_NodeList[pre_ShoesIndex], m_NodeNormalImageName);
        ImageUtil.SetSprite(m_NodeList[cur_ShoesIndex], m_NodeSelectedImageName);
    }

	/// <summary>
	/// 界面关闭
	/// </summary>
	public void OnClose()
	{
        MusicManager.instance.PlayButtonClick();
        // Passes the index being viewed back to the role panel before this panel hides.
        RoleUI.instance.ShowRoles(cur_ShoesIndex);
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ShoesUI");
    }

	/// <summary>
	/// 购买鞋子点击事件
	/// </summary>
	public void OnClickBuyBtn()
	{
        MusicManager.instance.PlayButtonClick();
		// Each purchase button passes the current ShoesAttr with its deal reason, so the pay flow
		// reads the matching pay config id from it.
		GameHelper.dealPay(cur_ShoesAttr, DealReason.解锁,PayPosCustom.鞋子页面);
	}

	/// <summary>
	/// 鞋子升级
	/// </summary>
	public void OnClickUpgradeBtn()
	{
        MusicManager.instance.PlayButtonClick();
        GameHelper.dealPay(cur_ShoesAttr, DealReason.单次升级, PayPosCustom.鞋子页面);
	}

	/// <summary>
	/// 鞋子一键升级
	/// </summary>
	public void OnClickOnekeyUpgrade()
	{
        MusicManager.instance.PlayButtonClick();
        GameHelper.dealPay(cur_ShoesAttr, DealReason.一键升级, PayPosCustom.鞋子页面);
	}

	/// <summary>
	/// 左右切换特效，左右滑动
	/// </summary>
	private void OnSlider(bool _isLeft)
	{
		// A left swipe moves to the previous shoe and any other swipe to the next, each with the
		// same sound and redraw as the buttons.
		if (_isLeft)
		{
			this.OnClickPreBtn();
		}
		else
		{
			this.OnClickNextBtn();
		}
	}

	/// <summary>
	/// 点击上一个
	/// </summary>
	public void OnClickPreBtn() 
	{
        MusicManager.instance.PlayButtonClick();
        this.pre_ShoesIndex = this.cur_ShoesIndex;
		this.cur_ShoesIndex --;
		// Wraps around, so with 4 shoes going back from index 0 lands on 3.
		if (this.cur_ShoesIndex < 0)
		{
			this.cur_ShoesIndex = ShoesManager.instance.m_ShoesConut-1;
		}
		this.Refresh ();
		this.RefreshNode();
	}

	/// <summary>
	/// 点击下一个
	/// </summary>
	public void OnClickNextBtn()
	{
        MusicManager.instance.PlayButtonClick();
        this.pre_ShoesIndex = this.cur_ShoesIndex;
        this.cur_ShoesIndex ++;
		// Going forward from the last index returns to 0.
		if (this.cur_ShoesIndex >= ShoesManager.instance.m_ShoesConut)
		{
			this.cur_ShoesIndex = 0;
		}
		this.Refresh ();
		this.RefreshNode();
	}

    public void OnClickGiftBtn()
    {
        MusicManager.instance.PlayButtonClick();
        // The gift panel opens only while at least one shoe is still locked.
        if (ShoesManager.instance.IsAllShoesUnLock() )
        {
            return;
        }
        else
        {
            GiftShoesUI.Show();
        }
    }

	/// <summary>
	/// 道具数目发生变化
	/// </summary>
	private void OnItemCountChange(object sender, GameEvent evt)
	{
		ItemCountChangeEvent countEvt = (ItemCountChangeEvent) evt;
		// Redraws only when the event concerns the shoe on screen, so an unlock or upgrade updates
		// the buttons and level dots at once.
		if ((int)countEvt.itemId == this.cur_ShoesAttr.itemId)
		{
			this.Refresh();
		}
	}

	/// <summary>
	/// 道具等级发生变化
	/// </summary>
	private void OnItemUpgrade(object sender, GameEvent evt)
	{
		ItemUpgradeEvent upgradeEvt = (ItemUpgradeEvent) evt;
		if ((int)upgradeEvt.itemId == this.cur_ShoesAttr.itemId)
		{
			this.Refresh();
		}
	}
}
