/*
 * LoginQHSuccess sets isLoginSuccess, then, when MainUI.instance exists, sets HasQihuLogin on
 * LTUIInterface and hides MainUI's login button, discarding any exception thrown there.
 */
using UnityEngine;
using System;

public class UIListenerSDKMessage : MonoBehaviour {
    public bool isLoginSuccess = false;
    public void LoginQHSuccess()
    {
        isLoginSuccess = true;
        try
        {

            // Skipped when MainUI is absent, leaving only isLoginSuccess set.
            if (MainUI.instance != null)
            {
                Debug.Log("LoginQHSuccess");
                LTUIInterface.instance.HasQihuLogin = true;
                MainUI.instance.HideqihuLoginBtn();
            }
        }
        catch (Exception)
        {
        }
    }
    public void LoginQHFail()
    {
        isLoginSuccess = true;
        try
        {
            
        }
        catch (Exception)
        {
        }
    }
}
