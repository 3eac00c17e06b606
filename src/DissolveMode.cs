/*
 * Runs a character preview on enable. It sets a "_DissolvePercent" float on the shared material of
 * every child renderer from 0 toward 0.5 over half of m_delayTs, then triggers the role's swing,
 * waits for that state to finish, plays "Weapon3Selected" with the select effects, and waits again
 * before triggering the pet. Alongside this, weapon 1 is shown on enable and swapped for weapon 2
 * after m_weaponDelay. Coroutines are started and stopped by name, so a re-enable restarts each
 * sequence instead of stacking copies. OnDisable writes 0 back to the materials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DissolveMode : MonoBehaviour {

    private Renderer[] m_renderers;
    public float m_delayTs = 0f;

    public Animator m_roleAnimator;
    public Animator m_petAnimator;


    public GameObject[] selectEffect;  

    private float m_ts = 0f;

    public GameObject m_weapon1;
    public GameObject m_weapon2;

    public float m_weaponDelay;

    void Awake()
    {
        // Passing true includes inactive children, so renderers that are switched off at Awake
        // still receive the dissolve value later.
        m_renderers = this.gameObject.GetComponentsInChildren<Renderer>(true);
    }

    void OnEnable()
    {
        HowinLog.Error("Length", m_renderers.Length);
        
        HowinLog.Log("OnEnable", m_ts);
        // Resetting the elapsed time makes every enable replay the dissolve from the start.
        m_ts = 0f;
        if (selectEffect != null)
        {
            for (int i = 0; i < selectEffect.Length; ++i)
            {
                selectEffect[i].SetActive(false);
            }
        }

        // Stopping by string only affects coroutines started with the string overload, which is
        // why the next line starts it by name.
        this.StopCoroutine("UpdateDissolve");
        this.StartCoroutine("UpdateDissolve");

        ShowWeapon1();
    }

    public void ShowWeapon1()
    {
        if (m_weapon1 != null)
            m_weapon1.SetActive(true);
        if (m_weapon2 != null)
            m_weapon2.SetActive(false);

        StopCoroutine("WaitTsTurnToWeapon");
        StartCoroutine("WaitTsTurnToWeapon");        
    }

    public void ShowWeapon2()
    {
        if (m_weapon1 != null)
            m_weapon1.SetActive(false);
        if (m_weapon2 != null)
            m_weapon2.SetActive(true);
    }

    IEnumerator WaitTsTurnToWeapon()
    {
        yield return new WaitForSeconds(m_weaponDelay);
        ShowWeapon2();
    }

    IEnumerator UpdateDissolve()
    {
        // With m_delayTs = 2 the loop runs while m_ts < 1, so SetDissolve writes values from 0 up
        // to just under 0.5 before the swing starts.
        while (m_ts < (m_delayTs / 2f))
        {
            SetDissolve(m_ts);
            yield return new WaitForFixedUpdate();
            m_ts += Time.deltaTime;
        }

        PlayRoleWeaponAnimation();

        this.StopCoroutine("UpdateDissolve");
        yield return null;
    }

    IEnumerator CheckRoleAnimatorFinish()
    {
        AnimatorStateInfo info;
        do
        {
            yield return null;
            // Polls layer 0 once per frame until normalizedTime reaches 1, which means the current
            // state has played through once.
            info = m_roleAnimator.GetCurrentAnimatorStateInfo(0);         
        } while (info.normalizedTime < 1);

        PlaySlectRoleAnimation();
        StopCoroutine("CheckRoleAnimatorFinish");

    }

    IEnumerator CheckPetAnimatorFinish()
    {
        AnimatorStateInfo info;
        do
        {
            yield return null;
            // This reads the role animator, not the pet animator, so the pet trigger waits for the
            // role's current state to play through.
            info = m_roleAnimator.GetCurrentAnimatorStateInfo(0);
        } while (info.normalizedTime < 1);

        StopCoroutine("CheckPetAnimatorFinish");

        PlaySlectPetAnimation();
    }

    void OnDisable()
    {
        SetDissolve(0);
    }

    void SetDissolve(float ts = 0f)
    {
        foreach (Renderer renderer in m_renderers)
        {
            // sharedMaterial is the material asset itself, so the change reaches every renderer
            // that uses the same material, not only this object.
            renderer.sharedMaterial.SetFloat("_DissolvePercent", ts / m_delayTs);
        }
    }

    //种下宠物并开始切换动作
    void PlaySlectPetAnimation()
    {
        if (m_petAnimator == null)
            return;
        m_petAnimator.SetTrigger("IsSelect");
        m_petAnimator.SetInteger("selectId", 2);
    }

    //切换武器外形
    void PlaySlectRoleAnimation()
    {
        if (m_roleAnimator == null)
            return;

			// Play jumps straight to the named state instead of going through a trigger and
			// transition.
			m_roleAnimator.Play ("Weapon3Selected");

        if (selectEffect != null)
        {
            for (int i = 0; i < selectEffect.Length; ++i)
            {


                selectEffect[i].SetActive(true);
                ParticleSystem[] particelSys = selectEffect[i].GetComponentsInChildren<ParticleSystem>();                
                for (int ii = 0; ii < particelSys.Length; ii++)
                {
                    // A running system is stopped and cleared first so each selection restarts the
                    // particles from empty.
                    if (particelSys[ii].isPlaying) {
                        particelSys[ii].Stop ();
                        particelSys [ii].Clear (true);
                    }
                    particelSys[ii].Play();
                }

                Animator[] animSys = selectEffect[i].GetComponentsInChildren<Animator>();
                foreach (var a in animSys)
                {
                    a.Play(0);
                    // Update(0) applies the first frame of the restarted state immediately instead
                    // of on the next frame.
                    a.Update(0);
                }
            }
        }         

        StartCoroutine("CheckPetAnimatorFinish");
    }

    //播发动作
    void PlayRoleWeaponAnimation()
    {
        if (m_roleAnimator == null)
            return;
        m_roleAnimator.SetTrigger("IsSwing");
        StartCoroutine("CheckRoleAnimatorFinish");
    }

    /// <summary>
    /// With next set, it checks the state being transitioned into on layer 0. Otherwise it checks
    /// the current state.
    /// </summary>
    public bool IsName(string name, bool next = false)
    {
        if (next)
            return m_roleAnimator.GetNextAnimatorStateInfo(0).IsName(name);
        else
            return m_roleAnimator.GetCurrentAnimatorStateInfo(0).IsName(name);
    }
}
