/*
 * Show opens the panel and binds the role and close callback. It then selects a skill, colours the
 * level texts and sets up the pay button. The selected index m_index drives Current, which the
 * refresh, video and pay handlers all read, and both refreshes run again after a deal. Closing
 * stops the video and fires the stored callback once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// A role's skills (RoleAttr.skillInfoIds, rows of the skill table): the skill buttons (SkillButton)
/// select one, whose name, level and description show, with its unlock or upgrade button on the pay
/// pipeline and a short preview video.
/// </summary>
public class SkillUI : IptvPanel
{
    public const string Name = "SkillUI";
    public static SkillUI instance;
    /// <summary>The skills a video granted for the next match, one bit a skill slot.</summary>
    public static int skillID;

    public Text m_textName;
    public Text m_textDesc;
    public List<Text> m_levelTexts = new List<Text>();
    public ButtonPayConfig m_buttonPay;
    public VideoPlayer m_video;
    public string m_strUnlock = "解锁";
    public string m_strUpgrade = "升级";
    public string m_strMax = "已满级";
    public Color m_colorSelected = Color.yellow;
    public Color m_colorNormal = Color.white;

    RoleAttr m_role;
    CallBack_Void m_onClose;
    PayPosCustom m_payPos;
    int m_index;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int roleItemId, CallBack_Void onClose = null, int skillIndex = -1, PayPosCustom payPos = PayPosCustom.NULL)
    {
        // instance is set only in Awake, so the panel must have woken by the time the lines below
        // run.
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.m_role = RoleManager.instance.GetRoleAttrsByItemID(roleItemId);
        instance.m_onClose = onClose;
        instance.m_payPos = payPos;
        // A negative skillIndex, the default, selects the first skill.
        int index = skillIndex < 0 ? 0 : skillIndex;
        instance.RefreshButtonsStatus(index);
        instance.SetLevelTextColor(index);
        instance.RefreshButtons();
    }

    SkillConfig Current
    {
        get
        {
            // Null when no role is bound or the index is past the role's skill list; the texts
            // then stay empty and the pay button hides.
            if (m_role == null || m_index >= m_role.skillInfoIds.Count) return null;
            return SkillManager.instance.getSkillAttrsBySkillID(m_role.skillInfoIds[m_index]);
        }
    }

    /// <summary>Selects skill index and shows its name, description and every skill's level.</summary>
    public void RefreshButtonsStatus(int index)
    {
        m_index = index;
        SkillConfig skill = Current;
        m_textName.text = skill == null ? "" : skill.skillName;
        m_textDesc.text = skill == null ? "" : skill.desc;
        for (int i = 0; i < m_levelTexts.Count; i++)
        {
            SkillConfig s = m_role != null && i < m_role.skillInfoIds.Count ? SkillManager.instance.getSkillAttrsBySkillID(m_role.skillInfoIds[i]) : null;
            // Owned skills show "LV." and their level, unowned ones show m_strUnlock, and slots
            // beyond the role's skills stay empty.
            m_levelTexts[i].text = s == null ? "" : (s.isGet() ? "LV." + GameHelper.getLevel(s) : m_strUnlock);
        }
    }

    public void SetLevelTextColor(int index)
    {
        for (int i = 0; i < m_levelTexts.Count; i++)
            m_levelTexts[i].color = i == index ? m_colorSelected : m_colorNormal;
    }

    public void RefreshButtons()
    {
        SkillConfig skill = Current;
        if (skill == null)
        {
            m_buttonPay.gameObject.SetActive(false);
            return;
        }
        // Owned skills pay the upgrade price for their current level, enabled only while below max
        // level; other skills pay the unlock price.
        if (skill.isGet())
            m_buttonPay.init(skill.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(skill)), () => !GameHelper.isMaxLevel(skill), m_strUpgrade, m_strMax, TypeButtonPay.PayType3, GameHelper.getLevel(skill));
        else
            m_buttonPay.init(skill.getPayConfigIDUnlock(), null, m_strUnlock, null, TypeButtonPay.PayType3);
    }

    public void PlaySmallVideo()
    {
        SkillConfig skill = Current;
        if (skill == null) return;
        m_video.url = "Video/Skill_" + skill.skillID;
        m_video.Play();
    }

    public void OnClickPay()
    {
        SkillConfig skill = Current;
        if (skill == null) return;
        MusicManager.instance.PlayButtonClick();
        DealReason reason = skill.isGet() ? DealReason.Upgrade : DealReason.Unlock;
        // Upgrading at max level is ignored before any payment starts.
        if (reason == DealReason.Upgrade && GameHelper.isMaxLevel(skill)) return;
        GameHelper.dealPay(skill, reason, m_payPos, (bool paid) =>
        {
            // Both refreshes run whatever paid is, so the panel shows the skill's current state.
            RefreshButtonsStatus(m_index);
            RefreshButtons();
        });
    }

    public void OnClose()
    {
        if (m_video.isPlaying) m_video.Stop();
        UIManager.instance.HidePanel(Name);
        // The callback is cleared before it runs, so a callback that closes or reopens the panel
        // cannot trigger it twice.
        CallBack_Void onClose = m_onClose;
        m_onClose = null;
        if (onClose != null) onClose();
    }

    public override void Cancel()
    {
        OnClose();
    }
}
