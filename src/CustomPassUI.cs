/*
 * Shows a pooled, singleton Unity panel for one purchasable item kind: a weapon, wing, pet or role
 * with its skills, chosen by PayPosCustom. Show opens the panel, then init stores the kind, data
 * and show index, and Refresh hands off to a per-kind refresh that fills texts, toggles objects
 * and sets up ButtonPayConfig buttons. Nearly every member reads the current data through
 * m_payAttr, which reloads m_data from the matching manager whenever the show index or the
 * equipped weapon changes. Click handlers pay through GameHelper.dealPay and record values on
 * MissionOrderCensor. Item events received while enabled re-run the refresh, and OnClose restores
 * the moved transform and runs the callback.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton panel: Awake stores the live component in s_instance, and the static Show works
/// through that reference.
/// </summary>
public class CustomPassUI : IptvPanel
{
    public const string c_name = "CustomPassUI";
    /// <summary>
    /// Show dereferences instance straight after ShowPanelPoor, so Awake must have run on the panel
    /// object by then or the call throws.
    /// </summary>
    private static CustomPassUI s_instance;

    public static CustomPassUI instance
    {
        get { return s_instance; }
    }

    public Text m_modelLevel;
    public Text m_modelName;
    public GameObject m_unlockObj;
    public GameObject m_qucikUpgradeObj;
    public ButtonPayConfig m_buttonUnlock;
    public ButtonPayConfig m_buttonQuickUpgrade;
    /// <summary>
    /// These label strings are set in the inspector and passed as the text arguments of the various
    /// ButtonPayConfig.init calls below.
    /// </summary>
    public string m_stringQuickUpgrade;
    public string m_stringMax;
    public string m_stringUnlock;
    public string m_stringUpgrade;
    public string m_stringEvolution;
    public string m_stringSuperEvolution;
    /// <summary>
    /// OnEnablef restarts every tween in this list, so the entry animations replay each time Show
    /// is called.
    /// </summary>
    public List<DOTweenAnimation> m_listAnimator;
    /// <summary>
    /// Selects which branch m_payAttr, Refresh and the click handlers take. It is set only in init.
    /// </summary>
    private PayPosCustom m_payPos;
    /// <summary>
    /// Cache behind m_payAttr. It can be replaced on any read of that property, so keep no
    /// reference to an old value across a change of m_showIndex.
    /// </summary>
    private IPayData m_data;
    public UIModelHelper m_model;
    /// <summary>
    /// Holds the transform that init moves 1500 units down, together with its original position, so
    /// that OnClose can put it back.
    /// </summary>
    private Transform m_transUI;
    private Vector3 m_transPos;
    /// <summary>
    /// Item id of the weapon last loaded into m_data. m_payAttr compares it with the role's current
    /// weapon to detect an equipment change.
    /// </summary>
    int m_modelID = 1;
    /// <summary>
    /// One-based index of the shown role, pet or wing. The previous/next handlers wrap it within
    /// 1..count, and the preview scene receives it minus one.
    /// </summary>
    int m_showIndex = 1;
    /// <summary>
    /// Slot of the skill picked at random by RoleRefreshSkill. It keeps its value when no skill
    /// remains to unlock or upgrade.
    /// </summary>
    int m_skillIndex = 0;
    /// <summary>
    /// Page name sent as the source page with every button log. init sets it according to whether a
    /// transUI was supplied.
    /// </summary>
    string m_viewFront = "";
    /// <summary>
    /// Reads through m_payAttr, so merely reading it can reload m_data.
    /// </summary>
    private Item m_dataItem { get { return m_payAttr.Iitem; } }

    /// <summary>
    /// Re-validates the cache on every read. For weapons it asks the role at m_showIndex which
    /// weapon item it holds, and reloads the equipment config when that id differs from m_modelID.
    /// For the other kinds it compares the cached object's showIndex with m_showIndex. Changing
    /// m_showIndex is therefore enough to switch the data on the next read. Each branch casts
    /// m_data with "as", so m_data must be of the type that branch expects.
    /// </summary>
    private IPayData m_payAttr
    {
        get
        {


            switch (m_payPos)
            {
                case PayPosCustom.Weapon:
                    int modeId = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex).getCurWeaponItemID();
                    HowinLog.Log("modeId==", modeId);
                    // Example: if m_modelID is 5 and the role now reports 6, m_data is reloaded
                    // and m_modelID becomes 6. If both are 6, the cached config is returned
                    // unchanged.
                    if (m_data == null || modeId != m_modelID)
                    {
                        m_modelID = modeId;
                        m_data = EquipmentManage.instance.getEquipmentByItemID(modeId);
                    }
                    break;
                case PayPosCustom.Wing:
                    if (m_data == null || (m_data as WingConfig).showIndex != m_showIndex)
                    {
                        m_data = WingManger.instance.getWingAttrsByItemIDByIndex(m_showIndex);
                    }
                    break;
                case PayPosCustom.Pet:
                    if (m_data == null || (m_data as PetAnimalConfigs).showIndex != m_showIndex)
                    {

                        m_data = PetManger.instance.getPetAttrsByItemIDByIndex(m_showIndex);
                    }
                    break;
                case PayPosCustom.Skill:
                    if (m_data == null || (m_data as RoleAttr).showIndex != m_showIndex)
                    {
                        m_data = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
                    }
                    break;
                // Any other PayPosCustom value, such as NULL, is treated like Skill and loads the
                // role at m_showIndex.
                default:
                    if (m_data == null || (m_data as RoleAttr).showIndex != m_showIndex)
                    {
                        m_data = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
                    }
                    break;
            }
            return m_data;
        }
    }

    // Use this for initialization
    public void Awake()
    {
        // The most recently awakened instance becomes the one used by Show.
        s_instance = this;
    }
    /// <summary>
    /// This is not Unity's OnEnable, because the name differs. Show calls it after init, so the
    /// preview scene is turned on and the tweens restart on each open.
    /// </summary>
    private void OnEnablef()
    {
        LTUIInterface.instance.PreviewScenes_Show(true);
        foreach (DOTweenAnimation item in m_listAnimator)
        {
            item.DORestart();
        }
    }
    /// <summary>
    /// The steps must run in this order: the panel is shown, init loads the data and refreshes the
    /// UI, and then the preview and animations start. payPosFrom is passed on to every dealPay
    /// call, and callBack runs once in OnClose.
    /// </summary>
    public static void Show(PayPosCustom payPos, IPayData payData, PayPosCustom payPosFrom = PayPosCustom.NULL, CallBack_Void callBack = null, Transform transUI = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.init(payPos, payData, payPosFrom, callBack, transUI);
        instance.OnEnablef();
    }
    /// <summary>
    /// Despite the prefix, this is an instance field. OnClose invokes it if it is set.
    /// </summary>
    CallBack_Void s_callBack;
    private void init(PayPosCustom payPos, IPayData payData, PayPosCustom payPosFrom = PayPosCustom.NULL, CallBack_Void callBack = null, Transform transUI = null)
    {
        // RefreshRoleUI only appends skills while the list is shorter than the icon count. Without
        // this clear, a newly shown role would keep the previous role's skill configs.
        m_sKillList.Clear();
        s_callBack = callBack;
        m_skillIndex = 0;
        // A supplied transUI is pushed 1500 units down on y, and its original localPosition is
        // saved so OnClose can restore it. The source page name also depends on this branch.
        if (transUI != null)
        {
            m_viewFront = PageID.关卡详情界面.ToString();
            m_transUI = transUI;
            m_transPos = transUI.localPosition;
            transUI.localPosition = new Vector3(transUI.localPosition.x, transUI.localPosition.y - 1500, transUI.localPosition.z);
        }
        else
        m_viewFront = PageID.大地图界面.ToString();

        // Shows one group for the kind. Pet and Wing share a group, and any other payPos hides all
        // three.
        m_targetWeaponUI.SetActive(payPos == PayPosCustom.Weapon);
        m_targetRoleUI.SetActive(payPos == PayPosCustom.Skill);
        m_targetPetOrWingUI.SetActive(payPos == PayPosCustom.Pet || payPos == PayPosCustom.Wing);

        // payData must implement ICommonPay. Seeding m_showIndex from it before m_data is set
        // means the next m_payAttr read matches the passed data instead of reloading it, except
        // for weapons, which always re-check the equipped item.
        m_showIndex = (payData as ICommonPay).getShowIndex();

        m_payPos = payPos;
        m_data = payData;
        m_payPosFrom = payPosFrom;

        // m_payPos, m_data and m_payPosFrom must all be set before this refresh, which reads them.
        Refresh();
    }

    /*****
     * 刷新武器模型和数据
     * */
    void RefrsehWeaponModeUI(bool isModel = true)
    {
        // The role's weaponID is the base item id. The three stages of the weapon are weaponID,
        // weaponID + 1 and weaponID + 2, and the currently equipped item decides which stage
        // counts as current.
        RoleAttr roleAttr=RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
        MusicManager.instance.PlayEquipmentSelect(roleAttr.weaponID+2-850);//播放切换武器音效
        EquipmentConfig cfEq = EquipmentManage.instance.getEquipmentByItemID(roleAttr.getCurWeaponItemID());//当前武器
        // Fills the name of stage i from item weaponID + i, so the list must not hold more entries
        // than there are configured stages.
        for (int i = 0; i < m_weaponNmaeList.Count; i++)
        {
            EquipmentConfig cfEqT = EquipmentManage.instance.getEquipmentByItemID(roleAttr.weaponID+ i);
            m_weaponNmaeList[i].text = cfEqT.Iitem.name;
        }
        EquipmentConfig cf1 = EquipmentManage.instance.getEquipmentByItemID(roleAttr.weaponID);
        EquipmentConfig cf2 = EquipmentManage.instance.getEquipmentByItemID(roleAttr.weaponID + 1);
        EquipmentConfig cf3 = EquipmentManage.instance.getEquipmentByItemID(roleAttr.weaponID + 2);

        HowinLog.Log("itemId", m_payAttr.Iitem.itemId, cf1.equipmentID, cf2.equipmentID, cf3.equipmentID);



        // Only the text whose one-based position equals the current step level is shown. For
        // example, step level 2 activates m_listText[1].
        for (int i = 0; i < m_listText.Count; i++)
        {
            m_listText[i].gameObject.SetActive((m_payAttr as EquipmentConfig).getWeaponStepLv() == (i + 1));
        }
        int itemId = m_payAttr.Iitem.itemId;
        // Earlier stages show attack at max level minus one, the current stage shows its actual
        // level, and later stages show their minimum level. For example, if the current item is
        // weaponID + 1, stage 1 uses cf1.getMaxLevel() - 1, stage 2 uses its own level and stage 3
        // uses its min level.
        if (itemId == roleAttr.weaponID)
        {
            step1Attack.text = cf1.getAttackDataByLevel(GameHelper.getLevel(cf1)).ToString();
            step2Attack.text = cf2.getAttackDataByLevel(cf2.getMinLevel()).ToString();
            step3Attack.text = cf3.getAttackDataByLevel(cf3.getMinLevel()).ToString();
            // The step-3 fight value shown is ten times the step-3 attack at the same level.
            step3Fight.text = (cf3.getAttackDataByLevel(cf3.getMinLevel()) * 10).ToString();
        }
        else if (itemId == roleAttr.weaponID + 1)
        {
            step1Attack.text = cf1.getAttackDataByLevel(cf1.getMaxLevel() - 1).ToString();
            step2Attack.text = cf2.getAttackDataByLevel(GameHelper.getLevel(cf2)).ToString();
            step3Attack.text = cf3.getAttackDataByLevel(cf3.getMinLevel()).ToString();
            step3Fight.text = (cf3.getAttackDataByLevel(cf3.getMinLevel()) * 10).ToString();
        }
        else
        {
            step1Attack.text = cf1.getAttackDataByLevel(cf1.getMaxLevel() - 1).ToString();
            step2Attack.text = cf2.getAttackDataByLevel(cf2.getMaxLevel() - 1).ToString();
            step3Attack.text = cf3.getAttackDataByLevel(GameHelper.getLevel(cf3)).ToString();
            step3Fight.text = (cf3.getAttackDataByLevel(GameHelper.getLevel(cf3)) * 10).ToString();
        }


        // Upgrade groups appear only for the current stage. The step-2 evolution group appears
        // while stage 1 is current, and the step-3 super-evolution group appears unless stage 3 is
        // current.
        m_objStep1Upgrade.SetActive(m_payAttr.Iitem.itemId == cf1.equipmentID);
        m_objStep2Upgrade.SetActive(m_payAttr.Iitem.itemId == cf2.equipmentID);
        m_objStep3Upgrade.SetActive(m_payAttr.Iitem.itemId == cf3.equipmentID);
        m_objStep2Evolution.SetActive(m_payAttr.Iitem.itemId == cf1.equipmentID);
        m_objStep3SupEvolution.SetActive(!(m_payAttr.Iitem.itemId == cf3.equipmentID));


        RefreshWeaponButton(cf1, cf2, cf3);
        // Event-driven refreshes pass false, which skips re-initialising the three stage models.
        if (isModel)
        {
            m_mode1.init(cf1.Iitem, false, false);
            m_mode2.init(cf2.Iitem, false, false);
            m_mode3.init(cf3.Iitem, false, false);
        }

    }

    /// <summary>
    /// Each button gets the pay config id for its stage's current level and an enable predicate
    /// closed over that stage's config. The stage 1 and 2 labels switch to the literal evolution
    /// text when the level equals the configured evolution level.
    /// </summary>
    void RefreshWeaponButton(EquipmentConfig cf1, EquipmentConfig cf2, EquipmentConfig cf3)
    {
        string weaponUpgradeText1 = GameHelper.getLevel(cf1) == cf1.evolutionStep1Lv ? "进化" : m_stringUpgrade;
        m_buttonStep1Upgrade.init(cf1.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(cf1)), () => { return cf1.isGet(); }, weaponUpgradeText1, m_stringMax, TypeButtonPay.LvUp, GameHelper.getLevel(cf1));

        string weaponUpgradeText2 = GameHelper.getLevel(cf2) == cf2.evolutionStep2Lv ? "进化" : m_stringUpgrade;
        m_buttonStep2Upgrade.init(cf2.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(cf2)), () => { return cf2.isGet(); }, weaponUpgradeText2, m_stringMax, TypeButtonPay.LvUp, GameHelper.getLevel(cf2));

        // The stage-3 upgrade button is also disabled at max level, which the stage 1 and 2
        // predicates do not check.
        m_buttonStep3Upgrade.init(cf3.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(cf3)), () => { return cf3.isGet() && !GameHelper.isMaxLevel(cf3); }, m_stringUpgrade, m_stringMax, TypeButtonPay.LvUp, GameHelper.getLevel(cf3));
        // The evolution buttons are enabled only while their stage config is not yet owned.
        m_buttonStep2Evolution.init(cf2.getPayConfigIDEvolution(), () => { return !cf2.isGet(); }, m_stringEvolution, "", TypeButtonPay.Evolution, GameHelper.getLevel(cf2));
        m_buttonStep3SupEvolution.init(cf3.getPayConfigIDSuperEvolution(), () => { return !cf3.isGet(); }, m_stringSuperEvolution, "", TypeButtonPay.Evolution, GameHelper.getLevel(cf3));
    }
    /*****
    *点击升级按钮
    * */
    public void OnClickWeaponUpgrade()
    {
        // Refuses when the item's level is at or above getMaxLevel and shows a tip instead of
        // paying.
        if (!(m_payAttr.getMaxLevel() > m_payAttr.Iitem.Level))
        {
            UIManager.instance.showAlertTip("武器已满级!");
            return;
        }
        ICommonPay cfEq = m_payAttr as ICommonPay;
        // Evolution is checked first. Example: with an evolution max of 10 and a super max of 20,
        // level 9 takes the evolution branch, level 19 takes the super branch, and any other level
        // takes the plain level-up.
        if (GameHelper.getLevel(m_payAttr) == cfEq.getEvolutionMaxLevel() - 1)
        {
            //进化
            GameHelper.dealPay(m_payAttr, DealReason.PlayerWeapon, m_payPosFrom, m_payAttr.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_payAttr)), cfEq.getEvolutionMaxLevel());
        }
        else if (GameHelper.getLevel(m_payAttr) == cfEq.getSuperEvolutionMaxLevel() - 1)
        {
            //超级进化
            GameHelper.dealPay(m_payAttr, DealReason.PlayerWeaponSuper, m_payPosFrom, m_payAttr.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_payAttr)), cfEq.getSuperEvolutionMaxLevel());
        }
        else
        {
            //普通升级
            GameHelper.dealPay(m_payAttr, DealReason.PlayerLvUp, m_payPosFrom);
        }
    }

    /*****
    *点击进化按钮
    * */
    public void OnClickEvolution()
    {
        // Records "1_" plus the selected role index before paying for the stage at offset 1 from
        // the base weapon.
        MissionOrderCensor.instance.RecordForCharge1 = string.Format("{0}_{1}", 1,ChallengeManager.SelectRoleIndex); ;
        DebugLog.SendButtonLog(PageID.能量补给站_武器界面, ButtonID.武器界面_一键进化按钮, m_viewFront);
        GameHelper.dealPay(getEquipmentConfig(1), DealReason.PlayerWeapon, m_payPosFrom);
    }
    /*****
    *点击超级进化按钮
    * */
    public void OnClickSuperEvolution()
    {
        // Same pattern as OnClickEvolution, but it pays for the stage at offset 2 and records on
        // RecordForCharge2.
        MissionOrderCensor.instance.RecordForCharge2 = string.Format("{0}_{1}", 1, ChallengeManager.SelectRoleIndex); ;
        DebugLog.SendButtonLog(PageID.能量补给站_武器界面, ButtonID.武器界面_超级进化按钮, m_viewFront);
        GameHelper.dealPay(getEquipmentConfig(2), DealReason.PlayerWeaponSuper, m_payPosFrom);
    }

    /// <summary>
    /// Returns the equipment at base weapon id + index for the role named by the current
    /// equipment's index field. m_payAttr must therefore be an EquipmentConfig.
    /// </summary>
    EquipmentConfig getEquipmentConfig(int index)
    {
        if (index < 0 && index > 2)
            return null;
        RoleAttr roleAttr=RoleManager.instance.getRoleAttrsByItemIDByIndex((m_payAttr as EquipmentConfig).index);
        return EquipmentManage.instance.getEquipmentByItemID(roleAttr.weaponID + index);
    }

    /*****
     * 刷新精灵和翅膀的UI
     * **/
    void RefreshPetOrWingUI()
    {
        // The selection object is shown only for pets.
        m_select.SetActive(m_payPos == PayPosCustom.Pet);

        m_petIntefacel.InitProPerMsg(m_payAttr, true);


        // Both pairs of objects toggle on ownership: one side shows while the item is owned and
        // the other while it is not.
        m_zlLock.SetActive(m_payAttr.isGet());
        m_zlUnLock.SetActive(!m_payAttr.isGet());

        m_objunlock.SetActive(!m_payAttr.isGet());
        m_objUpgrade.SetActive(m_payAttr.isGet());
        // SwitchArgs returns the pay id as a string in element 0, which is parsed back to an int,
        // and the label in element 1.
        string[] parameters = SwitchArgs();
        int isEnable = int.Parse(parameters[0]);
        string upgradeText = parameters[1];
        if (m_payAttr.Iitem.tag == "pet")
        {
            PetAnimalConfigs cf = m_payAttr as PetAnimalConfigs;
            m_curlockZl.text = cf.getFightingValueDataByLevel(GameHelper.getLevel(cf)).ToString();
            m_curZl.text = cf.getFightingValueDataByLevel(GameHelper.getLevel(cf)).ToString();
            int next;
            // The next fight value previews the level at which the current evolution step ends.
            // Step 1 uses the evolution max, step 2 uses the super max, and other steps use the
            // max level.
            switch (cf.getPetEvolutionStep())
            {
                case 1:
                    next = cf.getEvolutionMaxLevel();
                    break;
                case 2:
                    next = cf.getSuperEvolutionMaxLevel();
                    break;
                case 3:
                    next = cf.getMaxLevel();
                    break;
                default:
                    next = cf.getMaxLevel();
                    break;
            }
            m_nextZl.text = cf.getFightingValueDataByLevel(next).ToString();
            // The preview scene takes a zero-based index, hence m_showIndex - 1.
            LTUIInterface.instance.PreviewScenes_initPet(m_showIndex - 1, (m_payAttr as PetAnimalConfigs).skillID);
            LTUIInterface.instance.PreviewScenes_SetLoop(false);
        }
        else
        {
            WingConfig cf = m_payAttr as WingConfig;
            m_curlockZl.text = cf.getFightingValueDataByLevel(GameHelper.getLevel(cf)).ToString();
            m_curZl.text = cf.getFightingValueDataByLevel(GameHelper.getLevel(cf)).ToString();
            // Wings preview simply the next level, current + 1.
            m_nextZl.text = cf.getFightingValueDataByLevel(GameHelper.getLevel(cf) + 1).ToString();
            RoleAttr Role = RoleManager.instance.getRolesbyShowIndex(m_showIndex);
            // For wings, the preview shows the owning role, with the role's weapon step level and
            // gold-skin ownership passed in.
            int roleIndex = EquipmentManage.instance.getEquipmentByItemID(Role.weaponID).getWeaponStepLv();
            GoldenSkinConfig cfSkin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(Role.showIndex);
            LTUIInterface.instance.PreviewScenes_initRole(m_showIndex - 1, roleIndex, true, Role.cameraSkillID, cfSkin.isGet());
            LTUIInterface.instance.PreviewScenes_SetLoop(false);

        }
        // Pets use m_stringUnlock, and wings use a fixed literal label.
        string unlockText = m_payAttr.Iitem.tag == "pet" ? m_stringUnlock : "觉醒";
        m_buttonPetUnlock.init(m_payAttr.getPayConfigIDUnlock(), () => { return !m_payAttr.isGet(); }, unlockText, null, TypeButtonPay.NotCost, 0);
        // The last argument is the number of remaining levels. For example, max 30 at level 12
        // gives 18.
        m_buttonPetUpgrade.init(isEnable, () => { return !GameHelper.isMaxLevel(m_payAttr); }, upgradeText, m_stringMax, TypeButtonPay.LvUp, m_payAttr.getMaxLevel() - GameHelper.getLevel(m_payAttr));
    }

    /*****
      * 刷新人物的UI
      * **/
    void RefreshRoleUI()
    {
        // m_payAttr must be a RoleAttr here.
        RoleAttr role = m_payAttr as RoleAttr;
        // Shown as "level/max", for example "12/30".
        m_rolelv.text = GameHelper.getLevel(role) + "/" + role.getMaxLevel();
        m_roleName.text = role.Iitem.name;
        GameHelper.SetSpriteCustom(m_gradeImage, role.gradeSpriteName);

        m_objRoleunlock.SetActive(!role.isGet());
        m_objRoleUpgrade.SetActive(role.isGet());

        // Index 0 holds blood, 1 attack and 2 defense, so both lists need at least three entries.
        m_curRoleValue[0].text = role.getBloodDataByLevel(GameHelper.getLevel(role)).ToString();
        m_curRoleValue[1].text = role.getAttackDataByLevel(GameHelper.getLevel(role)).ToString();
        m_curRoleValue[2].text = role.getDefenseDataByLevel(GameHelper.getLevel(role)).ToString();
        m_maxRoleValue[0].text = role.bloodMax.ToString();
        m_maxRoleValue[1].text = role.attackMax.ToString();
        m_maxRoleValue[2].text = role.defenseMax.ToString();
        m_fight.text = role.getFightingValueDataByLevel(GameHelper.getLevel(role)).ToString();

        m_buttonRoleUnlock.init(role.getPayConfigIDUnlock(), () => { return !role.isGet(); }, m_stringUnlock, null, TypeButtonPay.NotCost, 0);
        // When the gold skin is shown, the max-state label is passed as null instead of
        // m_stringMax.
        m_buttonRoleUpgrade.init(role.getPayConfigIDQuickUpgrade(), () => { return role.isGet() && !GameHelper.isMaxLevel(role); }, m_stringQuickUpgrade, GoldenSkinManger.s_isShowGoldSkin ? null : m_stringMax, TypeButtonPay.NotCost, 0);

        // role.skillInfoIds must have at least as many entries as m_skillCDIcon. The cooldown
        // overlay marks skills that are not owned. The count guard fills m_sKillList only once per
        // init, so repeated refreshes do not add duplicates.
        for (int i = 0; i < m_skillCDIcon.Count; i++)
        {
            SkillConfig cf = SkillManager.instance.getSkillAttrsBySkillID(role.skillInfoIds[i]);
            m_skillCDIcon[i].enabled = !cf.isGet();
            GameHelper.SetSpriteCustom(m_skillIcon[i], cf.highSkillName);
            if (m_sKillList.Count < m_skillCDIcon.Count) m_sKillList.Add(cf);
        }

        GoldenSkinConfig skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(role.showIndex);
        // The skin offer appears only when the role is at max level, the skin is not owned and the
        // global gold-skin flag is on.
        m_objSkinunlock.SetActive(GameHelper.isMaxLevel(role) && !skin.isGet() && GoldenSkinManger.s_isShowGoldSkin);
        m_buttoSkinUnlock.init(skin.getPayConfigIDUnlock(), () => !skin.isGet(), "超级进化", null, TypeButtonPay.NotCost, 0);

        // With no argument, the shown skill is chosen at random among those still needing an
        // unlock or upgrade.
        RoleRefreshSkill();
    }

    /// <summary>
    /// Candidate skill slots rebuilt by RoleRefreshSkill when it is called without an index.
    /// </summary>
    List<int> m_index = new List<int>();
    int skillIndex = 0;

    private List<SkillConfig> m_sKillList = new List<SkillConfig>();
    /***
     * 刷新 技能*/
    public void RoleRefreshSkill(int skillIndex = -1)
    {

        if (skillIndex < 0)
        {
            m_index.Clear();
            for (int i = 0; i < m_sKillList.Count; i++)
            {
                if (!m_sKillList[i].isGet() || !m_sKillList[i].isMaxLevel())
                {
                    m_index.Add(i);
                }
            }
        }


        // Random.Range with ints excludes the upper bound, so the draw is a valid list position.
        // With no candidates, the previous slot is kept.
        m_skillIndex = m_index.Count == 0 ? m_skillIndex : m_index[Random.Range(0, m_index.Count)];
        skillIndex = skillIndex < 0 ? m_skillIndex : skillIndex;
        HowinLog.Log("skillIndex", skillIndex);
        for (int i = 0; i < m_skillSelectIcon.Count; i++)
        {

            // Only the selected slot's highlight icon is enabled.
            m_skillSelectIcon[i].enabled = i == skillIndex;
        }



        // Sets s_skill, which the skill unlock and upgrade clicks act on, so this method must have
        // run before those clicks.
        int skillID = (m_payAttr as RoleAttr).skillInfoIds[skillIndex];
        s_skill = SkillManager.instance.getSkillAttrsBySkillID(skillID);

        m_skillName.text = s_skill.skillName;
        GameHelper.SetSpriteCustom(m_skillgradeImage, s_skill.gradeSpriteName);

        m_objectSkillUnlock.SetActive(!s_skill.isGet());
        m_objectSkillQuickUpgrade.SetActive(s_skill.isGet());

        m_buttonSkillUnlock.init(s_skill.getPayConfigIDUnlock(), () => { return !s_skill.isGet(); }, m_stringUnlock, "", TypeButtonPay.NotCost, GameHelper.getLevel(s_skill));
        m_buttonSkillQuickUpgrade.init(s_skill.getPayConfigIDQuickUpgrade(), () => s_skill.isGet() && !s_skill.isMaxLevel(), m_stringQuickUpgrade, null, TypeButtonPay.Pets, 0);
    }
    /***
    * 点击了皮肤
    * */
    public void OnClickSkinUnlock()
    {
        GoldenSkinConfig cfGSkin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex((m_payAttr as RoleAttr).showIndex);
        DebugLog.SendButtonLog(PageID.能量补给站_人物界面, ButtonID.人物界面_购买皮肤按钮, m_viewFront);

        if (!cfGSkin.isGet())
        {
            GameHelper.dealPay(cfGSkin, DealReason.PlayerUnlock, m_payPosFrom);
        }
    }
    /// <summary>
    /// The skill currently shown in the role view. It is assigned only in RoleRefreshSkill.
    /// </summary>
    SkillConfig s_skill;
    /***
    * 点击了技能解锁
    * */
    public void OnClickSkillUnlock()
    {
        // The log is sent before the ownership check, so clicks on an owned skill are still
        // logged.
        DebugLog.SendButtonLog(PageID.能量补给站_人物界面, ButtonID.人物界面_购买技能按钮, m_viewFront);


        if (!s_skill.isGet())
        {
            GameHelper.dealPay(s_skill, DealReason.PlayerUnlock, m_payPosFrom);
        }
    }
    /***
     * 点击了技能升级*/
    public void OncClickSkillUpGrade()
    {
        DebugLog.SendButtonLog(PageID.能量补给站_人物界面, ButtonID.人物界面_一键升级技能按钮, m_viewFront);
        // Compares the config's maxLevel field with the item's level and shows a tip instead of
        // paying once the skill is at max.
        if (s_skill.maxLevel <= s_skill.Iitem.Level)
        {
            UIManager.instance.showAlertTip("技能已满级!");
            return;
        }
        // Records "2_", the selected role index and the skillIndex field, separated by
        // underscores.
        MissionOrderCensor.instance.RecordForCharge10 = string.Format("{0}_{1}_{2}", 2, ChallengeManager.SelectRoleIndex, skillIndex);

        GameHelper.dealPay(s_skill, DealReason.PlayerSkill, m_payPosFrom);
    }

    /// <summary>
    /// 刷新数据
    /// isModel  是否刷新模型
    /// </summary>
    void Refresh(bool isModel = true)
    {
        switch (m_payPos)
        {
            case PayPosCustom.Weapon:
                RefrsehWeaponModeUI(isModel);
                break;
            case PayPosCustom.Wing:
                RefreshPetOrWingUI();
                if (isModel) RepeatRefreshModel();
                break;
            case PayPosCustom.Pet:
                RefreshPetOrWingUI();
                if (isModel) RepeatRefreshModel();
                break;
            case PayPosCustom.Skill:
                RefreshRoleUI();
                if (isModel) RepeatRefreshModel();
                break;
        }
    }
    /// <summary>
    /// 设置属性面板信息
    /// </summary>
    private void SetProperInfor()
    {
        // Weapons take the name of their step through a zero-based lookup, hence step level minus
        // one. Other kinds use the item name.
        if (m_payPos == PayPosCustom.Weapon)
        {
            EquipmentConfig cf = m_payAttr as EquipmentConfig;

            m_modelName.text = cf.getWeaponNameByStep(cf.getWeaponStepLv() - 1);
        }
        else
        {
            m_modelName.text = m_dataItem.name;
        }
        m_modelLevel.text = GameHelper.getLevel(m_payAttr).ToString();

        m_unlockObj.SetActive(!m_payAttr.isGet());
        m_qucikUpgradeObj.SetActive(m_payAttr.isGet());
        m_buttonUnlock.init(m_payAttr.getPayConfigIDUnlock(), () => { return !m_payAttr.isGet(); }, m_stringUnlock, null, TypeButtonPay.NotCost, 0);
        string[] parameters = SwitchArgs();
        int isEnable = int.Parse(parameters[0]);
        string upgradeText = parameters[1];
        m_buttonQuickUpgrade.init(isEnable, () => { return !GameHelper.isMaxLevel(m_payAttr); }, upgradeText, m_stringMax, TypeButtonPay.LvUp, m_payAttr.getMaxLevel() - GameHelper.getLevel(m_payAttr));

    }
    /// <summary>
    /// Picks the pay action by level bracket. Example: with an evolution max of 10 and a super max
    /// of 20, levels 0–9 give the evolution pay id, levels 10–19 the super-evolution id, and 20 and
    /// above the quick-upgrade id. Element 2 holds the matching TypeButtonPay as an int string.
    /// </summary>
    string[] SwitchArgs()
    {
        ICommonPay cfEq = m_payAttr as ICommonPay;
        string[] parameters = new string[3];
        if (GameHelper.getLevel(m_payAttr) <= cfEq.getEvolutionMaxLevel() - 1)
        {

            parameters[0] = cfEq.getPayConfigIDEvolution().ToString();
            parameters[1] = m_stringEvolution;
            parameters[2] = ((int)TypeButtonPay.Evolution).ToString();
        }
        else if (GameHelper.getLevel(m_payAttr) <= cfEq.getSuperEvolutionMaxLevel() - 1 && GameHelper.getLevel(m_payAttr) > cfEq.getEvolutionMaxLevel() - 1)
        {
            parameters[0] = cfEq.getPayConfigIDSuperEvolution().ToString();
            parameters[1] = m_stringSuperEvolution;
            parameters[2] = ((int)TypeButtonPay.Skin).ToString();
        }
        else
        {
            parameters[0] = m_payAttr.getPayConfigIDQuickUpgrade().ToString();
            parameters[1] = m_stringQuickUpgrade;
            parameters[2] = ((int)TypeButtonPay.Pets).ToString();

        }
        return parameters;
    }
    /// <summary>
    /// Rebuilds the shared model from the current item and restarts its animation.
    /// </summary>
    void RepeatRefreshModel()
    {
        m_model.init(m_dataItem, false, false);
        m_model.RefreshAnimation(true);

    }
    public void OnClickPreviousModel()
    {
        // Pets use the pet count. Wings and roles both use the role count.
        int count = 0;
        if (m_payPos == PayPosCustom.Pet)
        {
            count = PetManger.instance.getPetCount();
        }
        else
        {
            count = RoleManager.instance.getRoleCount();
        }
        // Adding count before the modulo keeps the result positive. Example with count 4: index 1
        // gives (1 - 2 + 4) % 4 + 1 = 4, and index 3 gives 2. count must be positive.
        m_showIndex = ((m_showIndex - 2 + count) % count) + 1;
        MusicManager.instance.PlayChangePage();
        // Refresh reads m_payAttr, which reloads the data for the new m_showIndex.
        Refresh();
    }

    public void OnClickNextModel()
    {
        int count = 0;
        if (m_payPos == PayPosCustom.Pet)
        {
            count = PetManger.instance.getPetCount();
        }
        else
        {
            count = RoleManager.instance.getRoleCount();
        }
        // Example with count 4: index 4 gives 0 + 1 = 1, wrapping back to the first entry.
        m_showIndex = (m_showIndex % count) + 1;
        MusicManager.instance.PlayChangePage();
        Refresh();
    }

    /// <summary>
    /// Logs per kind, records the show index for wings, and pays only while the item is not owned.
    /// </summary>
    public void OnClickUnlock()
    {
        switch (m_payPos)
        {
            case PayPosCustom.Wing:
                DebugLog.SendButtonLog(PageID.能量补给站_战翅界面, ButtonID.战翅界面_觉醒按钮, m_viewFront);
                break;
            case PayPosCustom.Pet:
                DebugLog.SendButtonLog(PageID.能量补给站_精灵界面, ButtonID.精灵界面_购买按钮, m_viewFront);
                break;
            default: break;
        }
        if (!m_payAttr.isGet())
        {
            if (m_payPos == PayPosCustom.Wing) MissionOrderCensor.instance.RecordForCharge11 = m_showIndex;
            GameHelper.dealPay(m_payAttr, DealReason.PlayerUnlock, m_payPosFrom);
        }
    }

    public void OnClickUpgrade()
    {
        // Upgrades only an owned item, meaning a count above zero.
        if (m_dataItem.Count > 0)
        {
            if (!(m_payAttr.getMaxLevel() > m_dataItem.Level))
            {
                UIManager.instance.showAlertTip(m_dataItem.name + "已满级!");
                return;
            }
            ICommonPay cfEq = m_payAttr as ICommonPay;

            // Uses the same brackets as SwitchArgs, so the click pays for the action the button
            // displays. id records which branch ran, for the logging below.
            if (GameHelper.getLevel(m_payAttr) <= cfEq.getEvolutionMaxLevel() - 1)
            {
                id = 0;
                GameHelper.dealPay(m_payAttr, DealReason.PlayerWeapon, m_payPosFrom, cfEq.getPayConfigIDEvolution(), cfEq.getEvolutionMaxLevel());
            }
            else if (GameHelper.getLevel(m_payAttr) <= cfEq.getSuperEvolutionMaxLevel() - 1 && GameHelper.getLevel(m_payAttr) > cfEq.getEvolutionMaxLevel() - 1)
            {
                id = 1;
                GameHelper.dealPay(m_payAttr, DealReason.PlayerWeaponSuper, m_payPosFrom, cfEq.getPayConfigIDSuperEvolution(), cfEq.getSuperEvolutionMaxLevel());
            }
            else
            {
                id = 2;
                // The plain upgrade branch pays with the PlayerSkill reason for every kind.
                GameHelper.dealPay(m_payAttr, DealReason.PlayerSkill, m_payPosFrom);

            }
        }

        // Wings and roles log and record only the plain upgrade (id 2). Pets record every branch
        // but log only ids 1 and 2.
        switch (m_payPos)
        {
            case PayPosCustom.Wing:
                if(id==2)
                {
                    MissionOrderCensor.instance.RecordForCharge10 = string.Format("{0}_{1}_{2}", 4, m_showIndex, 0);
                    DebugLog.SendButtonLog(PageID.能量补给站_战翅界面, ButtonID.战翅界面_一键升级按钮, m_viewFront);
                }
                break;
            case PayPosCustom.Pet:
                if (id == 0)
                    MissionOrderCensor.instance.RecordForCharge1 = string.Format("{0}_{1}", 2, m_showIndex);
                else if (id == 1)
                    MissionOrderCensor.instance.RecordForCharge2 = string.Format("{0}_{1}", 2, m_showIndex);
                else if (id == 2)
                    MissionOrderCensor.instance.RecordForCharge10 = string.Format("{0}_{1}_{2}", 1, m_showIndex, 0);
                if(id>0)
                    DebugLog.SendButtonLog(PageID.能量补给站_精灵界面,(ButtonID)(44+id ), m_viewFront); 
                break;
            case PayPosCustom.Skill:
                if (id == 2)
                {
                    MissionOrderCensor.instance.RecordForCharge10 = string.Format("{0}_{1}_{2}", 3, ChallengeManager.SelectRoleIndex, 0);
                    DebugLog.SendButtonLog(PageID.能量补给站_人物界面, ButtonID.人物界面_一键升级按钮, m_viewFront);
                }
                break;
        }
    }

    private void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        // Events are ignored while the panel is inactive.
        if (!GameHelper.isOnEnable(this)) return;
        HowinLog.Error(new object[] { GameHelper.isOnEnable(this) });
        ItemUpgradeEvent evt1 = evt as ItemUpgradeEvent;
        Item item = ItemManager.instance.GetItem(evt1.itemId);

        // A skill upgrade re-runs the random skill selection.
        if (m_payPos == PayPosCustom.Skill && item.tag == "skill")
        {
            RoleRefreshSkill();
        }
        // The weapon view refreshes its texts and buttons for any upgrade event, without
        // rebuilding the models.
        if (m_payAttr.Iitem.tag == "equipment")
        {//这里要刷一下装备属性显示
            Refresh(false);
        }
        else
        {

            // Only an upgrade of the shown item refreshes the view and plays the upgrade effects.
            if ((int)evt1.itemId == m_payAttr.Iitem.itemId)
            {
                Refresh(false);
                m_model.PlayRoleUpgradeEffect();
                m_model.playUpgradeAnimation();
            }
            // For pets, this runs on every upgrade event, not only for the shown pet. It writes
            // the current pet's attack, attack speed, skill power and skin step to saved data,
            // then dispatches PetLevelUpEvent.
            if (m_payAttr.Iitem.tag == "pet")
            {
                PetAnimalConfigs cf = null;
                if (!GameHelper.isEmptyCurrent(PetManger.instance))
                {
                    IPayData petdata = GameHelper.getDataCurrent(PetManger.instance);
                    cf = PetManger.instance.getPetAttrsByItemID(petdata.Iitem.itemId);
                    GameDataManager.setVal(G_DataType.Pet, cf.itemID - 31);
                    int petAttack = cf.getAttackDataByLevel(GameHelper.getLevel(cf));
                    float petAttackSPeed = cf.getAttackSpeedDataByLevel(GameHelper.getLevel(cf));
                    int petSkillPower = cf.getSkillPowerDataByLevel(GameHelper.getLevel(cf));
                    DataSaveManger.instance.SetVal(GameData_Type.pet_Attack, petAttack);
                    DataSaveManger.instance.SetValf(GameData_Type.pet_AttackSPeed, petAttackSPeed);
                    DataSaveManger.instance.SetVal(GameData_Type.pet_SkillPower, petSkillPower);
                    // The saved skin value is the evolution step minus one.
                    DataSaveManger.instance.SetVal(GameData_Type.pet_Skin, cf.getPetEvolutionStep() - 1);
                }
                GameEventDispatcher.dispatcherEvent(this, new PetLevelUpEvent());
            }
        }
    }

    /// <summary>
    /// Handles ownership or count changes, reacting by the item's tag.
    /// </summary>
    private void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        if (!GameHelper.isOnEnable(this)) return;
        ItemCountChangeEvent evt1 = evt as ItemCountChangeEvent;
        Item item = ItemManager.instance.GetItem(evt1.itemId);
        if (m_payPos == PayPosCustom.Skill && item.tag == "skill")
        {
            RoleRefreshSkill();
        }
        if (item.tag == "pet")
        {
            GameDataManager.setVal(G_DataType.Pet, item.itemId - 31);
        }
        // A skin change re-runs the whole role view, which also re-draws the random skill.
        if (item.tag == "skin")
        {
            RefreshRoleUI();
        }
        if (item.tag == "equipment")
        {
            // Uses the item id modulo 3. Example: 9 animates the third model, 8 the second, and 7
            // neither.
            if (item.itemId % 3 == 0)
            {
                m_mode3.playUpgradeAnimation();
            }
            else if (item.itemId % 3 == 2)
            {
                m_mode2.playUpgradeAnimation();
            }
        }
    }

    /// <summary>
    /// The order of steps is: remove the spawned model, hide the preview, hide the pooled panel,
    /// restore the moved transform and finally run the caller's callback.
    /// </summary>
    public void OnClose()
    {

        destroyModel();
        LTUIInterface.instance.PreviewScenes_Show(false);
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        if (m_transUI != null)
        {
            m_transUI.localPosition = m_transPos;
        }
        if (s_callBack != null) s_callBack();
    }

    /// <summary>
    /// Cancel goes through the same close path as the close button.
    /// </summary>
    public override void Cancel()
    {
        OnClose();
    }

    /// <summary>
    /// Deletes every child under the shared model transform.
    /// </summary>
    private void destroyModel()
    {
        m_model.transform.DeleteAllChild();
    }
    public ButtonPayConfig m_buttonRoleUnlock;
    public ButtonPayConfig m_buttonRoleUpgrade;

    public GameObject m_targetWeaponUI;

    public GameObject m_targetRoleUI;

    public GameObject m_objRoleunlock;


    public GameObject m_objRoleUpgrade;

    public GameObject m_objSkinunlock;

    public ButtonPayConfig m_buttoSkinUnlock;

    public Image m_gradeImage;
    public Text m_rolelv;
    public Text m_fight;


    public Text m_roleName;

    public List<Text> m_curRoleValue;
    public List<Text> m_maxRoleValue;

    public List<Image> m_skillIcon;
    public List<Image> m_skillCDIcon;
    public List<Image> m_skillSelectIcon;

    public Text m_skillName;
    public Image m_skillgradeImage;


    public GameObject m_objectSkillUnlock;
    public GameObject m_objectSkillQuickUpgrade;

    public ButtonPayConfig m_buttonSkillUnlock;
    public ButtonPayConfig m_buttonSkillQuickUpgrade;

    public GameObject m_targetPetOrWingUI;


    public GameObject m_objunlock;
    public GameObject m_objUpgrade;
    public ButtonPayConfig m_buttonPetUnlock;
    public ButtonPayConfig m_buttonPetUpgrade;
    public GameObject m_zlLock;
    public Text m_curZl;
    public Text m_nextZl;
    public GameObject m_zlUnLock;
    public Text m_curlockZl;
    public PropertyInterface m_petIntefacel;


    public List<Text> m_weaponNmaeList;

    public Text step1Attack, step2Attack, step3Attack, step3Fight;
    public GameObject m_objStep1Upgrade;
    public ButtonPayConfig m_buttonStep1Upgrade;
    public GameObject m_objStep2Upgrade;
    public GameObject m_objStep2Evolution;
    public ButtonPayConfig m_buttonStep2Upgrade;
    public ButtonPayConfig m_buttonStep2Evolution;
    public GameObject m_objStep3Upgrade;
    public GameObject m_objStep3SupEvolution;
    public ButtonPayConfig m_buttonStep3Upgrade;
    public ButtonPayConfig m_buttonStep3SupEvolution;
    public UIModelHelper m_mode1;
    public UIModelHelper m_mode2;
    public UIModelHelper m_mode3;
    /// <summary>
    /// OnClickUpgrade sets this to 0, 1 or 2 for the evolution, super-evolution or plain branch. It
    /// starts at -1.
    /// </summary>
    int id = -1;

    public GameObject m_select;



    public List<Text> m_listText;
    private PayPosCustom m_payPosFrom;

    /// <summary>
    /// Listens only while enabled. OnDisable removes the same handlers, so the panel does not keep
    /// receiving events while hidden.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }


    public void OnDestroy()
    {
    }
}
