/*
 * Plays a weapon upgrade animation and, once it reaches a set point, restarts or pauses the child
 * DOTween animations, can show a particle object, and after a further delay runs a transition
 * callback. PlayWeaponAnimator starts CheckAnimatorFinish, which polls the animator each frame.
 * OnEnable gathers and pauses the tweens first, so SetDOTweenShow has them. AdaptEffectScale
 * separately scales child particle systems by the effect's world scale and replays them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WeaponAnimationControl : MonoBehaviour
{
    public Animator m_animator;
    public GameObject m_particle;
    private CallBack_Void callBack;
    /// <summary>
    /// Normalized animation time to wait for, clamped to 0..1; 0.5 continues halfway through the
    /// clip.
    /// </summary>
    public float m_delay = 1f;
    public float m_particlemDelay = 0f;
    public bool m_isPlayParticle = false;
    private DOTweenAnimation[] m_dotWeen;
    /// <summary>
    /// step 1前置动画 2 中间 3 后置
    /// </summary>
    public int m_step = 2;
    public void PlayWeaponAnimator(bool isPlay)
    {
        if (m_animator != null)
            m_animator.GetComponent<Animator>().enabled = isPlay;
        if (isPlay)
            m_animator.Play("武器升级");

        if (!isPlay)
            SetDOTweenShow();

        m_animator.SetTrigger("upgrade");
        // Stopping by name before starting keeps only one poll running per call; Unity's string
        // form of StopCoroutine only stops coroutines started by name.
        StopCoroutine("CheckAnimatorFinish");
        StartCoroutine("CheckAnimatorFinish");

        // The callback is set only while the transitions panel is active; the coroutine yields a
        // frame before it reads anything, so it sees this assignment.
        if (TransitionsPanel.instance != null && GameHelper.isOnEnable(TransitionsPanel.instance))
        {
            callBack = new CallBack_Void(TransitionsPanel.instance.WaitAnimation);
        }
    }

    void OnEnable()
    {
        InitDOTweenShow();
    }
    void InitDOTweenShow() 
    {
        m_dotWeen = transform.GetComponentsInChildren<DOTweenAnimation>(true);
        foreach (var item in m_dotWeen)
        {
            item.DOPause();
        }
    }
    void SetDOTweenShow()
    {
        HowinLog.Error("m_step", m_step);
        // Pauses the tweens for the middle step while the weapon UI exists but is inactive;
        // otherwise restarts them from the start.
        if (m_step == 2 && WeaponUI.instance != null && !WeaponUI.instance.gameObject.activeSelf)
        {
            foreach (var item in m_dotWeen)
            {
                item.DOPause();
            }
        }
        else
        {
            foreach (var item in m_dotWeen)
            {
                item.DORestart();
            }
        }
    }

    IEnumerator CheckAnimatorFinish()
    {
        AnimatorStateInfo anim;
        do
        {
            // Yields before the first read so the state set by Play and SetTrigger is in effect.
            yield return null;
            anim = m_animator.GetCurrentAnimatorStateInfo(0);
        }
        while (anim.normalizedTime < Mathf.Clamp(m_delay, 0, 1));


		SetDOTweenShow();
        if (m_isPlayParticle && m_particle != null)
            m_particle.SetActive(true);

        
        yield return new WaitForSeconds(m_particlemDelay);
		
        // The callback runs once and is then cleared; the particle object is hidden only on this
        // path.
        if (callBack != null)
        {		
            if (m_particle != null)
                m_particle.SetActive(false);

            callBack();
            
            callBack = null;
        }
    }

    /// <summary>
    /// 适配粒子播放
    /// </summary>
    /// <param name="effect"></param>
    public void AdaptEffectScale(Transform effect)
    {
        if (effect != null)
        {
            if (effect.gameObject.activeSelf)
            {
                ParticleSystem[] particles = effect.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i < particles.Length; i++)
                {
                    ParticleSystem.MainModule main = particles[i].main;
                    // Scales by world x scale, so lossyScale.x 0.5 halves start size and speed;
                    // each call multiplies again, so repeated calls compound.
                    main.startSizeMultiplier *= effect.lossyScale.x;
                    main.startSpeedMultiplier *= effect.lossyScale.x;
                }
                PlayEffect(particles);
            }
        }
    }
    /// <summary>
    /// 播放特效并重置循环
    /// </summary>
    /// <param name="particles"></param>
    void PlayEffect(ParticleSystem[] particles)
    {
        if (particles == null || particles.Length == 0)
            return;
        float delay = particles[0].duration;
        for (int i = 0; i < particles.Length; i++)
        {
            // A system that is already playing is stopped and cleared so Play restarts it from the
            // beginning.
            if (particles[i].isPlaying)
            {
                particles[i].Stop();
                particles[i].Clear();
            }
            particles[i].Play();
            if (i >= particles.Length - 1) break;
            if (delay < particles[i + 1].duration)
            {
                delay = particles[i + 1].duration;
            }
            HowinLog.Error("delay", delay);
        }

    }
}
