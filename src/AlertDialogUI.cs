/*
 * Shows a dialog 1000 above the current top panel. Confirming only hides it, while the exit button
 * first raises the saved daily video-view count by one and then asks the iOS SDK manager to exit
 * the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialogUI : MonoBehaviour
{
    public static AlertDialogUI instance;
    void Awake()
    {
        instance = this;
    }  
    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/AlertDialogUI", UIManager.instance.GetTopPanelZ() + 1000);
        instance.Refresh();
    }

    public void Refresh()
    {
    }
    public void OnClickConfirm()
    {
        OnClose();
    }
    public void OnClickExitBtn()
    {
        int playVideoTimeInOneDay = PlayerUtils.GetInt("Play_Video_Times_In_One_Day", 0);//今日观看视频次数
        PlayerUtils.Save("Play_Video_Times_In_One_Day", playVideoTimeInOneDay + 1);//保存今日观看次数
        IOSSDKManager.instance.ExitApp();
    }
    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/AlertDialogUI", false);
    }
}
