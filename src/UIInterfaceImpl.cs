using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run side that the NGUI-era panels reach through LTUIInterface.mInf: the run state, props from
/// the prop bar, the PK skills and attacks, the menu stage's greeting. Set in LTUIInterface.Awake.
/// </summary>
public class UIInterfaceImpl : UIInterface
{
    readonly List<int> m_cacheSkills = new List<int>();

    public void playHumanHello(GameObject player)
    {
        Animation anim = player != null ? player.GetComponentInChildren<Animation>() : null;
        if (anim != null) anim.Play("hello");
    }

    public bool IsGameRunState()
    {
        return Master.gameState == GameState.Running;
    }

    public bool isTutorial()
    {
        return GameUI.is_Guide;
    }

    /// <summary>Starts the prop on the runner; cdTime gets the prop's time, the cooldown of the bar's button.</summary>
    public bool UseProp(PropType type, ref float cdTime)
    {
        if (!IsGameRunState() || PropManager.instance == null) return false;
        bool used;
        switch (type)
        {
            case PropType.Magnet: used = PropManager.instance.UseMagnet(true, false); break;
            case PropType.Shield: used = PropManager.instance.UseShield(true, false); break;
            case PropType.DoubleCoin: used = PropManager.instance.UseDoubleCoin(true, false); break;
            default: return false;
        }
        if (used) cdTime = PropManager.instance.GetPropTime(type);
        return used;
    }

    /// <summary>A video prop of the PK run: attack adds to the PK damage bonus, defend shows its buff, the health pack heals num% of the maximum.</summary>
    public void UseProp(UIPropInfo prop)
    {
        PKGameRunPanel panel = PKGameRunPanel.instance;
        switch (prop.type)
        {
            case UIPropInfo.PropInfoType.攻击:
                GameDataManager.addVal(G_DataType.PVP战斗伤害增加, prop.num);
                if (panel != null) panel.ShowBuff(PKGameRunPanel.TypeBuff.Attack, 1, prop.num);
                break;
            case UIPropInfo.PropInfoType.防御:
                if (panel != null) panel.ShowBuff(PKGameRunPanel.TypeBuff.Defense, 1, prop.num);
                break;
            case UIPropInfo.PropInfoType.生命:
                int max = GameDataManager.getVali(G_DataType.mode_pk_playerMaxHP);
                GameDataManager.setVal(G_DataType.mode_pk_playerCurHP, Mathf.Min(max, GameDataManager.getVali(G_DataType.mode_pk_playerCurHP) + max * prop.num / 100));
                if (panel != null) panel.m_playeBlood.UpdateBlood(false);
                break;
        }
    }

    /// <summary>A PK skill is released only in the run and only when the player owns it.</summary>
    public bool UseSkill(SkillConfig skill, int index)
    {
        if (!IsGameRunState() || skill == null || !skill.isGet()) return false;
        return Release("ReleaseSkill", skill.skillID);
    }

    public bool roleReleaseSpecialAttack() { return Release("ReleaseSpecialAttack", 0); }

    public bool roleReleasePKFinishAttack() { return Release("ReleasePKFinishAttack", 0); }

    public bool roleReleasePKRoll() { return Release("ReleasePKRoll", 0); }

    bool Release(string message, int value)
    {
        if (!IsGameRunState() || PlayerControl.self == null) return false;
        PlayerControl.self.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    public void initCacheSkill(List<int> skillIds)
    {
        m_cacheSkills.Clear();
        if (skillIds != null) m_cacheSkills.AddRange(skillIds);
    }

    public int getSkillItemId(int skillId)
    {
        SkillConfig skill = SkillManager.instance.getSkillAttrsBySkillID(skillId);
        return skill != null ? skill.itemID : -1;
    }

    /// <summary>The boss of the current theme while it is not beaten yet; -1 when there is none.</summary>
    public int GetNextBossId()
    {
        BossManager bosses = BossManager.self;
        if (bosses == null || bosses.isBeatCurThemeBoss || bosses.curBossInfo == null) return -1;
        return (int)bosses.curBossInfo.bossType;
    }
}
