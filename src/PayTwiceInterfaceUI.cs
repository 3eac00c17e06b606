/*
 * Drives the second-purchase panel, where one purchasable target (a role's weapon, a wing, a pet,
 * a golden skin or the role itself) is shown with its preview scene, 3D model, attribute block and
 * unlock or upgrade pay buttons. The target is picked by the m_showCustom category plus the
 * 1-based m_payIndex. The m_payAttr getter lazily reloads its config from the matching manager
 * whenever either of these changes. Show, or the event and click handlers, change the category or
 * index and then call Refresh, which rebuilds attributes, model, page dots and buttons from that
 * one config. Item upgrade and count events re-run the same refresh while the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 二次付费界面
/// </summary>
public class PayTwiceInterfaceUI : IptvPanel
{
    public static PayTwiceInterfaceUI instance;
    public const string c_name = "PayTwiceInterfaceUI";

    /// <summary>
    /// 英雄描述文本
    /// </summary>
    public Text m_labelRoleDescription;

    /// <summary>
    /// 角色品阶精灵
    /// </summary>
    public Image m_labelGradeSprite;
    /// <summary>
    /// 1-based position of the shown entry; 1 is subtracted wherever it feeds preview scenes, the
    /// page dots or the particle position list.
    /// </summary>
    private int m_payIndex = 1;
    /// <summary>
    /// Weapon item ID that _payAttr was loaded for; the weapon branch of m_payAttr compares against
    /// it to detect a changed weapon.
    /// </summary>
    private int m_modelID = 1;

    /// <summary>
    /// Cached config behind m_payAttr; only that getter assigns it.
    /// </summary>
    private IPayData _payAttr;

    private Item m_payItem { get { return m_payAttr.Iitem; } }

    /// <summary>
    /// Returns the config for the current category and index, reloading the cache only when it is
    /// null, the category differs from m_oldShowCustom, or the shown entry no longer matches. In
    /// each reload test the null check comes first, so the cast after it never runs on a null
    /// cache.
    /// </summary>
    private IPayData m_payAttr
    {
        get
        {
            switch (m_showCustom)
            {
                //武器
                case PayPosCustom.Main_WHBtn:
                    // Weapons are keyed by the weapon the role at m_payIndex currently holds, not
                    // by a weapon index, so upgrading that weapon changes the key and forces a
                    // reload.
                    int modelID = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_payIndex).getCurWeaponItemID();

                    if (_payAttr == null || m_showCustom != m_oldShowCustom || modelID != m_modelID)
                    {
                        m_oldShowCustom = m_showCustom;
                        m_modelID = modelID;
                        _payAttr = EquipmentManage.instance.getEquipmentByItemID(modelID);
                    }
                    break;
                //翅膀
                case PayPosCustom.Main_WarWingBtn:
                    if (_payAttr == null || m_showCustom != m_oldShowCustom || (_payAttr as WingConfig).showIndex != m_payIndex)
                    {
                        m_oldShowCustom = m_showCustom;
                        _payAttr = WingManger.instance.getWingAttrsByItemIDByIndex(m_payIndex);
                    }
                    break;
                //宠物
                case PayPosCustom.Main_PetUpgradeBtn:
                    if (_payAttr == null || m_showCustom != m_oldShowCustom || (_payAttr as PetAnimalConfigs).showIndex != m_payIndex)
                    {
                        m_oldShowCustom = m_showCustom;
                        _payAttr = PetManger.instance.getPetAttrsByItemIDByIndex(m_payIndex);
                    }
                    break;
                //皮肤
                case PayPosCustom.Main_SkinBtn:
                    if (_payAttr == null || m_showCustom != m_oldShowCustom || (_payAttr as GoldenSkinConfig).showIndex != m_payIndex)
                    {
                        m_oldShowCustom = m_showCustom;
                        _payAttr = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(m_payIndex);
                    }
                    break;
                // Any category not listed above, including Main_ExperienceBtn, falls back to role
                // configs.
                default:
                    if (_payAttr == null || m_showCustom != m_oldShowCustom || (_payAttr as RoleAttr).showIndex != m_payIndex)
                    {
                        m_oldShowCustom = m_showCustom;
                        _payAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_payIndex);
                    }
                    break;
            }
            return _payAttr;
        }
    }
    private UIModelShow m_model { get { return UIModelShow.instance; } }

    /// <summary>
    /// 二次界面按钮1 特效解锁及升阶
    /// </summary>
    public GameObject m_objectMsgUnlock;
    public ButtonPayConfig m_buttonMsgUnlock;
    public GameObject m_objectMsgQuickUpgrade;
    public ButtonPayConfig m_buttonMsgQuickUpgrade;

    /// <summary>
    /// 二次界面按钮2
    /// </summary>
    public GameObject m_objectUnlock;
    public ButtonPayConfig m_buttonUnlock;
    public GameObject m_objectQuickUpgrade;
    public ButtonPayConfig m_buttonQuickUpgrade;

    public string m_stringUnlock;
    public string m_stringQuickUpgrade;
    public string m_stringMax;
    public string m_stringUpgrade;
    public string m_stringEvolution;
    public string m_stringSuperEvolution;

    public List<Image> m_redPoints;
    public PayTwiceAttribute m_payTwiceAttribute;

    public PayPosCustom m_showCustom;

    public List<PayTwiceBtn> m_payTwiceBtn;

    /// <summary>
    /// Ensures the model-show panel exists before this one is shown, and init must run before
    /// OnEnablef because OnEnablef relies on the chosen category.
    /// </summary>
    public static void Show(PayPosCustom payPosCustom, bool isShowUnlock = true)
    {
        UIModelShow.Show();
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);

        instance.init(payPosCustom, isShowUnlock);

        instance.OnEnablef();
    }


    /// <summary>
    /// 小视频按钮
    /// </summary>
    public GameObject m_smallVideo;

    /// <summary>
    /// 无视频按钮
    /// </summary>
    public GameObject m_noneVideo;

    /// <summary>
    /// When ad type 1 is available, the video button is shown and swaps parent and local position
    /// with the package button. Otherwise only the video button is hidden.
    /// </summary>
    public void Awake()
    {
        instance = this;

        if (GameHelper.HasAdType(1))
        {
            m_objectVideo.SetActive(true);
            var posV = m_objectVideo.transform.localPosition;
            var posP = m_objectPackage.transform.localPosition;

            var pV = m_objectVideo.transform.parent;

            m_objectVideo.transform.parent = m_objectPackage.transform.parent;
            m_objectVideo.transform.localPosition = posP;

            m_objectPackage.transform.parent = pV;
            m_objectPackage.transform.localPosition = posV;
        }
        else 
            m_objectVideo.SetActive(false);
    }


    private RoleAttr _role;
    private int _cfId;

    /// <summary>
    /// Uses the requested category only while the current weapon's step level is below 2. From
    /// level 2 up, it picks one of weapon, wing, pet or, when golden skins are enabled, skin at
    /// random. Random.Range with ints excludes the upper bound, so every entry in the list can be
    /// chosen.
    /// </summary>
    private void init(PayPosCustom payPosCustom, bool isShowUnlock = true)
    {
        _role = GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr;
        var equip = EquipmentManage.instance.getEquipmentByItemID(_role.getCurWeaponItemID());
        _cfId = equip.getWeaponStepLv();
        if (_cfId < 2)
        {
            m_showCustom = payPosCustom;
        }
        else
        {
            List<PayPosCustom> customs = new List<PayPosCustom>();
            customs.Add(PayPosCustom.Main_WHBtn);
            customs.Add(PayPosCustom.Main_WarWingBtn);
            customs.Add(PayPosCustom.Main_PetUpgradeBtn);
            if (GoldenSkinManger.s_isShowGoldSkin) customs.Add(PayPosCustom.Main_SkinBtn);
            m_showCustom = customs[UnityEngine.Random.Range(0, customs.Count)];
        }

        // The weapon category also plays the full-screen weapon transition on top of this panel.
        if (m_showCustom == PayPosCustom.Main_WHBtn) TransitionsPanel.Show();
        RefreshSmallVideo(false);
        Refresh();
    }

    /// <summary>
    /// With isChange false, it first resets m_payIndex from the current role, or for pets from
    /// getPetIndex. With true, it keeps the index the user is browsing. Only for weapons does it
    /// also re-read the step level from the shown config. The skin branch reuses the weapon preview
    /// with its last flag set.
    /// </summary>
    private void RefreshSmallVideo(bool isChange = false)
    {
        if (m_showCustom == PayPosCustom.Main_WHBtn)
        {
            if (isChange) _cfId = (m_payAttr as EquipmentConfig).getWeaponStepLv();
            if (!isChange) m_payIndex = _role.showIndex;
            LTUIInterface.instance.PreviewScenes_initWeapon(m_payIndex - 1, _cfId, true, false);
            LTUIInterface.instance.PreviewScenes_SetLoop(true);
        }
        else if (m_showCustom == PayPosCustom.Main_PetUpgradeBtn)
        {
            if (!isChange) m_payIndex = getPetIndex();
            LTUIInterface.instance.PreviewScenes_initPet(m_payIndex - 1, (m_payAttr as PetAnimalConfigs).skillID);
        }
        else if (m_showCustom == PayPosCustom.Main_WarWingBtn)
        {
            if (!isChange) m_payIndex = _role.showIndex;
            LTUIInterface.instance.PreviewScenes_initRole(m_payIndex - 1, _cfId, true, _role.cameraSkillID, false);
        }
        else if (m_showCustom == PayPosCustom.Main_SkinBtn)
        {
            if (!isChange) m_payIndex = _role.showIndex;
            LTUIInterface.instance.PreviewScenes_initWeapon(m_payIndex - 1, _cfId, true, true);
            LTUIInterface.instance.PreviewScenes_SetLoop(true);
        }
    }

    /// <summary>
    /// Order matters: attributes and model use m_payAttr, then the buttons are activated by
    /// ownership, and only afterwards does HidePushButtons get to hide any of them. Passing false
    /// keeps the current 3D model, as the upgrade event does for non-equipment items.
    /// </summary>
    private void Refresh(bool isModel = true)
    {
        RefreshAttrInfo();
        if (isModel) RepeatRefreshRoleModel();
        RefreshNodes();
        RefreshPayButton();
        DataController.instance.HidePushButtons(m_objectQuickUpgrade, m_objectMsgQuickUpgrade, m_objectUnlock, m_objectMsgUnlock);
        m_paricletWeapon.SetActive(false);
    }
    /// <summary>
    /// 刷新武器属性信息
    /// </summary>
    private void RefreshAttrInfo()
    {
        // Both the attribute block and every tab button receive the same category so they stay in
        // step.
        m_payTwiceAttribute.Init(m_payAttr, m_showCustom);

        foreach (var item in m_payTwiceBtn)
        {
            item.Init(m_showCustom);
        }
    }
    /// <summary>
    /// 钻石提示
    /// </summary>
    public GameObject m_objectDiamondeTips;
    /// <summary>
    /// Shows the diamond tip once item 1150 has a count of at least 3.
    /// </summary>
    private void RefreshDiamiondTips()
    {
        m_objectDiamondeTips.SetActive(ItemManager.instance.GetItem(1150).Count >= 3);
    }



    public List<PosInfo> m_paricletWeaponPos;
    public GameObject m_paricletWeapon;

    public List<UIHelper> m_listAnimator;

    public UIPositionPoint m_postionPoint;
    private void RefreshNodes()
    {
        // Gives the page-dot widget the 0-based position and the total role count.
        m_postionPoint.init(m_payIndex - 1, RoleManager.instance.getRoleCount());
    }

    private void RefreshAnimation()
    {
        foreach (var item in m_listAnimator)
        {
            item.ExecuteEvent();
        }
    }


    /// <summary>
    /// Activates the effect, then places it using the m_payIndex-1 entry of the position list. If
    /// the list is empty, the effect stays active at its old transform. Children are fetched
    /// including inactive ones so every particle system restarts.
    /// </summary>
    public void PlayParticleWeapon()
    {
        m_paricletWeapon.SetActive(true);
        if (m_paricletWeaponPos.Count == 0) return;
        var item = m_paricletWeaponPos[m_payIndex - 1];
        m_paricletWeapon.transform.localPosition = item.pos;
        m_paricletWeapon.transform.localEulerAngles = item.rotate;
        m_paricletWeapon.transform.localScale = Vector3.one * item.size;
        HowinLog.Log("localScale", m_paricletWeapon.transform.localScale, m_payIndex);
        var particleConfig = m_paricletWeapon.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particleConfig.Length; i++)
        {
            particleConfig[i].Play();
        }
    }


    public List<TweenPop> m_listPopEnable;

    public TweenPosition m_tweenPositionEnable;
    public GameObject m_objectPackageLusky;
    public GameObject m_objectPackageNanazi;

    public Text m_bloodValue;
    public Text m_attackValue;
    public Text m_defenseValue;

    public List<DOTweenAnimation> m_doTweenAni;

    /// <summary>
    /// Random.Range with ints returns 0..Count-1, so exactly one red point stays enabled. An empty
    /// list enables none.
    /// </summary>
    private void RandomRedPoint()
    {
        int index = Random.Range(0, m_redPoints.Count);

        for (int i = 0; i < m_redPoints.Count; i++)
        {
            if (index == i)
                m_redPoints[i].enabled = true;
            else
                m_redPoints[i].enabled = false;
        }
    }

    /// <summary>
    /// 刷新购买按钮
    /// </summary>
    private void RefreshPayButton()
    {
        // Ownership decides which pair shows: upgrade buttons when the config is owned, unlock
        // buttons when it is not.
        m_objectQuickUpgrade.SetActive(m_payAttr.isGet());
        m_objectMsgQuickUpgrade.SetActive(m_payAttr.isGet());
        m_objectUnlock.SetActive(!m_payAttr.isGet());
        m_objectMsgUnlock.SetActive(!m_payAttr.isGet());

        RefreshButton();
    }

    private void RefreshButton()
    {
        // Chooses the unlock label by item tag. The wing tag gets its own word, and the skin tag
        // then overrides everything, so skins always read as super-evolution.
        m_stringUnlock = (m_payItem.tag == "wing") ? "觉醒" : "购买";
        if (m_payItem.tag == "skin") m_stringUnlock = "超级进化";
        // The predicates capture m_payAttr, not its current value, so they read whatever config is
        // shown when the button evaluates them.
        m_buttonUnlock.init(m_payAttr.getPayConfigIDUnlock(), () =>
        {
            return !m_payAttr.isGet();
        }, m_stringUnlock);
        m_buttonMsgUnlock.init(m_payAttr.getPayConfigIDUnlock(), () =>
        {
            return !m_payAttr.isGet();
        }, m_stringUnlock);
        // The three slots are the pay config ID, the label and the currency enum as an int, which
        // are parsed back just below.
        string[] strings = SwitchArgs();
        int quickUpgradeId = int.Parse(strings[0]);
        string text = strings[1];
        TypeButtonPay typeButtonPay = (TypeButtonPay)int.Parse(strings[2]);
        m_buttonQuickUpgrade.init(quickUpgradeId, () =>
        {
            return !GameHelper.isMaxLevel(m_payAttr);
        }, text, m_stringMax, typeButtonPay, m_payAttr.getMaxLevel() - GameHelper.getLevel(m_payAttr));
        m_buttonMsgQuickUpgrade.init(quickUpgradeId, () =>
        {
            return !GameHelper.isMaxLevel(m_payAttr);
        }, text, m_stringMax, typeButtonPay, m_payAttr.getMaxLevel() - GameHelper.getLevel(m_payAttr));
    }

    /// <summary>
    /// Picks the upgrade offer by current level. With evolution max 10 and super-evolution max 20,
    /// levels up to 9 get evolution in diamonds, levels 10 to 19 get super-evolution in yellow
    /// rubies, and 20 and above get the plain quick upgrade in coins. OnClickQuickUpgrade uses the
    /// same level bands, so the button and the click agree.
    /// </summary>
    string[] SwitchArgs()
    {
        ICommonPay common = m_payAttr as ICommonPay;
        string[] strings = new string[3];
        if (GameHelper.getLevel(m_payAttr) <= common.getEvolutionMaxLevel() - 1)
        {
            strings[0] = common.getPayConfigIDEvolution().ToString();
            strings[1] = m_stringEvolution;
            strings[2] = ((int)NumericalType.Diamond).ToString();
        }
        else if (GameHelper.getLevel(m_payAttr) <= common.getSuperEvolutionMaxLevel() - 1 && GameHelper.getLevel(m_payAttr) > common.getEvolutionMaxLevel() - 1)
        {
            strings[0] = common.getPayConfigIDSuperEvolution().ToString();
            strings[1] = m_stringSuperEvolution;
            strings[2] = ((int)NumericalType.YellowRubi).ToString();
        }
        else
        {
            strings[0] = m_payAttr.getPayConfigIDQuickUpgrade().ToString();
            strings[1] = m_stringQuickUpgrade;
            strings[2] = ((int)NumericalType.Coin).ToString();
        }
        return strings;
    }

    /// <summary>
    /// Restarts the intro tweens, shows the preview scene, and slides the model panel aside. The
    /// package button is shown only while the weapon package item is not owned.
    /// </summary>
    public void OnEnablef()
    {
        foreach (var item in m_doTweenAni)
        {
            item.DORestart();
        }

        LTUIInterface.instance.PreviewScenes_Show(true);
        OnMoveView();

        m_objectPackage.SetActive(!GameHelper.getDataByItemID(PackageManager.instance, (int)(ItemID.XRK_WeaponPackage)).isGet());
    }

    public void OncClickPackage()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, PageID.换武器界面.ToString(), ButtonID.换武器界面_超强铠甲按钮 + m_showCustom.ToString());
        // Only a successful result reloads the model and hides the package button; a cancelled
        // result changes nothing.
        UIPackageCompanion.Show(PayPosCustom.Main_ExperienceBtn, (b) =>
        {
            if (!b) return;
            RefreshModel();
            m_objectPackage.SetActive(false);
        });
    }

    /// <summary>
    /// Jumps back to the current role's index, then refreshes with isChange true so
    /// RefreshSmallVideo keeps that index.
    /// </summary>
    private void RefreshModel()
    {
        var role = GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr;
        m_payIndex = role.showIndex;
        RefreshSmallVideo(true);
        Refresh();
    }

    public float m_moveModelShowPos;
    public float m_delay;
    private GameObject objectShow;
    private Vector3 m_modeShowPos;
    private Tweener tw;

    /// <summary>
    /// Remembers the model panel's start position so OnDisablef can tween it back. It must
    /// therefore run before OnDisablef, which reads objectShow.
    /// </summary>
    private void OnMoveView()
    {
        objectShow = UIManager.instance.GetPanel("UIModelShow");
        m_modeShowPos = objectShow.transform.localPosition;
        var pos = new Vector3(m_modeShowPos.x + m_moveModelShowPos, m_modeShowPos.y);
        tw = objectShow.transform.DOLocalMove(pos, m_delay);
    }

    public void OnDisablef()
    {
        LTUIInterface.instance.PreviewScenes_Show(false);
        objectShow.transform.DOLocalMove(m_modeShowPos, m_delay);

    }

    public void OnDestroy()
    {
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // These listeners are added on every enable and removed in OnDisable, so each is
        // registered once while the panel is active.
        GameEventDispatcher.addListener(EventEnum.ItemUpgradeEvent.ToString(), OnItemUpgradeEvent);
        GameEventDispatcher.addListener(EventEnum.ItemCountChangeEvent.ToString(), OnItemCountChangeEvent);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener(EventEnum.ItemUpgradeEvent.ToString(), OnItemUpgradeEvent);
        GameEventDispatcher.removeListener(EventEnum.ItemCountChangeEvent.ToString(), OnItemCountChangeEvent);
    }

    /// <summary>
    /// Only items tagged as a package trigger a reload; every other count change is ignored.
    /// </summary>
    private void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        if (!GameHelper.isOnEnable(this)) return;
        ItemCountChangeEvent e = evt as ItemCountChangeEvent;
        var item = ItemManager.instance.GetItem(e.itemId);

        if (item.tag == "package")
        {
            RefreshModel();
        }
    }

    /// <summary>
    /// For equipment, any upgrade event refreshes everything, including the model. For other tags,
    /// it refreshes only when the upgraded item is the one shown, and it keeps the current model.
    /// Both paths then rebuild the preview without moving the index and play the upgrade effects.
    /// </summary>
    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        if (!GameHelper.isOnEnable(this)) return;
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        if (m_payItem.tag == "equipment")
        {
            Refresh();
            RefreshSmallVideo(true);
            m_model.PlayRoleUpgradeEffect();
            m_model.playUpgradeAnimation();
        }
        else
            if ((int)e.itemId == m_payItem.itemId)
        {
            Refresh(false);
            RefreshSmallVideo(true);
            m_model.PlayRoleUpgradeEffect();
            m_model.playUpgradeAnimation();
        }
    }

    /// <summary>
    /// Hands the browsed index to the main UI before sliding the model panel back.
    /// </summary>
    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        MainUI.Show(true, true, m_payIndex);
        OnDisablef();
    }
    public override void Cancel()
    {
        OnClose();
    }

    /// <summary>
    /// Steps back cyclically through 1..count. With count 5, index 1 gives (1+3)%5+1 = 5 and index
    /// 3 gives 6%5+1 = 2.
    /// </summary>
    public void OnClickPreviousModel()
    {
        int count = RoleManager.instance.getRoleCount();
        m_payIndex = (m_payIndex + count - 2) % count + 1;
        MusicManager.instance.PlayChangePage();
        Refresh();
    }

    /// <summary>
    /// Steps forward cyclically. With count 5, index 5 gives 5%5+1 = 1 and index 2 gives 3.
    /// </summary>
    public void OnClickNextModel()
    {
        int count = RoleManager.instance.getRoleCount();
        m_payIndex = m_payIndex % count + 1;
        MusicManager.instance.PlayChangePage();
        Refresh();
    }

    private int getPackageItemID()
    {
        return CallsManager.instance.getZXJPackage();
    }

    private bool isGetPackage()
    {
        return CallsManager.instance.isZXJPackage();
    }

    public GameObject m_objectVideo;
    public GameObject m_objectPackage;

    /// <summary>
    /// Index 0 shows the package item alone. Otherwise the current pet is shown beside the model,
    /// except when the shown item is itself a pet. Equipment is shown through the role's weapon
    /// model ID at m_payIndex rather than the equipment item.
    /// </summary>
    public void RepeatRefreshRoleModel()
    {
        if (m_payIndex == 0)
        {
            m_model.init(ItemManager.instance.GetItem(getPackageItemID()), null, false);
        }
        else
        {
            Item petItem = null;
            if (!GameHelper.isEmptyCurrent(PetManger.instance))
            {
                var cf = GameHelper.getDataCurrent(PetManger.instance);
                petItem = cf.Iitem;
            }

            if (m_payAttr.Iitem.tag == "pet") petItem = null;

            if (m_payAttr.Iitem.tag == "equipment")
            {
                int count = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_payIndex).weaponModelID;
                var item = ItemManager.instance.GetItem(count);
                m_model.init(item, petItem, true);
            }
            else
            {
                m_model.init(m_payAttr.Iitem, petItem, true);
            }
        }
    }

    public void OnClickStartGame()
    {
        startGame();
    }

    /// <summary>
    /// Marks the game as started and saves. It then restores the model panel's position, clears the
    /// model's children and hides the model show before opening the map.
    /// </summary>
    private void startGame()
    {
        GameDataManager.setVal(G_DataType.StartGame, 1);
        UIManager.instance.HidePanel(c_name);
        DataController.instance.SaveGameData();
        OnDisablef();
        m_model.m_model0.transform.DeleteAllChild();
        UIModelShow.Hide();
        UIMapManager.instance.ShowMap();
        AldeniaManager.instance.logSender.SendPageLog(false, "备战界面", "开始冒险按钮");
    }

    /// <summary>
    /// 点击底部按钮购买英雄，弹出礼包
    /// </summary>
    public void OnRightClickUnlock()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, PageID.换武器界面.ToString(), ButtonID.换武器界面_小视频按钮 + m_showCustom.ToString());
        if (!m_payAttr.isGet())
        {
            GameHelper.dealPay(m_payAttr, DealReason.BuyWeapon, PayPosCustom.Main_ExperienceBtn);
        }
    }

    /// <summary>
    /// 点击购买按钮，弹出礼包界面
    /// </summary>
    public void OnClickMidUnlock()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, PageID.换武器界面.ToString(), ButtonID.换武器界面_人物下方按钮 + m_showCustom.ToString());
        if (!m_payAttr.isGet())
        {
            GameHelper.dealPay(m_payAttr, DealReason.BuyWeapon, PayPosCustom.Main_ExperienceBtn);
        }
    }

    /// <summary>
    /// 点击快速升阶
    /// </summary>
    public void OnClickRightQuickUpgrade()
    {
        OnClickQuickUpgrade();
        AldeniaManager.instance.logSender.SendPageLog(false, PageID.换武器界面.ToString(), ButtonID.换武器界面_小视频按钮 + m_showCustom.ToString(), logStr);
    }
    /// <summary>
    /// 点击快速升阶
    /// </summary>
    public void OnClickMidQuickUpgrade()
    {
        OnClickQuickUpgrade();
        AldeniaManager.instance.logSender.SendPageLog(false, PageID.换武器界面.ToString(), ButtonID.换武器界面_人物下方按钮 + m_showCustom.ToString(), logStr);
    }



    /// <summary>
    /// An active promotion takes over the button; otherwise a video ad plays and grants the reward
    /// on success.
    /// </summary>
    public void OnClickVideo()
    {
        if (PromotionManager.instance != null
                    && PromotionManager.instance.CheckIsPromotion())
        {
            promotionBtn.OnBtnClick();
        }
        else
        {
            GameHelper.ShowDomobVideo(DomobVideoPosType.Domob_VideoAdPosH5, OnVideoSuccess);
        }
    }

    /// <summary>
    /// Adds 10 diamonds when the ad finishes.
    /// </summary>
    void OnVideoSuccess()
    {
        ItemManager.instance.AddItem(ItemID.NumericalType_Diamond, 10);
        UIManager.instance.showAlertTip("获得10钻石");
    }

    string logStr = "";

    //点击快速升阶
    private void OnClickQuickUpgrade()
    {
        if (m_payItem.Count > 0)
        {
            if (m_payAttr.getMaxLevel() <= m_payItem.Level)
            {
                UIManager.instance.showAlertTip(m_payItem.name + "已满级!");
                return;
            }
            ICommonPay common = m_payAttr as ICommonPay;
            if (GameHelper.getLevel(m_payAttr) <= common.getEvolutionMaxLevel() - 1)
            {
                logStr = "一键进化";
                GameHelper.dealPay(m_payAttr, DealReason.QuickEvolution, PayPosCustom.Main_ExperienceBtn, common.getPayConfigIDEvolution(), common.getEvolutionMaxLevel());
            }
            else if (GameHelper.getLevel(m_payAttr) <= common.getSuperEvolutionMaxLevel() - 1 && GameHelper.getLevel(m_payAttr) > common.getEvolutionMaxLevel() - 1)
            {
                logStr = "超级进化";
                GameHelper.dealPay(m_payAttr, DealReason.QuickSuperEvolution, PayPosCustom.Main_ExperienceBtn, common.getPayConfigIDSuperEvolution(), common.getSuperEvolutionMaxLevel());
            }
            else
            {
                logStr = "一键满级";
                GameHelper.dealPay(m_payAttr, DealReason.QuickUpgradeLevel, PayPosCustom.Main_ExperienceBtn);
            }
        }
    }

    public PromotionBtn promotionBtn;

    /// <summary>
    /// Previous category, used by m_payAttr to notice a category switch. It starts at -1, and the
    /// null cache forces the first load anyway.
    /// </summary>
    PayPosCustom m_oldShowCustom = (PayPosCustom)(-1);
    /// <summary>
    /// 换宠物
    /// </summary>
    public void OnClickPet()
    {
        HowinLog.Log("OnClickPet");
        m_oldShowCustom = m_showCustom;
        m_showCustom = PayPosCustom.Main_PetUpgradeBtn;
        m_payIndex = getPetIndex();
        Refresh();
    }

    /// <summary>
    /// Also writes m_payIndex as well as returning it. It uses the current pet's index if one is
    /// set, otherwise a random available-to-unlock pet, otherwise a random index in 1..petCount.
    /// </summary>
    private int getPetIndex()
    {
        if (!GameHelper.isEmptyCurrent(PetManger.instance))
        {
            var cf = GameHelper.getDataCurrent(PetManger.instance);
            m_payIndex = (cf as PetAnimalConfigs).showIndex;
        }
        else
        {
            var gfs = GameHelper.getListAvailableUnlock(PetManger.instance);
            if (gfs.Count > 0)
            {
                m_payIndex = (gfs[UnityEngine.Random.Range(0, gfs.Count)] as PetAnimalConfigs).showIndex;
            }
            else
            {
                m_payIndex = UnityEngine.Random.Range(0, PetManger.instance.getPetCount()) + 1;
            }
        }
        return m_payIndex;
    }

    /// <summary>
    /// 换武器
    /// </summary>
    public void OnClckWeapon()
    {
        HowinLog.Log("OnClickEquipment");
        m_oldShowCustom = m_showCustom;
        m_showCustom = PayPosCustom.Main_WHBtn;
        m_payIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
        Refresh();
    }

    /// <summary>
    /// 战翼
    /// </summary>
    public void OnClckWarWing()
    {
        HowinLog.Log("OnClckWarWing");
        m_oldShowCustom = m_showCustom;
        m_showCustom = PayPosCustom.Main_WarWingBtn;
        m_payIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
        Refresh();
    }
}
