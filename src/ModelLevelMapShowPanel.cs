/*
 * Shows a level-detail panel that showcases one purchasable role, weapon, wing or skin before the
 * player starts a model level. Show opens the pooled panel and calls init, which picks a random
 * showcase type, loads the level messages and runs a scale-and-move tween whose midpoint callback
 * fills the panel through Refresh. The display and purchase handlers read the showcased data
 * through m_payAttr, which resolves it from m_ShowCustom and m_showIndex and caches it in
 * _payAttr. Starting a battle runs checkRoleAvailable, then callback_startGame and
 * setGameDataToGame, and the panel listens for ItemUpgradeEvent only while enabled.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class ModelLevelMapShowPanel : IptvPanel
{
    public const string Name = "ModelLevelShowPanel";

    public static ModelLevelMapShowPanel _instance;

    public Text m_tileLevel;

    public string m_stringLevelFormat;

    public UIModelHelper m_model;

    public UIModelHelper m_modelPet;

    public Text m_modelLevel;
    public Text m_modelName;

    public GameObject m_unlockObj;
    public GameObject m_upgradeObj;

    public ButtonPayConfig m_buttonUnlock;
    public ButtonPayConfig m_buttonUpgrade;

    public GameObject m_unlockSkinObj;
    public ButtonPayConfig m_buttonSkinUnlock;
    public string m_strMax;
    public string m_strUpGrade;
    public string m_strQuickUpGrade, m_strUnlock, m_strEvolution, m_strSupEvolution;

    public List<MapButton> m_mapBuuton;

    public PayPosCustom m_ShowCustom;
    private PayPosCustom m_oldShowCustom;

    public ModelLevelShowMessage message;

    public List<GameObject> m_packageObj;
    ModelLevelMessage levelInfo;

    public GameObject m_title;
    public Text m_textLab;

    private CallBack_Void s_CallBack;


    public GameObject m_Panel;

    public float m_durition;

    public bool s_isShowPackage { 
		get { return GameHelper.GetIntParam ("showPackage", 0) == 0; } 
	}

    /// <summary>
    /// Registers this component as the static instance that Show and the instance property hand
    /// out.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    public static ModelLevelMapShowPanel instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Opens the panel through the pool before calling init on instance, which only Awake assigns.
    /// v is the local position the panel grows out of, level is the map level number, and callBack
    /// runs once the battle data has been set.
    /// </summary>
    public static void Show(Vector3 v, int level, CallBack_Void callBack = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, Name);
        instance.init(v, level, callBack);
    }

    void init(Vector3 v, int level, CallBack_Void callBack = null)
    {
		// Picks the showcase type at random: equipment, wing or role, plus skin only while gold
		// skins are shown. Range with int bounds excludes the upper bound, so each list entry can
		// come up.
		var m_Customs = new List<PayPosCustom> {PayPosCustom.Custom_EquipmentShow ,PayPosCustom.Custom_WingShow, PayPosCustom.Custom_RoleShow };
		if(GoldenSkinManger.s_isShowGoldSkin)
			m_Customs.Add (PayPosCustom.Custom_SkinShow);

		m_ShowCustom = m_Customs[UnityEngine.Random.Range(0, m_Customs.Count)];

        s_CallBack = callBack;
        this.level = level;

        // message must be loaded before levelInfo, which is looked up by message.id. Flush reloads
        // levelInfo, and setGameDataToGame reads message.
        message = ModelLevelManager.instance.getLevelShowMessage();
        levelInfo = ModelLevelManager.instance.getModelLevelMessage(message.id);
        // Hides the map stars while the panel is up; OnClose shows them again.
        LevelMapUI.instance.setStarVisible(false);
        SetPackageShow();
        RefreshTitle(level);
        // PlayAction runs last because its midpoint callback reads m_ShowCustom and the data set
        // above.
        PlayAction(v);
    }
    void PlayAction(Vector3 v)
    {
		// Starts at the caller's point and grows to full size while moving to the centre.
		// OnDisablef zeroes the scale when the panel closes.
		m_Panel.transform.localPosition = v;
        Sequence seq = DOTween.Sequence();
        Tweener t1 = m_Panel.transform.DOScale(Vector3.one, m_durition);
        Tweener t2 = m_Panel.transform.DOLocalMove(Vector3.zero, m_durition);
        seq.Append(t1);
        seq.Join(t2);
        // Fills the panel halfway through the tween, for example after 0.2 s when m_durition is
        // 0.4. Passing true makes RefreshInfor pick m_showIndex first.
        seq.InsertCallback(m_durition / 2, () =>
        {
            Refresh(true);
        });
        seq.OnComplete(() =>
        {

        });
    }
    void SetPackageShow()
    {
        if (!GameHelper.isOperator)
        {
            // The last entry of m_packageObj is the operator package and is left out of the draw.
            // Range(0, Count - 1) yields 0..Count-2, so with four entries one of indices 0 to 2 is
            // shown and index 3 is hidden. The list needs at least one entry, because the last one
            // is always indexed.
            int random = UnityEngine.Random.Range(0, m_packageObj.Count - 1);
            for (int i = 0; i < m_packageObj.Count - 1; i++)
            {
                m_packageObj[i].SetActive(i == random);
                if (i == random)
                    SetShowAnimation(m_packageObj[i]);
            }
            m_packageObj[m_packageObj.Count - 1].SetActive(false);

        }
        else
        {

            // For operators each random package is hidden, and only the last entry is shown and
            // animated.
            for (int i = 0; i < m_packageObj.Count - 1; i++)
            {
                m_packageObj[i].SetActive(false);
            }
            m_packageObj[m_packageObj.Count - 1].SetActive(true);
            SetShowAnimation(m_packageObj[m_packageObj.Count - 1]);

        }
    }

    void SetShowAnimation(GameObject obj)
    {
        // Passing true includes inactive children, so each DOTweenAnimation anywhere under obj is
        // restarted.
        var m_anims = obj.GetComponentsInChildren<DOTweenAnimation>(true);
        foreach (var m_anim in m_anims)
        {
            m_anim.DORestart();
        }
    }

    private void Refresh(bool isPlayAnimation, bool isModel = true)
    {
		// isPlayAnimation only decides whether RefreshInfor re-picks m_showIndex. That has to
		// happen before the model and texts are built, since they read m_payAttr through the
		// index. isModel false leaves both models as they are.
		if (isPlayAnimation)
            RefreshInfor();

		if(isModel)
			RepeatRefreshModel();

        SetProperInfor();
        RefreshBtns();
        // Runs last, after SetProperInfor has toggled these three objects.
        DataController.instance.HidePushButtons(m_unlockObj, m_unlockSkinObj, m_upgradeObj);

	}

    /// <summary>Refreshes the panel from message (its level's info, texts and buttons) without rebuilding the model.</summary>
    public void Flush()
    {
        levelInfo = ModelLevelManager.instance.getModelLevelMessage(message.id);
        Refresh(false, false);
    }

    public void RefreshBtns()
    {
        foreach (var item in m_mapBuuton)
        {
            // Each map button is re-initialised for the currently shown index.
            item.Init(m_showIndex);
        }
    }
    public void OnClickWeapon()
    {
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_武器按钮);

        // Shows the weapon that the role at m_showIndex has equipped; closing the pass UI only
        // refreshes the buttons.
        int itemId = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex).getCurWeaponItemID();
        var equipment = EquipmentManage.instance.getEquipmentByItemID(itemId);
        CustomPassUI.Show(PayPosCustom.Custom_EquipmentShow, equipment, PayPosCustom.Custom_ModelLevelShow, () =>
        {
            RefreshBtns();
        }, transform);
    }


	public void OnClickWarWing()
	{
		DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_战翅按钮);

		// Opens the wing at the shown index; the callback only refreshes the buttons.
		var wing = WingManger.instance.getWingAttrsByItemIDByIndex(m_showIndex);
		CustomPassUI.Show(PayPosCustom.Custom_WingShow, wing, PayPosCustom.Custom_ModelLevelShow, () =>
			{
				RefreshBtns();
			}, transform);
	}

    public void OnClickPet()
    {
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_精灵按钮);

        IPayData curPetData;
        // Uses the current pet if one is set, otherwise a random pet index from 1 to 5, since
        // Range excludes 6. The callback also rebuilds the models because the pet model sits
        // beside the main one.
        if (!GameHelper.isEmptyCurrent(PetManger.instance)) {
            curPetData = GameHelper.getDataCurrent(PetManger.instance);
        } else {
            var index = UnityEngine.Random.Range(1, 6);
            curPetData = PetManger.instance.getPetAttrsByItemIDByIndex(index);
        }
        CustomPassUI.Show(PayPosCustom.Custom_PetShow, curPetData, PayPosCustom.Custom_ModelLevelShow, () =>
        {
            RefreshBtns();
            RepeatRefreshModel();
        }, transform);
    }

    public void OnClickSkill()
    {
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_技能按钮);

        var roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
        SkillUI.Show(roleAttr.itemID, null, -1, PayPosCustom.Custom_ModelLevelShow);
    }

    public void OnClickPackage()
    {
        // Only logs the click.
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_右侧礼包入口);
    }

    private void RefreshInfor()
    {
        // Chooses the index to show for each showcase. Role, equipment, wing and skin start on the
        // selected role's showIndex, and pet takes a random index from 1 to 5. Any other value
        // keeps m_showIndex as it is.
        switch (m_ShowCustom)
        {
            case PayPosCustom.Custom_RoleShow:
			m_showIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
                break;
            case PayPosCustom.Custom_PetShow:
			m_showIndex = UnityEngine.Random.Range (1, 6);
                break;
            case PayPosCustom.Custom_EquipmentShow:
			m_showIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
              break;
			case PayPosCustom.Custom_WingShow:
			m_showIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
               break;
			case PayPosCustom.Custom_SkinShow:
			m_showIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
				break;
        }
    }

    /// <summary>
    /// 刷新Model
    /// </summary>
    private void RepeatRefreshModel()
	{
        Item roleitem;
        // For a weapon showcase, the model is the weapon model of the role at m_showIndex, looked
        // up as an item. Every other showcase shows the pay item itself.
        if (m_payAttr.Iitem.tag == "equipment")
        {
            int curUseRole = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex).weaponModelID;
            var EquimentItem = ItemManager.instance.GetItem(curUseRole);
            m_model.init(EquimentItem, false, true);
        }
        else
        {

            m_model.init(m_payItem, false, false);
        }
        m_model.RefreshAnimation(true);
		// A pet showcase stops here and leaves m_modelPet untouched. Otherwise the side model
		// shows the current pet's item, or is given null when no pet is current.
		if(m_payAttr.Iitem.tag == "pet")return;

                roleitem = null;
                if (!GameHelper.isEmptyCurrent(PetManger.instance))
                {
                    var petData = GameHelper.getDataCurrent(PetManger.instance);
                    roleitem = petData.Iitem;
                }
                m_modelPet.init(roleitem, false, false);
                m_modelPet.RefreshAnimation(true);
    }

    private void SetProperInfor()
    {
        // For equipment, the name comes from the item that getNextEquipmentItemID returns. When
        // equipmentID is a multiple of 3 (for example 6), the current equipment's level is shown.
        // Otherwise the next item's level is shown, one less when that next item is at max level.
        if (m_payItem.tag == "equipment")
        {
            var mwail = m_payAttr as EquipmentConfig;
            var weaponAttr = EquipmentManage.instance.getNextEquipmentItemID(mwail);
            m_modelName.text = weaponAttr.Iitem.name;
            if (mwail.equipmentID % 3 == 0)
            {
                int weaponDamage = GameHelper.getLevel(mwail);
                m_modelLevel.text = "等级:" + weaponDamage.ToString();
            }
            else
            {
                int weaponDamage = GameHelper.isMaxLevel(weaponAttr) ? GameHelper.getLevel(weaponAttr) - 1 : GameHelper.getLevel(weaponAttr);
                m_modelLevel.text = "等级:" + weaponDamage;
            }
        }
        else
        {
            m_modelName.text = m_payItem.name;
            m_modelLevel.text = "等级:" + GameHelper.getLevel(m_payAttr).ToString();
        }
		// The skin button appears only for a role at max level whose gold skin is not owned, and
		// only while gold skins are shown. Its condition callback re-checks ownership on each
		// call.
		if (m_payItem.tag == "role") {
			var skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex ((m_payAttr as RoleAttr).showIndex);
			m_unlockSkinObj.SetActive ((GameHelper.isMaxLevel(m_payAttr as RoleAttr) && !skin.isGet())&&GoldenSkinManger.s_isShowGoldSkin);
			m_buttonSkinUnlock.init (skin.getPayConfigIDUnlock(), () => {
				return !skin.isGet();
			}, "超级进化");
		} else {
			m_unlockSkinObj.SetActive (false);
		}
        // Exactly one of the unlock and upgrade groups is active, chosen by whether the shown item
        // is owned.
        m_unlockObj.SetActive(!m_payAttr.isGet());
        m_upgradeObj.SetActive(m_payAttr.isGet());

		// Wing and skin showcases get their own unlock labels; all others use the purchase label.
		m_strUnlock = m_payItem.tag == "wing" ?  "觉醒" : "购买";
		if (m_payItem.tag == "skin")
			m_strUnlock = "超级进化";
        m_buttonUnlock.init(m_payAttr.getPayConfigIDUnlock(), () =>
        {
            return !m_payAttr.isGet();
        }, m_strUnlock);
        // SwitchArgs returns the pay config ID as a string together with its label, so the ID is
        // parsed back to int here.
        var ids = SwitchArgs();
        var id = int.Parse(ids[0]);
        var str = ids[1];
		// The last argument is the number of levels left: max level 10 at level 7 passes 3. For
		// roles, the max-level text is null while gold skins are shown.
		m_buttonUpgrade.init(id, () =>
		  {
			return !GameHelper.isMaxLevel(m_payAttr);
		  }, str, m_payItem.tag =="role" ? (GoldenSkinManger.s_isShowGoldSkin?null:m_strMax):m_strMax, TypeButtonPay.Pay, m_payAttr.getMaxLevel() - GameHelper.getLevel (m_payAttr));
     
    }

    string[] SwitchArgs()
    {
        // Picks the upgrade tier from the current level. Below the evolution cap it evolves, and
        // from that cap up to below the super-evolution cap it super-evolves; otherwise it
        // quick-upgrades. With caps 5 and 10, level 3 evolves, level 5 super-evolves and level 10
        // quick-upgrades. OnClickUpgrade repeats these tests, so the two must stay in step.
        var upgrade = m_payAttr as ICommonPay;
        string[] args = new string[2];
        if (GameHelper.getLevel (m_payAttr) <= upgrade.getEvolutionMaxLevel () - 1) {
            args [0] = upgrade.getPayConfigIDEvolution ().ToString ();
            args [1] = m_strEvolution;
		} else if (GameHelper.getLevel (m_payAttr) <= upgrade.getSuperEvolutionMaxLevel () - 1 && GameHelper.getLevel (m_payAttr) > upgrade.getEvolutionMaxLevel () - 1) {
            args [0] = upgrade.getPayConfigIDSuperEvolution ().ToString ();
            args [1] = m_strSupEvolution;
        } else {
            args [0] = m_payAttr.getPayConfigIDQuickUpgrade ().ToString ();
            args [1] = m_strQuickUpGrade;
        }

        return args;
    }

    public void OnClickPreviousModel()
    {
       var tmpcurrCount = RoleManager.instance.getRoleCount();
		// Steps back through 1-based indices with wraparound: with 5 roles, 1 goes to 5 and 3 goes
		// to 2. Refresh(false) keeps this new index instead of re-picking it.
		m_showIndex = (m_showIndex - 2 + tmpcurrCount) % tmpcurrCount + 1;
        MusicManager.instance.PlayChangePage();

        Refresh(false);
    }

	public void OnClickNextModel()
	{
        var tmpcurrCount = RoleManager.instance.getRoleCount();
        // Steps forward with wraparound: with 5 roles, 5 goes to 1 and 2 goes to 3.
        m_showIndex = (m_showIndex) % tmpcurrCount + 1;
        MusicManager.instance.PlayChangePage();

        Refresh(false);

    }

    public void OnClickSkinUnlock()
    {
       // Charges for the gold skin of the shown role, only while that skin is not owned.
       var skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex ((m_payAttr as RoleAttr).showIndex);
		if (!skin.isGet()) {
			GameHelper.dealPay (skin, DealReason.Unlock, PayPosCustom.Custom_ModelLevelShow);
		}
	}

    public void OnClickUnlock()
    {
        if (!m_payAttr.isGet())
        {
          GameHelper.dealPay (m_payAttr, DealReason.Unlock, PayPosCustom.Custom_ModelLevelShow);
        }
    }

    public void OnClickUpgrade()
    {
        // Upgrading needs at least one of the item, and at or above max level only a tip is shown.
        if (m_payItem.Count > 0)
        {
            if (m_payAttr.getMaxLevel() <= m_payItem.Level)
            {
                UIManager.instance.showAlertTip(m_payItem.name + "已满级!");
                return;
            }
            // Uses the same tier tests as SwitchArgs. Evolution and super evolution also pass
            // their pay config ID and that tier's level cap.
            var upgrade = m_payAttr as ICommonPay;
			if (GameHelper.getLevel (m_payAttr) <= upgrade.getEvolutionMaxLevel () - 1) {
				GameHelper.dealPay (m_payAttr, DealReason.Evolution, PayPosCustom.Custom_ModelLevelShow, upgrade.getPayConfigIDEvolution (), upgrade.getEvolutionMaxLevel());
			} else if (GameHelper.getLevel (m_payAttr) <= upgrade.getSuperEvolutionMaxLevel () - 1 && GameHelper.getLevel (m_payAttr) > upgrade.getEvolutionMaxLevel () - 1) {
				GameHelper.dealPay (m_payAttr, DealReason.SuperEvolution, PayPosCustom.Custom_ModelLevelShow, upgrade.getPayConfigIDSuperEvolution (), upgrade.getSuperEvolutionMaxLevel());
            } else {
				GameHelper.dealPay (m_payAttr, DealReason.QuickUpgrade, PayPosCustom.Custom_ModelLevelShow);
			}
        }
    }

    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        // Ignored while the panel is not enabled.
        bool onEnable = GameHelper.isOnEnable(this);
        if (!onEnable)
            return;
        ItemUpgradeEvent equimentEvt = (ItemUpgradeEvent)evt;
        Item item = ItemManager.instance.GetItem(equimentEvt.itemId);
        // Any event during a weapon showcase, or any event for a skin item, refreshes everything
        // including the models. An event for the shown item itself refreshes only texts and
        // buttons. Both branches then play the upgrade effect and animation.
        if (m_payItem.tag == "equipment" || item.tag == "skin")
        {
            Refresh(false);
            this.m_model.PlayRoleUpgradeEffect();
            this.m_model.playUpgradeAnimation();
        }
        else if ((int)equimentEvt.itemId == m_payItem.itemId)
        {
            Refresh(false,false);
            this.m_model.PlayRoleUpgradeEffect();
            this.m_model.playUpgradeAnimation();
        }

    }


    void SaveRoleUIData()
    {
        // Makes the shown item the current role and saves the game data before the battle starts.
        RoleManager.instance.ICurrentID = m_payAttr.Iitem.itemId;
        DataController.instance.SaveGameData();
    }
    private bool CheckRoleModel(int mCurRoleID)
    {
        var tmpItem = ItemManager.instance.GetItem(mCurRoleID);
        var roleAttr = RoleManager.instance.getRoleAttr(mCurRoleID);

        // Only role items are checked. A role with no model in the player model helper gets a
        // notice and blocks the start.
        if (tmpItem.tag == "role" && !GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.S_Player).HasModel(roleAttr.itemID))
        {
            HowinLog.Error("提示下载人物");
            NoticeUI.Show(tmpItem.name + "还未到场，是否通知" + tmpItem.name + "参加?", OnConfirmDownloadRoleCallBack);
            return false;
        }
        return true;
    }

    private void OnConfirmDownloadRoleCallBack(bool result)
    {
        if (result)
        {
        }
    }

    public void OnClickStartGame()
    {
        HowinLog.Error("ModelLevelMapShowPanel0");
        checkRoleAvailable(callback_OnStartGame);
        HowinLog.Error("ModelLevelMapShowPanel10");
    }

    public void checkRoleAvailable(CallBack_Void call)
    {
        // Showcases other than role start the game at once, with no ownership check.
        if (m_ShowCustom != PayPosCustom.Custom_RoleShow)
        {
            call.Invoke();
			return;
        }

        switch (m_showIndex)
        {
            case (int)ItemID.FIRELIGHT:
                break;
            case (int)ItemID.WU:
                break;
            // m_showIndex 0, the value OnDisablef sets, only logs and never calls call.
            case 0:
                HowinLog.Log("人物大礼包");
                return;
        }

        // An unowned role gets a quick-buy prompt priced in money when the pay config is
        // money-only, otherwise in coins, otherwise in diamonds. No prompt appears when both the
        // coin and diamond prices are 0. In every unowned case call is not invoked here; the
        // prompt's answer goes to callback_buyRole.
        if (!m_payAttr.isGet())
        {
            PayConfigItem pay = PayConfigManager.getPayConfig(m_payAttr.getPayConfigIDUnlock());
            if (GameHelper.isOnlyMoney(pay))
            {
                UIQuickToBuyView.Show("提 示",
                                      "当前角色未购买是否花费" +
                                      pay.priceInMoney +
                                      "元购买？", m_payAttr.Iitem.spriteName, "购 买", null, callback_buyRole);

            }
            else
            {
                var item = ItemManager.instance.GetItem(ItemID.COIN);

                var item2 = ItemManager.instance.GetItem(ItemID.DIAMOND);

                if (pay.priceInCoin != 0)
                {
                    UIQuickToBuyView.Show("提 示",
                                          "您当前角色未购买,是否立即花费" +
                                          pay.priceInCoin +
										  item.name + "购买?", m_payAttr.Iitem.spriteName, "好 的", null, callback_buyRole);
                }
                else if (pay.priceInDiamond != 0)
                {
                    UIQuickToBuyView.Show("提 示",
                                          "您当前角色未购买,是否立即花费" +
                                          pay.priceInDiamond +
										  item2.name	+ "购买?", m_payAttr.Iitem.spriteName, "好 的", null, callback_buyRole);
                }
            }
            return;
        }

        // An owned role must also have its model before its ID is saved and call runs.
        if (!CheckRoleModel(m_payItem.itemId))
        {
            return;
        }

        SaveRoleUIData();

        call.Invoke();
    }

    private void callback_buyRole(bool isOK)
    {
        // Does nothing once the role is owned. On OK it pays for the unlock and hides the prompt
        // only if the purchase succeeds. On cancel it picks a random owned role's index, so the
        // owned list must not be empty, then refreshes without rebuilding the model.
        if (m_payAttr.isGet()) return;
        if (isOK)
        {
            GameHelper.dealPay (m_payAttr, DealReason.Unlock, PayPosCustom.Custom_QuickBuyRole, delegate(bool purchased) {
				if(purchased)
                UIQuickToBuyView.Hide();

            });
        }
        else
        {
            var list = GameHelper.getListAvailableIsGet(RoleManager.instance);
            m_showIndex = (list[UnityEngine.Random.Range(0, list.Count)] as RoleAttr).showIndex;
            Refresh(true, false);
            UIQuickToBuyView.Hide();
        }
    }

    private void RefreshTitle(int level)
    {
        // The title shows only below level 500, and the button text follows the same test as
        // isEnableClick.
        m_title.SetActive(level < 500);
        m_tileLevel.text = string.Format(m_stringLevelFormat, level);
        m_textLab.text = isEnableClick() ? "开始战斗" : "暂未开启";
    }

    private void callback_OnStartGame()
    {
        callback_startGame();
    }


    bool isEnableClick()
    {
        // A level is open when the LEVEL item count is at least level - 1 (level 12 needs 11), or
        // from level 500 up.
        return ItemManager.instance.GetItem(ItemID.LEVEL).Count >= level - 1||level >=500;
    }

    public void callback_startGame()
    {
        // Hides the map and closes the panel before handing the level data to the game. OnClose
        // leaves message intact, and setGameDataToGame still reads it.
        if (isEnableClick())
        {
            HowinLog.Error("ModelLevelMapShowPanel1");
            LevelMapUI.Hide();
            HowinLog.Error("ModelLevelMapShowPanel2");
            OnClose();
            HowinLog.Error("ModelLevelMapShowPanel3");
            setGameDataToGame();
            HowinLog.Error("ModelLevelMapShowPanel4");
        }
        else
        {
            UIManager.instance.showAlertTip("该关卡尚未开启!");
        }
    }

    void setGameDataToGame()
    {
        GameDataManager.setVal(G_DataType.BATTLE_TYPE, 1);
        HowinLog.Error("setGameDataToGame0");
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        HowinLog.Error("setGameDataToGame1");
        GameDataManager.setVal(G_DataType.MODEL_LEVEL_ID, message.id);
        HowinLog.Error("setGameDataToGame2");

        // The callback given to Show runs only here, after the battle type and level ID have been
        // set.
        if(s_CallBack != null)
            s_CallBack.Invoke();
        HowinLog.Error("setGameDataToGame3");

        AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "开始冒险按钮", "");
        HowinLog.Error("setGameDataToGame4");
    }

    public void OnClose()
    {
        // Returns the panel to the pool, resets it through OnDisablef and shows the map stars that
        // init hid.
        GameHelper.HidePanelPoor(UIManager.instance, Name,false);
        OnDisablef();
        LevelMapUI.instance.setStarVisible(true);
    }



    /// <summary>
    /// Cancel goes through the same OnClose path.
    /// </summary>
    public override void Cancel()
    {
         OnClose();
    }

    /// <summary>
    /// 1-based index into the role, wing, skin or pet lists; OnDisablef sets it to 0 on close.
    /// </summary>
    int m_showIndex = 1;
	int level = 0;
	/// <summary>
	/// Weapon item ID that the cached equipment in _payAttr was loaded for.
	/// </summary>
	int m_modelID=1;
    void OnDisablef()
    {
		// Resets the index and sets m_oldShowCustom to -1, which the reload checks in m_payAttr
		// compare against. It also zeroes the scale so the next PlayAction grows from nothing.
		m_showIndex = 0;
		m_oldShowCustom = (PayPosCustom)(-1);
        m_Panel.transform.localScale = Vector3.zero;
    }

    public void OnDestroy()
    {
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The listener is added here and removed in OnDisable, so upgrade events only reach an
        // enabled panel.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    IPayData _payAttr ;
	/// <summary>
	/// Item behind the current pay data; each read goes through m_payAttr.
	/// </summary>
	Item m_payItem
	{
		get
		{
			return m_payAttr.Iitem;
		}
	}
    /// <summary>
    /// Resolves the shown pay data from m_ShowCustom and m_showIndex, reusing _payAttr unless a
    /// check fails. Weapons reload when the role's weapon item ID differs from m_modelID, and pets
    /// and the default case reload when showIndex differs. Role, wing and skin reload when _payAttr
    /// is null or m_ShowCustom differs from m_oldShowCustom, which only OnDisablef assigns.
    /// </summary>
    IPayData m_payAttr
    {
        get
        {
            switch (m_ShowCustom)
            {
                case PayPosCustom.Custom_EquipmentShow:
                    {
                        var curRoleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
                        var equimentitemID = curRoleAttr.getCurWeaponItemID();

                        if (_payAttr == null || m_modelID != equimentitemID||m_ShowCustom != m_oldShowCustom)
                        {
							m_modelID = equimentitemID;
                            _payAttr = EquipmentManage.instance.getEquipmentByItemID(equimentitemID);
                        }
                    }
                    break;
				case PayPosCustom.Custom_WingShow:
					{
						if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
						{
							_payAttr = WingManger.instance.getWingAttrsByItemIDByIndex(m_showIndex);
						}
					}
					break;
                case PayPosCustom.Custom_PetShow:
                    {
                        if (_payAttr == null || (_payAttr as PetAnimalConfigs).showIndex != m_showIndex)
                        {
                            _payAttr = PetManger.instance.getPetAttrsByItemIDByIndex(m_showIndex);
                        }
                    }
                    break;
                case PayPosCustom.Custom_RoleShow:
                    {
                        if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
                        {
                            _payAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
                        }
                    }
                    break;
				case PayPosCustom.Custom_SkinShow:
					{
						if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
						{
							_payAttr = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(m_showIndex);
						}
					}
					break;
                default:
                    {
                        if (_payAttr == null || (_payAttr as RoleAttr).showIndex != m_showIndex)
                        {
                            _payAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
                        }
                    }
                    break;
            }
            return _payAttr;
        }
    }
}
