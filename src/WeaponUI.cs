/*
 * Shows the three weapon stages of the role chosen in ChallengeManager, which are normal, evolved
 * and super evolved. The stage configs and items are the role's weaponID plus an offset of 0 to 2,
 * and m_qument always resolves offset 0. Show opens the pooled panel, then init fills each
 * WeaponMsg with its stage config, initialises the three model helpers, plays a selection sound
 * and restarts the tweens. Upgrade and item-count events refresh the stages and play an effect or
 * animation on the matching model slot. The click handlers send pay requests through
 * GameHelper.dealPay, and OnClose returns to the match preparation panel or to the main UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

//武器相关界面
public class WeaponUI : IptvPanel
{
	/// <summary>
	/// Assigned in Awake; Show dereferences it, so the panel must have awoken first.
	/// </summary>
	private static WeaponUI s_instance;
	public const string Name="WeaponUI";
	public static WeaponUI instance
	{
		get{ return s_instance;}
	}
	public GameObject m_objectNormal;
	public ButtonPayConfig m_buttonNormalUpgrade;
	public GameObject m_objectEvolution;
	public ButtonPayConfig m_buttonEvolution;
	public ButtonPayConfig m_buttonEvolutionUpgrade;
	public GameObject m_objectSuperEvolution;
	public GameObject m_objectSuperUpgrade;
	public ButtonPayConfig m_buttonlSuperEvolution;
	public ButtonPayConfig m_buttonSuperEvolutionUpgrade;
	public string m_strUpgrade;
	public string m_strUpgradeMax;
	public string m_strEvolution;
	public string m_strSuperEvolution;
	/// <summary>
	/// Format string whose {0} and {1} getModelPath fills with the model and step indices.
	/// </summary>
	public string m_modelPath;

	[Header("这个坐标是用来显示特效和模型的位置")]
	public List<PosInfo> m_weaponPos;
	[Header("模型父类的位置")]
	public List<Transform> m_parentTrans;
	/// <summary>
	/// Every tween is restarted each time Show runs.
	/// </summary>
	public List<DOTweenAnimation> m_listDotween;
	//武器的属性显示
	public List<Text> m_weaponName;
	public List<Text> m_weaponLv;
	public List<Text> m_attackValue;
	public List<Text> m_fightValue;
	public List<Slider> m_attackCur;
	public List<Slider> m_attackNext;
	public List<Slider> m_fingtCur;
	public List<Slider> m_fightNext;
	/// <summary>
	/// Model helper per stage; LoadModel gives slot i the item at base ID plus i.
	/// </summary>
	public List<UIModelHelper> m_mode;
	public List<WeaponMsg> m_weaponList;

    //武器类型
    private Item m_equmentItem
    {
        get
        {
            return m_qument.Iitem;
        }
    }
    /// <summary>
    /// Recomputed on every read from the selected role, with no cache, so it always returns the
    /// base stage of whichever role is selected at that moment.
    /// </summary>
    private EquipmentConfig m_qument
    {
        get
        {
            RoleAttr 	item = RoleManager.instance.getRoleAttrsByItemIDByIndex(ChallengeManager.SelectRoleIndex);
            EquipmentConfig equi = EquipmentManage.instance.getEquipmentByItemID(item.weaponID);
            return equi;
        }
    }
    /// <summary>
    /// Only offsets 0 to 2 are valid; a role with weaponID W yields W+2 for index 2, and any other
    /// index returns null.
    /// </summary>
    private EquipmentConfig getEquipmentConfig(int index)
    {
        if (index < 0 || index > 2)
            return null;

        RoleAttr item = RoleManager.instance.getRoleAttrsByItemIDByIndex(ChallengeManager.SelectRoleIndex);
        EquipmentConfig equi = EquipmentManage.instance.getEquipmentByItemID(item.weaponID + index);
        return equi;
    }
    Dictionary<string, GameObject> m_dicModel = new Dictionary<string, GameObject>();
    /// <summary>
    /// Copied from m_newIndex when the panel closes.
    /// </summary>
    int m_oldIndex = 0;
    int m_newIndex = 1;

	public void Awake()
    {
		s_instance = this;
        m_dicModel.Clear();
	}

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, Name, 0);
        s_instance.init();
		s_instance.OnEnablef();
    }

    private void init(bool isShowUnlock = true)
    {
        // isShowUnlock has no effect here. The sound ID is derived from the role's weaponID.
        m_newIndex = ChallengeManager.SelectRoleIndex;
        Refresh();
        LoadModel();
		RoleAttr role = RoleManager.instance.getRoleAttrsByItemIDByIndex (m_newIndex);
		MusicManager.instance.PlayEquipmentSelect(role.weaponID+2-850);
    }
    //加载模型，保存下来，要添加对应的效果
    void LoadModel()
    {
        // Assumes the stage items use consecutive IDs starting at the base weapon item.
        for (int i = 0; i < m_mode.Count; i++)
        {
            Item item = ItemManager.instance.GetItem(m_equmentItem.itemId + i);
            m_mode[i].init(item,false);
        }
    }
    /// <summary>
    /// e.g. modelIdx 1 and stepIdx 2 replace {0} with 1 and {1} with 2.
    /// </summary>
    public string getModelPath(int modelIdx, int stepIdx)
    {
        Debug.Log("m_modelPath====" + string.Format(m_modelPath, modelIdx, stepIdx));
        return string.Format(m_modelPath, modelIdx, stepIdx);
    }
    void Refresh ()
	{
        Debug.Log("isMaxLevel==" + GameHelper.isMaxLevel(m_qument));
        Debug.Log("getLevel==" + GameHelper.getLevel(m_qument));
        Debug.Log("Attack==" + m_qument.getAttackDataByLevel(GameHelper.getLevel(m_qument)));
        // The loop runs to m_mode.Count, so m_weaponList must be at least that long, and
        // getEquipmentConfig gives null past index 2.
        for (int i = 0; i < m_mode.Count; i++)
        {
            m_weaponList[i].InitMsg(getEquipmentConfig(i), m_newIndex);
        }
	}
    //普通
    private void RefreshWeaponNoramal(int stepLevel)
    {
        // The live level is shown only while the weapon is at step 1; at a later step this stage
        // shows its cap, e.g. step 2 gives evolutionStep1Lv/evolutionStep1Lv. The fight bar
        // divides by the base stage's fightMax, unlike the other stages.
        EquipmentConfig equi =getEquipmentConfig(stepLevel);
        m_weaponName[stepLevel].text = equi.Iitem.name;
        int level = equi.getWeaponStepLv() == 1 ? GameHelper.getLevel(equi) : equi.evolutionStep1Lv;
        m_weaponLv[stepLevel].text = string.Format("{0}/{1}", level, equi.evolutionStep1Lv);

        int attack = equi.getAttackDataByLevel(level);
        int attackNext = equi.getAttackDataByLevel(level + 1);
        int attackMax = equi.attackMax;
        int value = DataController.instance.CalculatePowerAddition(0, attack, 0);
        int valueNext = DataController.instance.CalculatePowerAddition(0, attackNext, 0);
        int valueMax = m_qument.fightMax;
        m_attackValue[stepLevel].text = attack.ToString();
        m_fightValue[stepLevel].text = value.ToString();
        // The float casts keep the ratios from being cut to 0 by integer division, e.g. attack 30
        // of 120 gives 0.25.
        m_attackCur[stepLevel].value = (float)attack / (float)attackMax;
        m_attackNext[stepLevel].value = (float)attackNext / (float)attackMax;
        m_fingtCur[stepLevel].value = (float)value / (float)valueMax;
        m_fightNext[stepLevel].value = (float)valueNext / (float)valueMax;

    }
    //进化
    private void RefreshWeaponEvolution(int stepLevel)
    {
        EquipmentConfig equi = getEquipmentConfig(stepLevel); ;
        m_weaponName[stepLevel].text = equi.Iitem.name;
        int level = 0;
        // Step 1 shows the evolution max level, step 2 the live level, and any later step the full
        // evolutionStep2Lv.
        if (equi.getWeaponStepLv() == 1)
        {
            level = equi.getEvolutionMaxLevel();
        }
        else if (equi.getWeaponStepLv() == 2)
        {
            level = GameHelper.getLevel(equi);
        }
        else
        {
            level = equi.evolutionStep2Lv;
        }
        m_weaponLv[stepLevel].text = string.Format("{0}/{1}", level, equi.evolutionStep2Lv);

        int attack = equi.getAttackDataByLevel(level);
        int attackNext = equi.getAttackDataByLevel(level + 1);
        int attackMax = equi.attackMax;
        int value = DataController.instance.CalculatePowerAddition(0, attack, 0);
        int valueNext = DataController.instance.CalculatePowerAddition(0, attackNext, 0);
        int valueMax = equi.fightMax;
        m_attackValue[stepLevel].text = attack.ToString();
        m_fightValue[stepLevel].text = value.ToString();
        m_attackCur[stepLevel].value = (float)attack / (float)attackMax;
        m_attackNext[stepLevel].value = (float)attackNext / (float)attackMax;
        m_fingtCur[stepLevel].value = (float)value / (float)valueMax;
        m_fightNext[stepLevel].value = (float)valueNext / (float)valueMax;

    }
    //超进化
    private void RefreshWeaponSupEvolution(int stepLevel)
    {
        EquipmentConfig equi = getEquipmentConfig(stepLevel); ;
        m_weaponName[stepLevel].text = equi.Iitem.name;
        // The shown level follows the base weapon's step, while the stats use this stage's own
        // step.
        int level = m_qument.getWeaponStepLv() == 3 ? GameHelper.getLevel(equi) : equi.getSuperEvolutionMaxLevel();
        m_weaponLv[stepLevel].text = string.Format("{0}/{1}", level, equi.getMaxLevel());

        int level1 = equi.getWeaponStepLv() == 3 ? GameHelper.getLevel(equi) : equi.getSuperEvolutionMaxLevel();
        int attack = equi.getAttackDataByLevel(level1);
        int attackNext = equi.getAttackDataByLevel(level1 + 1);
        int attackMax = equi.attackMax;

        int value = DataController.instance.CalculatePowerAddition(0, attack, 0);
        int valueNext = DataController.instance.CalculatePowerAddition(0, attackNext, 0);
        int valueMax = equi.fightMax;
        m_attackValue[stepLevel].text = attack.ToString();
        m_fightValue[stepLevel].text = value.ToString();
        m_attackCur[stepLevel].value = (float)attack / (float)attackMax;
        m_attackNext[stepLevel].value = (float)attackNext / (float)attackMax;
        m_fingtCur[stepLevel].value = (float)value / (float)valueMax;
        m_fightNext[stepLevel].value = (float)valueNext / (float)valueMax;
    }
    //所有按钮 升级，进化。。
    private void RefreshButtons()
    {
		// The label changes to the evolution text exactly when the level equals the step-1 cap.
		string buttonName1 = GameHelper.getLevel (m_qument) == m_qument.evolutionStep1Lv ? m_strEvolution : m_strUpgrade;
		m_buttonNormalUpgrade.init (m_qument.getPayConfigIDUpgradeByLevel (GameHelper.getLevel (m_qument)), () => {return  m_qument.isGet();}, buttonName1, "", TypeButtonPay.PayType3, GameHelper.getLevel (m_qument));
		m_buttonEvolution.init (m_qument.getPayConfigIDEvolution (), () => {return m_qument.getEvolutionMaxLevel () > GameHelper.getLevel (m_qument);}, m_strEvolution, "", TypeButtonPay.PayType4, GameHelper.getLevel(m_qument));

		string buttonName2 = GameHelper.getLevel (m_qument) == m_qument.evolutionStep2Lv ? m_strSuperEvolution : m_strUpgrade;
		// Enabled once the level has reached the evolution maximum; the super-upgrade button is
		// enabled at any level short of the max.
		m_buttonEvolutionUpgrade.init (m_qument.getPayConfigIDUpgradeByLevel (GameHelper.getLevel (m_qument)), () => {return  m_qument.getEvolutionMaxLevel() <= GameHelper.getLevel (m_qument);}, buttonName2, "", TypeButtonPay.PayType3, GameHelper.getLevel (m_qument));
		m_buttonlSuperEvolution.init (m_qument.getPayConfigIDSuperEvolution (), () => {return m_qument.getSuperEvolutionMaxLevel () > GameHelper.getLevel (m_qument);}, m_strSuperEvolution, "", TypeButtonPay.PayType7, GameHelper.getLevel(m_qument));
		m_buttonSuperEvolutionUpgrade.init (m_qument.getPayConfigIDUpgradeByLevel (GameHelper.getLevel (m_qument)), () => {return m_qument.getMaxLevel () != GameHelper.getLevel(m_qument);}, m_strUpgrade,m_strUpgradeMax, TypeButtonPay.PayType3, GameHelper.getLevel (m_qument));

        // Follows m_objectSuperEvolution's own active state, which is not changed in this method.
        m_objectSuperUpgrade.SetActive(!m_objectSuperEvolution.activeSelf);

		// The evolution group is shown below the super-evolution max and the normal group below
		// the evolution max.
		m_objectEvolution.SetActive(GameHelper.getLevel (m_qument) < m_qument.getSuperEvolutionMaxLevel());
		m_objectNormal.SetActive(GameHelper.getLevel (m_qument) < m_qument.getEvolutionMaxLevel());
    }

    public void OnClose()
    {
        HowinLog.Log("EquipmentUI:OnClose");
		GameHelper.HidePanelPoor(UIManager.instance,Name,false); 
        if (GameDataManager.GetCurrentGameMode() == (int)CSProtocol.ZMATCH_TYPE.ZMT_Match)
        {
            PrepareForMatchPanel.Show();
        }
        else
        {
			// The main UI receives the base weapon config's index.
			MainUI.Show (false,true, m_qument.index,true);
        }
		// Runs after the panel is hidden and only copies the index.
		OnDisablef ();
    }

    public override void Cancel()
    {
        OnClose();
    }

    //升级武器
    public void OnClickUpgrade()
    {
		// Compares the config's maxLevel with the item's level and shows an alert tip at max.
		if (m_qument.maxLevel > m_equmentItem.Level)
		{
			GameHelper.dealPay(m_qument, DealReason.UpgradeLevel,PayPosCustom.EquipmentUI);
		}
		else
		{
			UIManager.instance.showAlertTip("武器已满级!");
		}
    }
    //进化武器
    public void OnClickEvolution()
    {
		// The evolution pay config and its target level are passed in explicitly.
		GameHelper.dealPay (m_qument, DealReason.UpgradeEvolution, PayPosCustom.EquipmentUI, m_qument.getPayConfigIDEvolution(), m_qument.getEvolutionMaxLevel());
    }
    //超级进化武器
    public void OnClickSuperEvolution()
    {
        GameHelper.dealPay(m_qument, DealReason.UpgradeSuperEvolution, PayPosCustom.EquipmentUI, m_qument.getPayConfigIDSuperEvolution(), m_qument.getSuperEvolutionMaxLevel());
    }
    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        if (!GameHelper.isOnEnable(this))
            return;

        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        Item item = ItemManager.instance.GetItem(e.itemId);
        // Refresh runs for any upgraded item while the panel is enabled.
        Refresh();
        if (item.tag.CompareTo("equipment") == 0)
        {
            {
                RoleAttr role = RoleManager.instance.getRoleAttrsByItemIDByIndex(ChallengeManager.SelectRoleIndex);
                // The slot is the upgraded ID minus the role's weaponID, e.g. W+1 gives slot 1;
                // results outside 0 to 2 are ignored.
                int modelIdx = (int)e.itemId - role.weaponID;

                if (modelIdx >= 0 && modelIdx < 3)
                {
                    m_mode[modelIdx].PlayRoleUpgradeEffect();
                }
            }
        }
    }
    void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
		if (!GameHelper.isOnEnable (this))
			return;
		
        ItemCountChangeEvent e = evt as ItemCountChangeEvent;
        Item item = ItemManager.instance.GetItem(e.itemId);
        HowinLog.Error("============itemId============" + item.itemId);
        if (item.tag == "equipment")
        {
            // Maps the ID remainder onto a slot: remainder 1 gives 0, 2 gives 1 and 0 gives 2, so
            // ID 10 plays on slot 0 and ID 9 on slot 2.
            m_mode[item.itemId % 3 == 0 ? 2 : item.itemId % 3 - 1].playUpgradeAnimation();
            Refresh();
        }

    }

    List<GameObject> m_saveGameObject = new List<GameObject>();
    void destroyModel()
    {
        for (int i = 0; i < m_saveGameObject.Count; i++)
        {
            // Each object saved in m_saveGameObject is destroyed, then the list is emptied so none
            // is destroyed twice.
            Destroy(m_saveGameObject[i]);
        }
        m_saveGameObject.Clear();
    }

    void OnEnablef()
    {
        foreach (var item in m_listDotween)
            item.DORestart();
    }


    public void OnDestroy()
    {
    }
    /// <summary>
    /// Each listener added here is removed in OnDisable.
    /// </summary>
    public void OnEnable()
    {
        base.OnEnable();
		GameEventDispatcher.addListener ("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }
    public void OnDisable()
    {
		base.OnDisable ();
		GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }

	void OnDisablef()
	{
		m_oldIndex = m_newIndex;
	}
}
