/*
 * Two Unity components live here: a panel-shake helper exposed through a static instance, and a
 * weapon detail panel. InitMsg must run first: it caches the equipment config in m_qument, fills
 * the texts and sliders from level-based attack and fighting values, and sets up the two pay
 * buttons. The click handlers then read that cached config and send upgrade, evolution or
 * super-evolution purchases through GameHelper.dealPay, each with its own DealReason.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIShakeManger: MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last component to awaken replaces any earlier one, and reads
    /// before any Awake return null.
    /// </summary>
    static UIShakeManger s_instance;
    public static UIShakeManger instance { get { return s_instance; } }
    public GameObject m_obj;
    public float m_duration;
    public Vector3 m_strength;
    public int m_vibrato=10;
    public float m_randomness=90;

    private void Awake()
    {
        s_instance = this;
    }
    public void ShakePanel()
    {
        
        Tweener t = null;
        // Passing false for snapping lets the transform shake through fractional positions for
        // m_duration seconds.
        t=m_obj.transform.DOShakePosition(m_duration, m_strength, m_vibrato, m_randomness, false);
        t.OnComplete(() =>
        {
            // Returns the object to its parent's origin rather than to wherever it sat before the
            // shake.
            m_obj.transform.localPosition = new Vector3(0, 0, 0);
        });
    }
}
public class WeaponMsg : MonoBehaviour
{
    EquipmentConfig m_qument;//装备的数据

    public Text m_weaponName;//名称
    public Text m_lv;//等级
    public Text m_fight;//武力
    public Text m_attack;//攻击力

    public Slider m_curAttackValue;//当前攻击力的进度条
    public Slider m_nextAttackValue;//下一级攻击力的进度条
    public Slider m_curFightValue;//当前武力的进度条
    public Slider m_nextFightValue;//下一级武力的进度条
    public GameObject m_objectupgrade;
    public GameObject m_objectEvolution;
    public ButtonPayConfig m_buttonlUpgrade;//升级
    public ButtonPayConfig m_buttonEvolution;//进化

    public string m_strUpgrade;//升级文本
    public string m_strUpgradeMax;
    public string m_strEvolution;//进化文本
    public string m_strSupEvolution;

    public Image m_alreadyCarry;//是否携带
    /// <summary>
    /// showIndex picks the role whose carried weapon is compared with this config to show or hide
    /// the carry mark.
    /// </summary>
    public void InitMsg(EquipmentConfig config,int showIndex)
    {
        RoleAttr ra = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
        m_alreadyCarry.enabled = ra.getCurWeaponItemID() == config.itemID;

        m_qument = config;
        m_weaponName.text = config.Iitem.name;
        int id;
        // An equipmentID that is a multiple of 3 shows the full level range and uses the
        // super-evolution pay id. Other weapons show max minus one, and at max level the shown
        // level also drops by one, e.g. level 10 of max 10 displays 9/9.
        if (config.equipmentID % 3 == 0)
        {
            m_lv.text = GameHelper.getLevel(config) + "/" + config.getMaxLevel();       
            id = m_qument.getPayConfigIDSuperEvolution();
        }
        else
        {
            int lev = GameHelper.isMaxLevel(config) ? GameHelper.getLevel(config) - 1: GameHelper.getLevel(config);
            m_lv.text = lev + "/" + (config.getMaxLevel()-1);
            id = m_qument.getPayConfigIDEvolution();
        }
        int curAttackValue = config.getAttackDataByLevel(GameHelper.getLevel(config));
        int nextAttackValue = config.getAttackDataByLevel(GameHelper.getLevel(config) + 1);
        int attackValueMax = config.attackMax;

        int curFightValue = config.getFightingValueDataByLevel(GameHelper.getLevel(config));
        int nextFightValue = config.getFightingValueDataByLevel(GameHelper.getLevel(config) + 1);
        int fightValueMax = config.fightMax;

        m_attack.text = curAttackValue.ToString();
        m_fight.text = curFightValue.ToString();

        // Sliders show fractions of the config maximum, and the float casts keep this from
        // becoming integer division, e.g. attack 40 with attackMax 200 gives 0.2.
        m_curAttackValue.value = (float)curAttackValue / (float)attackValueMax;
        m_nextAttackValue.value = (float)nextAttackValue / (float)attackValueMax;
        m_curFightValue.value = (float)curFightValue / (float)fightValueMax;
        m_nextFightValue.value = (float)nextFightValue / (float)fightValueMax;
        m_objectupgrade.SetActive(m_qument.isGet());
        m_objectEvolution.SetActive(!GameHelper.isMaxLevel(m_qument));

        // At either evolution step level, the upgrade button shows the evolution text instead of
        // the upgrade text.
        string strUpgrade = GameHelper.getLevel(m_qument) == m_qument.evolutionStep1Lv || GameHelper.getLevel(m_qument) == m_qument.evolutionStep2Lv ? m_strEvolution : m_strUpgrade;
        // The condition lambda reads m_qument each time it is called, so it reflects the weapon's
        // state then: it holds only for an owned weapon below max level.
        m_buttonlUpgrade.init(m_qument.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_qument)), () =>
        {
            return m_qument.isGet() && !GameHelper.isMaxLevel(m_qument);
        }, strUpgrade, "", TypeButtonPay.buyCheck, GameHelper.getLevel(m_qument));
        // Without an evolution button assigned, setup ends after the upgrade button.
        if (m_buttonEvolution == null)
            return;
        m_buttonEvolution.init(id, () =>
        {
            // The evolution button's condition holds only while the weapon is not owned.
            return !m_qument.isGet();
        }, m_strSupEvolution, "", TypeButtonPay.buyOne,GameHelper.getLevel(m_qument));
    }
    public void OnClickUpgrade()
    {
        // This check compares against the item's Level field directly, not GameHelper.getLevel.
        if (m_qument.getMaxLevel() <= m_qument.Iitem.Level)
        {
            UIManager.instance.showAlertTip("武器已满级!");         
        }
        else
        {
            // At an evolution step level, the upgrade click is charged as that evolution stage,
            // with the current level's upgrade pay id and that stage's max level. Any other level
            // is a plain upgrade.
            if (GameHelper.getLevel(m_qument) == m_qument.evolutionStep1Lv)
            {
                GameHelper.dealPay(m_qument, DealReason.武器进化第一阶段, PayPosCustom.武器, m_qument.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_qument)), m_qument.getEvolutionMaxLevel());
            }
            else if (GameHelper.getLevel(m_qument) == m_qument.evolutionStep2Lv)
            {
                GameHelper.dealPay(m_qument, DealReason.武器进化第二阶段, PayPosCustom.武器, m_qument.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_qument)), m_qument.getSuperEvolutionMaxLevel());
            }
            else
            {
                GameHelper.dealPay(m_qument, DealReason.武器升级, PayPosCustom.武器);
            }
            Debug.LogError(GameHelper.getLevel(this.m_qument));
        }
       
    }
    public void OnClickEvolution()
    {
        // Before paying, stores a tag made of 1 and the selected role index, e.g. "1_2" for role
        // 2.
        MissionOrderCensor.instance.RecordForCharge1 = string.Format("{0}_{1}", 1, ChallengeManager.SelectRoleIndex);
        GameHelper.dealPay(m_qument, DealReason.武器进化第一阶段, PayPosCustom.武器, m_qument.getPayConfigIDEvolution(), m_qument.getEvolutionMaxLevel());
        Debug.LogError(GameHelper.getLevel(this.m_qument));
    }
    public void OnClickSuperEvolution()
    {
        MissionOrderCensor.instance.RecordForCharge2 = string.Format("{0}_{1}", 1, ChallengeManager.SelectRoleIndex);
        GameHelper.dealPay(m_qument, DealReason.武器进化第二阶段, PayPosCustom.武器);
        Debug.LogError(GameHelper.getLevel(this.m_qument));
    }
    public void OnClickBigBuyCheckEvolution()
    {
        // When the static big-button flag is off, this click does nothing.
        if (PackageConfigUI.s_isBigButton)
        {
            GameHelper.dealPay((IPayData)this.m_qument, DealReason.武器进化第一阶段, PayPosCustom.武器, this.m_qument.getPayConfigIDEvolution(), this.m_qument.getEvolutionMaxLevel(), (CallBack_Void_B)null);
        }
    }
    public void OnClickBigBuyCheckSuperEvolution()
    {
        if (PackageConfigUI.s_isBigButton)
        {
            GameHelper.dealPay((IPayData)this.m_qument, DealReason.武器进化第二阶段, PayPosCustom.武器, (CallBack_Void_B)null);
        }
    }
}
