/*
 * Passes a click on one skill slot, identified by m_index, to PKSkillPanel.
 */
using UnityEngine;

public class PKSkillButton : MonoBehaviour
{
    public int m_index;

    private CallBack_SkillSelect s_CallBack;
    private CallBack_Skill_Pay s_CallBack_Pay;

    void Awake()
    {
        // PKSkillPanel.instance must already be set when this Awake runs.
        s_CallBack = new CallBack_SkillSelect(PKSkillPanel.instance.RefreshButtonsStatus);
        s_CallBack_Pay = new CallBack_Skill_Pay(PKSkillPanel.instance.RefreshButtons);
    }

    public void OnClick()
    {
        // RefreshButtonsStatus stores the index first, and RefreshButtons and PlaySmallVideo then
        // read it.
        if (s_CallBack != null)
            s_CallBack(m_index);
        if (s_CallBack_Pay != null)
            s_CallBack_Pay();
        PKSkillPanel.instance.PlaySmallVideo();
        PKSkillPanel.instance.RefreshSkillName(m_index);
    }
}
