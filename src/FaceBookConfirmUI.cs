/*
 * Opens the Facebook confirm panel and keeps the caller's callback in a static field; confirming
 * starts a Facebook login and passes its success flag to that callback.
 */
using UnityEngine;

public class FaceBookConfirmUI : MonoBehaviour
{
    static CallBack_Void_B m_CallBack;

    public static void Show(CallBack_Void_B _callBack)
    {
        UIManager.instance.ShowPanel("currentUI/FaceBookConfirmUI", 0);
        m_CallBack = _callBack;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/FaceBookConfirmUI", false);
    }

    public void OnClickConfirmBtn()
    {
        FaceBookManager.instance.LoginFaceBook((result) => 
        {
            if(m_CallBack != null)
            {
                m_CallBack(result);
            }
        });
    }
}
