/*
 * Drives the cooldown button for the PK roll action. Clicking fires the roll and starts a
 * countdown that updates a radial fill, a one-decimal number and an active marker. m_time holds
 * the seconds left, and Update counts it down only while the game is running. When it reaches
 * zero, Update restarts the tween and plays the one-shot particles, which start the looping
 * particles after m_FloopDelay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PKSkillRoll : MonoBehaviour
{
    public Image m_imageCD;
    public Text m_textCD;
    public Image m_imageIcon;
    /// <summary>
    /// Seconds of cooldown left; zero means the roll is ready.
    /// </summary>
    public float m_time = 0;
    /// <summary>
    /// Full cooldown length, used as the divisor for the fill amount.
    /// </summary>
    public float CDTime = 0;


    public DG.Tweening.DOTweenAnimation m_tweenAniamtion = null;
    public GameObject m_objectActive;
    public GameObject m_objectOnce;
    public GameObject m_objectLoop;
    public float m_FloopDelay = 1f;
    public float m_FloopDuration = 2f;
    private ParticleSystem[] m_particleOnce;
    private ParticleSystem[] m_particleLoop;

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
        m_objectActive.SetActive(m_time <= 0);
    }

    public void initPop()
    {
        if (m_tweenAniamtion != null) m_tweenAniamtion.DORestart();
    }

    private void RefreshIcon()
    {
        GameHelper.SetSpriteCustom(m_imageIcon, "UI_fangun");
    }

    private void RefreshTextCD()
    {
        if (m_textCD == null) return;
        // Below 0.1 s the number is blanked; otherwise it shows one decimal, so 2.46 shows 2.5.
        if (m_time < 0.1f)
        {
            m_textCD.text = null;
        }
        else
        {
            m_textCD.text = string.Format("{0:N1}", m_time);
        }
    }

    protected virtual void RefreshProgressCD()
    {
        if (m_time < 0.001f) { m_time = 0; }
        // The fill is the fraction of cooldown left; for example, 2 of 5 seconds gives 0.4.
        m_imageCD.fillAmount = m_time / CDTime;
    }

    void playOnce()
    {
        m_objectOnce.SetActive(true);
        // The particle systems are looked up once and then reused.
        if (m_particleOnce == null) { m_particleOnce = m_objectOnce.GetComponentsInChildren<ParticleSystem>(); }
        for (int i = 0; i < m_particleOnce.Length; i++)
        {
            m_particleOnce[i].Clear();
            m_particleOnce[i].Play();
        }
        playLoop();
    }

    void playLoop()
    {
        // The coroutine is started by name so that the by-name StopCoroutine can cancel a pending
        // loop before a new one starts.
        StopCoroutine("coritine_loop");
        StartCoroutine("coritine_loop");
    }

    IEnumerator coritine_loop()
    {
        yield return new WaitForSeconds(m_FloopDelay);
        m_objectLoop.SetActive(true);
        if (m_particleLoop == null) { m_particleLoop = m_objectLoop.GetComponentsInChildren<ParticleSystem>(); }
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
                m_time -= Time.deltaTime;
                // Values under 0.1 snap to zero, so the ready effects fire on a single frame per
                // cooldown.
                if (m_time < 0.1f) { m_time = 0; }
                if (m_time == 0)
                {
                    if (m_tweenAniamtion != null) m_tweenAniamtion.DORestart();
                    playOnce();
                }
                RefreshProgressCD();
                RefreshTextCD();
                RefreshActive();
            }
        }
    }

    public virtual void OnClickSkill()
    {
        if (m_time > 0)
        {
            Debug.Log("技能正在恢复中！");
        }
        else
        if (useSkill())
        {
            // The cooldown starts only when the roll was released; its length comes from
            // PKGameRunPanel.
            m_time = PKGameRunPanel.instance.GetRollCDTime();
        }
        else
        {
            UIManager.instance.showAlertTip("暂时不可用!");
        }
    }

    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevelEvent);
        m_time = 0;
        m_objectOnce.SetActive(false);
        // An inactive object returns here, before any effects are started or anything is drawn.
        if (!gameObject.activeSelf)
        {
            return;
        }
        playLoop();
        Refresh();
    }

    IEnumerator GetCDTime()
    {
        yield return new WaitForSeconds(0.1f);
        m_time = 0;
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevelEvent);
    }

    /// <summary>
    /// Empty hook called on ItemUpgradeEvent, which derived classes can override.
    /// </summary>
    protected virtual void onLevelEvent(object sender, GameEvent evt)
    {
    }

    protected bool useSkill()
    {
        return LTUIInterface.instance.mInf.roleReleasePKRoll();
    }
}
