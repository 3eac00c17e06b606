/*
 * Shows completed achievements one at a time as a banner that slides in, waits and slides out.
 * ShowTips adds entries to a queue and starts the animation for the head entry. The coroutine
 * removes the head when it finishes and starts the next one until the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 成就达成后顶端提示界面特效显示
/// </summary>
public class AchievementTipsUI : MonoBehaviour {

    public static AchievementTipsUI instance;

    public GameObject objContent;                   //成就解锁提示框
    public Text textTips;                           //成就解锁提示内容
    /// <summary>
    /// m_HeightAdd is declared with no comment.
    /// </summary>
    public float m_HeightAdd = 60f;                 //两个条文之间的高度差

    public Vector3 m_StartPos = new Vector3(0f, 150f, 0f);      //提示条初始位置
    public float m_StartInTime = 0.5f;              //提示条移入时间
    public float m_StopTime = 1f;                   //提示条等待时间

    public Vector3 m_EndPos = new Vector3(0f, -175f, 0f);       //提示条重置位置
    public float m_EndOutTime = 0.5f;               //提示条移出时间

    private List<AchievementAttr> m_CompleteList = new List<AchievementAttr>();                //成就完成列表

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 触发成就完成提示
    /// </summary>
    /// <param name="_list"></param>
    public void ShowTips(List<AchievementAttr> _list)
    {
        // Stopping interrupts the current banner. Its entry has not been removed yet, so it stays
        // at the head and replays from the start before the new entries.
        StopAllCoroutines();
        objContent.SetActive(false);
        if (_list != null && _list.Count > 0)
        {
            m_CompleteList.AddRange(_list);
            StartTisp();
        }
    }

    /// <summary>
    /// 提示条初始化
    /// </summary>
    private void StartTisp()
    {
        StopAllCoroutines();
        // Only the head entry's text is shown; the rest wait in the queue.
        textTips.text = m_CompleteList[0].describe + "\n";
        StartCoroutine(StartTipsAnim());
    }
	
    /// <summary>
    /// 提示条上下移入移出动效
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartTipsAnim()
    {
        objContent.transform.localPosition = m_StartPos;
        objContent.SetActive(true);
        objContent.transform.DOLocalMove(m_EndPos, m_StartInTime);
        // With the defaults, each tip takes 0.5 s in, 1 s held and 0.5 s out, 2 s in all, so three
        // queued tips take about 6 s.
        yield return new WaitForSeconds(m_StartInTime + m_StopTime);
        objContent.transform.DOLocalMove(m_StartPos, m_EndOutTime);
        yield return new WaitForSeconds(m_EndOutTime);
        objContent.SetActive(false);
        // The head is removed only after its banner has fully left.
        m_CompleteList.RemoveAt(0);
        if (m_CompleteList.Count > 0)
        {
            StartTisp();
        }
    }
}
