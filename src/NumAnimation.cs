/*
 * Counts a text label up from 0 to a target over about m_AnimTime seconds, adding a fixed step
 * each frame in Update until the target is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NumAnimation : MonoBehaviour {

    public Text textNum;

    private int m_Speed = 1;
    private int cur_Num = 0;
    private int m_TotalNum = 0;
    public static float m_AnimTime = 2.5f;
    private bool Is_StartAnim = false;

    private int m_Frame = 50;

    public void StartNumAnim(int _num)
    {
        m_TotalNum = _num;
        cur_Num = 0;
        Is_StartAnim = true;

        // The step assumes 50 frames a second: 1000 over 2.5 s gives 1000 / 125 = 8 per frame, and
        // any target below 125 gets a step of 1.
        m_Speed = Mathf.FloorToInt(_num / (m_Frame * m_AnimTime));

        if (m_Speed == 0)
        {
            m_Speed = 1;
        }
    }

    void Update()
    {
        if (Is_StartAnim)
        {
            // The last step snaps to the exact total, so a remainder smaller than the step never
            // overshoots.
            if (m_TotalNum - cur_Num > m_Speed)
            {
                cur_Num = cur_Num + m_Speed;
                textNum.text = cur_Num.ToString();
            }
            else
            {
                cur_Num = m_TotalNum;
                textNum.text = cur_Num.ToString();
                Is_StartAnim = false;
            }
        }
    }
}
