/*
 * A monthly gift panel that opens above the current top panel, hides again on close and passes
 * info clicks on to MonthGiftMgr; Awake stores the component in the static instance that Show
 * depends on.
 */
using UnityEngine;

public class GiftCUPayMonthlyUI : MonoBehaviour {
    const string Name = "GiftCUPayMonthlyPanel";
    public static int monthDayCount = 30;

    public static GiftCUPayMonthlyUI instance;

    public PayReceiveType myType = PayReceiveType.待购买;

    public UILabel textBuyBtn;
    public UILabel describeText;
    public GameObject objBuyBtn;

    public GameObject[] vipGifts;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Needs an awake instance, because RefreshPage is called on the static instance right after
    /// showing.
    /// </summary>
    public static void Show()
    {
        // The depth is set 1000 above the current top panel so this panel draws over whatever is
        // already showing.
        UIManager.instance.ShowPanel("GiftCUPayMonthlyPanel", UIManager.instance.GetTopPanelZ() + 1000);
        instance.RefreshPage();
    }

    void RefreshPage()
    {
    }

    void SetDescribeText() 
    {
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("GiftCUPayMonthlyPanel", true);
    }

    public void OnButtonReceive()
    {

    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public static bool IsCanShow()
    {
        return false;
    }

    public void OnClickInfoButton()
    {
        // While no MonthGiftMgr has run Awake, the info click is simply dropped.
        if (MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
}
