/*
 * Plays a flash animation panel and runs two callbacks around it. Show opens the panel through
 * UIManager and starts the animation. The coroutine fires the first callback at the animation's
 * midpoint and the second at its end, then hides the view and closes the panel. Show relies on
 * Awake having set the instance.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 当前游戏中有多个地方需要用到白屏处理
/// </summary>
public class WhiteScreenUI : MonoBehaviour {
    public const string c_name = "WhiteScreenUI";

    public DOTweenAnimation m_animationBlackView;

    private static WhiteScreenUI s_instance;
    private CallBack_Void m_callbackBlackViewAni;
    private CallBack_Void m_callbackBlackEnd;

    public static WhiteScreenUI instance
    {
        get { return s_instance; }
    }

    void Awake()
    {
        s_instance = this;
    }

    public static void Show(CallBack_Void callback1,CallBack_Void callback2)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        instance.OnEnablef(callback1,callback2);
    }

    void OnEnablef(CallBack_Void callback1, CallBack_Void callback2)
    {
        ShowBlackViewAni(callback1,callback2);
    }

    public void ShowBlackViewAni(CallBack_Void callback1, CallBack_Void callback2)
    {
        m_animationBlackView.gameObject.SetActive(true);
        // Rewinding before restarting makes each call replay the tween from its start.
        m_animationBlackView.DORewind();
        m_animationBlackView.DORestart();
        m_callbackBlackViewAni = callback1;
        m_callbackBlackEnd = callback2;

        // Started by name so the same name can stop it at the end of the coroutine.
        StartCoroutine("coroutine_balckViewAni");
    }

    IEnumerator coroutine_balckViewAni()
    {
        // Midpoint is delay + duration*loops/2. For example, a delay of 0.2, a duration of 0.5 and
        // 2 loops give 0.7 s.
        yield return new WaitForSeconds(m_animationBlackView.delay + m_animationBlackView.duration * m_animationBlackView.loops / 2);

        if (m_callbackBlackViewAni != null)
        {
            m_callbackBlackViewAni();
            
            m_callbackBlackViewAni = null;
        }

        // Waits the other half of the looped duration, so the second callback fires when the
        // animation finishes.
        yield return new WaitForSeconds(m_animationBlackView.duration * m_animationBlackView.loops / 2);

        if (m_callbackBlackEnd != null)
            m_callbackBlackEnd();

        m_animationBlackView.gameObject.SetActive(false);

        close();

        StopCoroutine("coroutine_balckViewAni");
    }

    public void close()
    {
        UIManager.instance.HidePanel(c_name, false);
    }
}
