/*
 * Lets the player review, buy, upgrade and choose the skill a role takes into a PK match. Show
 * opens the panel, and init loads the role's skills and chooses a starting slot. Refresh then
 * draws the icons, highlight, pay buttons and a preview clip. s_saveButtonIndex holds the selected
 * slot and every action handler reads it; PKSkillButton changes it through RefreshButtonsStatus.
 * Confirming saves the choice in PKRecordUserSkill. OnClose hides the panel and preview, reopens
 * PrepareForMatchPanel and calls the stored callback. Item events refresh the view while the panel
 * is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PKSkillPanel : IptvPanel
{
    public static PKSkillPanel instance;

    public const string c_name = "PKSkillPanel";

    void Awake()
    {
        instance = this;
    }

    public static int skillID = 0;

    public List<Image> m_skillIcon;
    public List<GameObject> m_hightObj;

    public GameObject m_objectUnlock;
    public GameObject m_objectVideo;
    public GameObject m_objectQuickUpgrade;

    public ButtonPayConfig m_buttonUnlock;
    public ButtonPayConfig m_buttonQuickUpgrade;
    /// <summary>
    /// s_randomButtonIndex is the slot picked in init; s_saveButtonIndex is the slot currently
    /// selected and acted on.
    /// </summary>
    private int s_randomButtonIndex = 0;
    private int s_saveButtonIndex = 0;

    public Text skillName;

    public string m_strUnlock;
    public string m_strAllUnlock;
    public string m_strUpgrade;
    public string m_strUpgradeMax;
    public string m_strQuickUpgrade;
    public string saveSkillName;

    List<SkillConfig> m_skillList = new List<SkillConfig>();
    public List<SkillConfig> SkillList { get { return m_skillList; } }
    List<SkillConfig> m_skillUnlockList = new List<SkillConfig>();
    List<SkillConfig> m_skillLockList = new List<SkillConfig>();

    int m_roleID;
    CallBack_Void m_callBack = null;
    PayPosCustom m_payPosFrom;
    RoleAttr m_role;

    /// <summary>
    /// A skillID of -1 starts on a random slot; any other value starts on the slot holding that
    /// skill.
    /// </summary>
    public static void Show(int roleId, CallBack_Void callback = null, int skillID = -1, PayPosCustom payPosFrom = PayPosCustom.角色界面技能按钮)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 800);
        instance.init(roleId, payPosFrom, callback, skillID);
        instance.OnEnablef();
    }

    void init(int roleId, PayPosCustom payPosFrom = PayPosCustom.角色界面技能按钮, CallBack_Void callback = null, int skillID = -1)
    {
        m_roleID = roleId;
        m_callBack = callback;
        m_payPosFrom = payPosFrom;
        initSkill();
        s_randomButtonIndex = skillID == -1 ? Random.Range(0, m_skillList.Count - 1) : switchIndex(skillID);
        RefreshSkillName(s_randomButtonIndex);
        Refresh(true);
    }

    /// <summary>
    /// Returns the list position of the given skill ID, or 0 when the role has no such skill.
    /// </summary>
    int switchIndex(int skillID)
    {
        for (int i = 0; i < m_skillList.Count; i++)
        {
            if (m_skillList[i].skillID == skillID)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// The lists are rebuilt from scratch on each call, so reopening the panel does not duplicate
    /// entries. List order follows the role's skillInfoIds and decides which icon and highlight
    /// each skill uses.
    /// </summary>
    void initSkill()
    {
        m_skillList.Clear();
        m_skillUnlockList.Clear();
        m_skillLockList.Clear();
        m_role = RoleManager.instance.getRoleAttrsByItemID(m_roleID);
        int showIndex = 0;
        foreach (int skillInfoId in m_role.skillInfoIds)
        {
            SkillConfig tempSkill = SkillManager.instance.getSkillAttrsBySkillID(skillInfoId);
            m_skillList.Add(tempSkill);
            // Owned skills below max level are counted as upgradable, and unowned ones as locked.
            if (!tempSkill.isMaxLevel() && tempSkill.isGet())
                m_skillUnlockList.Add(tempSkill);
            if (!tempSkill.isGet())
                m_skillLockList.Add(tempSkill);
            showIndex++;
        }
    }

    /// <summary>
    /// Only the first draw moves the highlight; event-driven refreshes keep the player's current
    /// selection.
    /// </summary>
    void Refresh(bool isFirst = false)
    {
        RefreshInfor();
        if (isFirst)
            RefreshButtonsStatus(s_randomButtonIndex);
        RefreshButtons();
        PlaySmallVideo();
    }

    public void PlaySmallVideo()
    {
        int skillID = m_skillList[s_saveButtonIndex].skillID;
        // The preview needs the role's weapon step level and whether the role's golden skin is
        // owned.
        int weaponLv = EquipmentManage.instance.getEquipmentByItemID(m_role.weaponID).getWeaponStepLv();
        GoldenSkinConfig skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(m_role.showIndex);
        LTUIInterface.instance.PreviewScenes_initRoleSkill(m_role.showIndex - 1, weaponLv, true, skillID, skin.isGet());
        // The skill clip is set not to loop after it is initialised.
        LTUIInterface.instance.PreviewScenes_SetLoop(false);

    }

    public void RefreshButtonsStatus(int index)
    {
        s_saveButtonIndex = index;
        // Every skill's highlight follows the index, the last one included.
        for (int i = 0; i < m_skillList.Count; i++)
        {
            if (i == index)
            {
                m_hightObj[i].SetActive(true);
            }
            else
            {
                m_hightObj[i].SetActive(false);
            }
        }
    }

    private void RefreshInfor()
    {
        // Every skill's icon is set, the last one included.
        for (int i = 0; i < m_skillList.Count; i++)
        {
            ImageUtil.SetSprite(m_skillIcon[i], m_skillList[i].highSkillName);
        }
    }

    public void RefreshButtons()
    {
        // The predicates capture this skill and read its owned and level state when they are
        // called, not when they are created here.
        SkillConfig skill = m_skillList[s_saveButtonIndex];
        m_objectQuickUpgrade.SetActive(skill.isGet());
        m_objectUnlock.SetActive(!skill.isGet());
        m_buttonUnlock.init(
            skill.getPayConfigIDUnlock(),
            delegate() { return skill.isGet() == false; },
            m_strUnlock, "", TypeButtonPay.购买PK赛技能, GameHelper.getLevel(skill));
        m_buttonQuickUpgrade.init(
            skill.getPayConfigIDQuickUpgrade(),
            delegate() { return skill.isGet() && !skill.isMaxLevel(); },
            m_strQuickUpgrade, null, TypeButtonPay.升级PK赛技能, 0);
    }

    public void OnClickUnlock()
    {
        SkillConfig skill = m_skillList[s_saveButtonIndex];
        if (!skill.isGet())
        {
            GameHelper.dealPay(skill, DealReason.购买Item, m_payPosFrom);
        }
    }
    public void RefreshSkillName(int _index)
    {
        skillName.text = m_skillList[_index].skillName;
    }

    public void OnClickAllUnlock()
    {
        if (!m_role.isGetAllSkill())
        {
            GameHelper.dealPay(m_role, DealReason.購买代表技, m_payPosFrom, m_role.unlockSkillPayConfigId, (int)TypeButtonPay.购买PK赛技能);
        }
    }
    public void OncClickUpGrade()
    {
        SkillConfig skill = m_skillList[s_saveButtonIndex];
        // The level is checked before paying; for example, maxLevel 5 at level 5 shows the
        // full-level tip and stops.
        if (skill.maxLevel <= skill.Iitem.Level)
        {
            UIManager.instance.showAlertTip("技能已满级!");
            return;
        }
        GameHelper.dealPay(skill, DealReason.升级技能, m_payPosFrom);
    }

    /// <summary>
    /// Receives the dialog answer from OnClickConfirm. An accepted answer buys the skill and, if
    /// the purchase confirms, saves it as the role's chosen slot; the panel closes either way. A
    /// declined answer just closes the panel.
    /// </summary>
    public void UnLockSkill(bool isOK)
    {
        if (isOK)
        {
            SkillConfig skill = m_skillList[s_saveButtonIndex];
            if (!skill.isGet())
            {
                GameHelper.dealPay(skill, DealReason.购买Item, m_payPosFrom, (isConfirm) =>
                {
                    UIQuickToBuyView.Hide();
                    if (isConfirm)
                    {
                        //保存技能
                        PKRecordUserSkill.Instance.SetRoleSkillID(m_role.showIndex, s_saveButtonIndex);
                    }
                    OnClose();
                });
            }
        }
        else
        {
            UIQuickToBuyView.Hide();
            OnClose();
        }
    }

    public void OnClickQuickUpGrade()
    {
        SkillConfig skill = m_skillList[s_saveButtonIndex];
        HowinLog.Log("itemID", skill.itemID);
        if (skill.isGet() && !skill.isMaxLevel())
        {
            // Records 2, the selected role index and the slot, joined by underscores; for example,
            // role 1 and slot 3 give 2_1_3.
            MissionOrderCensor.instance.RecordForCharge10 = string.Format("{0}_{1}_{2}", 2, ChallengeManager.SelectRoleIndex, s_saveButtonIndex);
            GameHelper.dealPay(skill, DealReason.快速升级技能, m_payPosFrom);
        }
    }

    public void OnClickConfirm()
    {
        SkillConfig skill = m_skillList[s_saveButtonIndex];
        // The price shown in the dialog comes from this unlock pay config.
        PayConfigItem item = PayConfigManager.getPayConfig(skill.getPayConfigIDUnlock());
        if (!skill.isGet())
        {
            // The purchase goes through UnLockSkill, which the dialog calls with the player's
            // answer.
            UIQuickToBuyView.Show("提 示", skill.Iitem.name + "尚未购买,是否花费" + item.priceInDiamond + "钻石购买该技能？", skill.highSkillName, "购 买", null, UnLockSkill, false);
        }
        else
        {
            //保存技能
            PKRecordUserSkill.Instance.SetRoleSkillID(m_role.showIndex, s_saveButtonIndex);
            OnClose();
        }
    }

    #region "图标技巧视频"

    public void OnClickVideo()
    {
        GameHelper.ShowDomobVideo(DomobVideoPosType.PK赛技能解锁, OnVideoPlaySuccess);
        return;
    }

    void OnVideoPlaySuccess()
    {
        OnClose();
        // Marks the slot as a bit in SkillUI.skillID before trying to fire the skill; for example,
        // slot 2 sets the bit worth 4.
        SkillUI.skillID |= (1 << s_saveButtonIndex);
        if (!LTUIInterface.instance.mInf.UseSkill(m_skillList[s_saveButtonIndex], s_saveButtonIndex))
        {
            UIManager.instance.showAlertTip("无法释放该技能");
        }
        return;
    }
    #endregion

    /// <summary>
    /// The callback runs last, after the preview is hidden and PrepareForMatchPanel is shown.
    /// </summary>
    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        LTUIInterface.instance.PreviewScenes_Show(false);
        PrepareForMatchPanel.Show();
        if (m_callBack != null)
            m_callBack();
    }
    public override void Cancel()
    {
        OnClose();
    }

    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        // Events are ignored while the panel is not enabled.
        if (!GameHelper.isOnEnable(this))
            return;
        ItemUpgradeEvent itemUpgradeEvent = (ItemUpgradeEvent)evt;
        // Only upgrades of items that are skills trigger a redraw.
        if (SkillManager.instance.isItemIDExistSKillManger((int)itemUpgradeEvent.itemId))
        {
            Refresh();
        }
    }

    void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        if (!GameHelper.isOnEnable(this))
            return;
        Refresh();
    }

    void OnEnablef()
    {
    }

    /// <summary>
    /// The listeners added here are removed in OnDisable, so they are active only while the panel
    /// is enabled.
    /// </summary>
    new public void OnEnable()
    {
        base.OnEnable();
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }

    new public void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }


    public void OnDestroy()
    {
    }
}
