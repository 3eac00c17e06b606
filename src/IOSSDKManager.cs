using System;
using UnityEngine;

/// <summary>
/// The iOS SDK bridge, created on first use. This build runs no iOS SDK: no ad is ready, the
/// native alert answers its close button, and exit goes to the publisher's SDK.
/// </summary>
public class IOSSDKManager : MonoBehaviour
{
    private static IOSSDKManager _instance;

    public static IOSSDKManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("IOSSDKManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<IOSSDKManager>();
            }
            return _instance;
        }
    }

    public bool CanShowAd(int _pos)
    {
        return false;
    }

    /// <summary>
    /// The callback gets (result, type, code, time); type 1 is a video.
    /// </summary>
    public void ShowAdAndVideo(int _pos, Action<bool, int, AdResultCode, float> _callBack)
    {
        if (_callBack != null)
            _callBack(false, 1, AdResultCode.AD_NOT_LOAD_FAILED, 0f);
    }

    public void GetMailPage()
    {
        AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
    }

    /// <summary>
    /// Answers the index of the button pressed: "1", the second (close) button.
    /// </summary>
    public void ShowIOSAlertView(string title, string message, string button0, string button1, Action<string> _callBack)
    {
        Debug.Log("IOSAlertView " + title + ": " + message);
        if (_callBack != null)
            _callBack("1");
    }

    public void ExitApp()
    {
        GMGSDK.ExitGame();
    }
}
