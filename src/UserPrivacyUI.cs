/*
 * Drives the user privacy agreement panel. Show opens it through UIManager, and the button
 * handlers exit through the SDK or open the privacy and service pages. The agreement handler
 * records consent and moves on to the opening CG.
 */
using UnityEngine;

/// <summary>
/// 渠道用户隐私协议
/// </summary>
public class UserPrivacyUI : MonoBehaviour
{
    public const string Name = "UIUserPrivacy";

    public GameObject CGStartPrefab;
    public static UserPrivacyUI instance;
    void Awake()
    {
        // The static instance points at whichever panel woke last.
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name, 1000);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void OnclickExit()
    {        
        SDKManager.instance.sdkInstance.ExitGame();
    }
    /// <summary>
    /// 同意
    /// </summary>
    public void OnclickAgreement()
    {
        PlayerUtils.Save("isAgreePrivacy", 1); //同意了用户协议（书否签署过协议）
        UIManager.instance.HidePanel(Name, false);
        // The CG prefab and its skip panel are created only when the CG has not played yet;
        // otherwise only IsFirstEnterGame is cleared.
        if (!LTUIInterface.instance.IsCgStartPlay)
        {
            Instantiate(CGStartPrefab);
            UIManager.instance.ShowPanel("SkipCGPanel", 0);
        }
        else
        {
            LTUIInterface.instance.IsFirstEnterGame = false;
        }
    }
    /// <summary>
    /// 隐私条款
    /// </summary>
    public void OnclickUserPrivacy()
    {
        UserJumpAPI.jumpUserprivacyPage();
        Debug.LogError("111111");
    }
    /// <summary>
    /// 服务协议
    /// </summary>
    public void OnclickUserServer()
    {
        Debug.LogError("2222222");        
        UserJumpAPI.jumpUserServerPage();
    }
}
