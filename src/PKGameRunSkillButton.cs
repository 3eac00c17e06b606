/*
 * Drives one skill button in the running PK game. It holds a skill config and a remaining cooldown
 * in seconds, and shows that cooldown as a fill image, a countdown with one decimal and an active
 * marker. A click or OnIptvSkill calls useSkill to fire the skill through LTUIInterface. On
 * success it loads the cooldown from the static configs on PKGameRunSkillUI, chosen by m_index.
 * Update counts down only in the game's run state, and at zero it replays the pop tween and both
 * particle effects; init must come first, because every refresh reads m_skill.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class PKGameRunSkillButton : MonoBehaviour
{
    public float m_FloopDelay = 1.0f;
    public float m_FloopDuration = 2.0f;
    protected SkillConfig m_skill;
    public Image m_imageCD;
    public Text m_textCD;
    public Image m_imageIcon;
    /// <summary>
    /// Remaining cooldown in seconds; zero means ready, and any positive value blocks both use
    /// paths.
    /// </summary>
    protected float m_time;
    /// <summary>
    /// With 0, the cooldown length comes from the special skill config and the skill fires through
    /// UseSkill. Any other value fires the special attack, and only 1 gets a cooldown length.
    /// </summary>
    public int m_index;
    public DOTweenAnimation m_tweenAniamtion;
    public GameObject m_objectActive;
    public GameObject m_objectOnce;
    public GameObject m_objectLoop;
    private ParticleSystem[] m_particleOnce;
    private ParticleSystem[] m_particleLoop;

    public virtual void init(SkillConfig skill)
    {
        m_skill = skill;
        m_time = 0;
        // Coroutines cannot start on an inactive object, so an inactive button stores the skill
        // and resets the cooldown but skips the loop effect and the refresh.
        if (!gameObject.activeSelf)
        {
            return;
        }
        playLoop();
        Refresh();
    }
    public virtual bool isGet()
    {
        return m_skill.isGet();
    }
    protected void Refresh()
    {
        RefreshProgressCD();
        RefreshTextCD();
        RefreshIcon();
        RefreshActive();
    }
    private void RefreshActive()
    {
        if (m_objectActive == null) return;
        // The marker shows only once the cooldown has reached zero.
        m_objectActive.SetActive(m_time <= 0);
    }
    public void initPop()
    {
        if(m_tweenAniamtion != null)m_tweenAniamtion.DORestart();
    }
    private void RefreshIcon()
    {
        if (m_imageIcon != null)
        {
            GameHelper.SetSpriteCustom(m_imageIcon, m_skill.highSkillName);
        }
    }
    private void RefreshTextCD()
    {
        if (m_textCD == null) return;
        if (m_time <= 0)
        {
            m_textCD.text = null;
        }
        else
        {
            // For example, 2.34 seconds left shows as "2.3".
            m_textCD.text = string.Format("{0:N1}", m_time);
        }
        
    }
    protected virtual void RefreshProgressCD()
    {
        if (m_index == 0)
        {
            // The fill is the share of the full cooldown still remaining: 3 seconds left of 10
            // gives 0.3. Indices other than 0 and 1 leave the fill as it was, and each static
            // getter rereads the configs through InitSkills.
            m_imageCD.fillAmount = m_time / PKGameRunSkillUI.s_pkSkillSpecialButton.cdTime;
        }
        else if(m_index == 1)
        {
            m_imageCD.fillAmount = m_time/PKGameRunSkillUI.s_pkSkillSelfButton.cdTime;
        }
    }
    private void playOnce()
    {
        m_objectOnce.SetActive(true);
        // Particle systems are looked up once and cached; Clear before Play restarts them from
        // empty.
        if (m_particleOnce == null) {
            m_particleOnce = m_objectOnce.GetComponentsInChildren<ParticleSystem>();
        }
        for (int i = 0; i < m_particleOnce.Length; i++)
        {
            m_particleOnce[i].Clear();
            m_particleOnce[i].Play();
        }
        playLoop();
    }
    private void playLoop()
    {
        // Stopping by the same name first leaves only one pending loop start, since StopCoroutine
        // with a string stops only coroutines started by name.
        StopCoroutine("coritine_loop");
        StartCoroutine("coritine_loop");
    }
    private IEnumerator coritine_loop()
    {
        yield return new WaitForSeconds(m_FloopDelay);
        m_objectLoop.SetActive(true);
        if (m_particleLoop == null) {
            m_particleLoop = m_objectLoop.GetComponentsInChildren<ParticleSystem>();
        }
        for (int i = 0; i < m_particleLoop.Length; i++)
        {
            m_particleLoop[i].Clear();
            m_particleLoop[i].Play();
        }
    }
    public void Update()
    {
        if (LTUIInterface.instance.mInf.IsGameRunState())
        {
            if (m_time > 0)
            {
                // Clamping to zero lets the exact comparison below match once: 0.01 seconds left
                // with a 0.016 frame gives 0, which fires the effects, and later frames skip this
                // block.
                m_time = Mathf.Max(0f, m_time - Time.deltaTime);
                if (m_time == 0f)
                {
                    if (m_tweenAniamtion != null) m_tweenAniamtion.DORestart();
                    playOnce();
                }
                // Refreshes run only while counting, so the last one, at zero, shows an empty
                // fill, no text and the active marker.
                RefreshProgressCD();
                RefreshTextCD();
                RefreshActive();
            }
        }
    }
    public virtual bool OnIptvSkill()
    {
        // Returns false both during cooldown and when the skill cannot fire, with no feedback to
        // the user; the cooldown starts only on success.
        if (m_time > 0)
        {
            return false;
        }
        if (useSkill())
        {
            if (m_index == 0)
            {
                m_time = PKGameRunSkillUI.s_pkSkillSpecialButton.cdTime;
            }
            else if (m_index == 1)
            {
                m_time = PKGameRunSkillUI.s_pkSkillSelfButton.cdTime;
            }
            return true;
        }
        return false;
    }
    public virtual void OnClickSkill()
    {
        // Same rule as OnIptvSkill, but it logs during cooldown and shows an alert tip when the
        // skill cannot fire.
        if (m_time > 0)
        {
            Debug.Log("技能正在恢复中！");
        }
        else
        {
            if (useSkill())
            {
                if (m_index == 0)
                {
                    m_time = PKGameRunSkillUI.s_pkSkillSpecialButton.cdTime;
                }
                else if (m_index == 1)
                {
                    m_time = PKGameRunSkillUI.s_pkSkillSelfButton.cdTime;
                }
            }
            else
            {
                UIManager.instance.showAlertTip("暂时不可用!");
            }
        }
    }
    public void OnEnable()
    {
        // Registered while enabled and removed in OnDisable; onLevelEvent is empty here, for
        // subclasses to override.
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevelEvent);
    }
    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevelEvent);
    }
    protected virtual void onLevelEvent(object sender, GameEvent evt)
    {
    }
    protected bool useSkill()
    {
        if (m_index == 0)
        {
            return LTUIInterface.instance.mInf.UseSkill(m_skill, m_index);
        }
        else
        {
            // Any index other than 0 ignores m_skill and asks for the role's special attack.
            return LTUIInterface.instance.mInf.roleReleaseSpecialAttack();
        }
    }
}
