/*
 * A click stores the button's show index in PetUI.instance.SetPetIndex and then calls
 * PetUI.Refresh with (false, true), which is bound in Awake.
 */
using UnityEngine;

public class PetButton : MonoBehaviour
{
    public int m_showIndex;
    private CallBack_Refresh s_CallBack;

    private void Awake()
    {
        s_CallBack = new CallBack_Refresh(PetUI.instance.Refresh);
    }
    /// <summary>
    /// 按钮切换角色
    /// </summary>
    public void OnClickBtn()
    {
        PetUI.instance.SetPetIndex = m_showIndex;
        if (s_CallBack != null) s_CallBack(false, true);
    }
}
