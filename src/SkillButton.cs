/*
 * Forwards a skill button click to the skill panel: its index goes to the selection and
 * level-colour callbacks, then the buttons refresh and a video plays.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{

    public int m_index;
    CallBack_SkillSelect s_CallBack;
    CallBack_Skill_Pay s_CallBack_Pay;
    void Awake()
    {
        s_CallBack = SkillUI.instance.RefreshButtonsStatus;
        s_CallBack += SkillUI.instance.SetLevelTextColor;
        s_CallBack_Pay = SkillUI.instance.RefreshButtons;
    }

    public void OnClick()
    {
        if (s_CallBack != null)
            s_CallBack(m_index);

        if (s_CallBack_Pay != null)
            s_CallBack_Pay();

        SkillUI.instance.PlaySmallVideo();
    }
}
