using System.Collections.Generic;

/// <summary>
/// Pushes the new-player gift when a screen opens, from the server value "GiftPushPage":
/// comma-separated PushShowPage entries "pageId_showCount_percentage_pageType", pageId being the
/// PushUIDesPos. No value, no push; a bought gift is not pushed again.
/// </summary>
public class GiftPushManager
{
    private static GiftPushManager _instance;
    public static GiftPushManager instance
    {
        get
        {
            if (_instance == null) _instance = new GiftPushManager();
            return _instance;
        }
    }

    private List<PushShowPage> pages;
    private readonly Dictionary<PushUIDesPos, int> shownTimes = new Dictionary<PushUIDesPos, int>();

    PushShowPage GetPage(PushUIDesPos pos)
    {
        if (pages == null)
        {
            pages = new List<PushShowPage>();
            string val = ServerData.GetStringParam("GiftPushPage", "");
            if (!string.IsNullOrEmpty(val))
            {
                foreach (string one in val.Split(',')) pages.Add(new PushShowPage(one));
            }
        }
        return pages.Find(p => p.pageId == (int)pos);
    }

    public bool IsShowGiftUI(PushUIDesPos pos)
    {
        PushShowPage page = GetPage(pos);
        if (page == null) return false;
        int times;
        shownTimes.TryGetValue(pos, out times);
        if (times >= page.showCount) return false;
        if (!ShowGiftsBoxManager.Instance.CanPushGift(ShowGiftsPushGiftType.新手礼包)) return false;
        if (UnityEngine.Random.Range(0, 100) >= page.showPercentage) return false;
        shownTimes[pos] = times + 1;
        UIManager.instance.ShowPanel("LittleGiftPanel", UIManager.instance.GetTopPanelZ() + 700);
        return true;
    }
}
