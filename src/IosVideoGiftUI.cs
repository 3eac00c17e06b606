/*
 * Offers a one-time video reward of 30 diamonds. Show does nothing once the saved
 * IOSVIDEOGIFT_ISBUY flag is 1, and a finished video sets that flag and closes the panel. The
 * position given to Show is kept for the next play.
 */
using UnityEngine;

public class IosVideoGiftUI : MonoBehaviour
{
    public const string Name = "IosVideoGiftUI";

    static IosVideoType m_FromPos;

    public static void Show(IosVideoType _pos = IosVideoType.视频礼包)
    {
        if (GetIsTodayBuy()) {
            return;
        }
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1500);
        m_FromPos = _pos;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    public void OnClickPlayVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "iOS视频礼包界面", "iOS视频按钮", "");
        
        // In the editor the reward is granted directly, after the flag is saved and the panel is
        // closed.
        if (Application.isEditor)
        {
            SaveTodayIsBuy(true);
            OnClose();
            ItemManager.instance.AddItem((int)Item_ID.ITEM_ID_DIAMOND, 30);
        }
        else
            IosFreeVideoManager.PlayVideo(m_FromPos, (int)Item_ID.ITEM_ID_DIAMOND, 30, () => { SaveTodayIsBuy(true); OnClose(); });
    } 

    public static void SaveTodayIsBuy(bool _isBuy)
    {
        PlayerUtils.Save("IOSVIDEOGIFT_ISBUY", _isBuy ? 1 : 0);
    }
     
    static bool GetIsTodayBuy()
    {
        return PlayerUtils.GetInt("IOSVIDEOGIFT_ISBUY", 0) == 1;
    }
}
