/*
 * Decides whether to open a gift panel when a page asks. The server string is parsed lazily into
 * one ShowGiftItem per page. TryShow then checks the per-page show count, whether the gift can
 * still be bought and a percentage roll, and opens the matching panel above the top one.
 */
using System.Collections.Generic;

/// <summary>
/// Gift pushes per page, from the server value "ShowGiftsBox": comma-separated
/// "giftType_pageId_showRate_showTimes". With no value nothing is pushed.
/// </summary>
public class ShowGiftsBoxManager
{
    public static ShowGiftsBoxManager Instance
    {
        get
        {
            if (_instance == null) _instance = new ShowGiftsBoxManager();
            return _instance;
        }
    }
    private static ShowGiftsBoxManager _instance;

    private Dictionary<ShowGiftsPushPageId, ShowGiftItem> configs;
    private readonly Dictionary<ShowGiftsPushPageId, int> shownTimes = new Dictionary<ShowGiftsPushPageId, int>();

    ShowGiftItem GetConfig(ShowGiftsPushPageId pageId)
    {
        // Parsed once on the first lookup; later changes to the server value are not read.
        if (configs == null)
        {
            configs = new Dictionary<ShowGiftsPushPageId, ShowGiftItem>();
            string val = ServerData.GetStringParam("ShowGiftsBox", "");
            if (!string.IsNullOrEmpty(val))
            {
                foreach (string one in val.Split(','))
                {
                    string[] vals = one.Split('_');
                    // Entries with fewer than four parts are skipped, and a part that fails to
                    // parse leaves 0. For example, "3_2_30_1" gives gift type 3, page 2, rate 30
                    // and one show.
                    if (vals.Length < 4) continue;
                    ShowGiftItem item = new ShowGiftItem();
                    int v;
                    int.TryParse(vals[0], out v); item.giftType = (ShowGiftItemType)v;
                    int.TryParse(vals[1], out item.pageId);
                    int.TryParse(vals[2], out item.showRate);
                    int.TryParse(vals[3], out item.showTimes);
                    // A later entry for the same page replaces an earlier one.
                    configs[(ShowGiftsPushPageId)item.pageId] = item;
                }
            }
        }
        ShowGiftItem found;
        return configs.TryGetValue(pageId, out found) ? found : null;
    }

    public ShowGiftItem GetUIKillBeastPageConfig() { return GetConfig(ShowGiftsPushPageId.天天打怪兽界面); }

    public ShowGiftItem GetRedPaperPageConfig() { return GetConfig(ShowGiftsPushPageId.抢红包界面); }

    /// <summary>A gift is pushed only while it can still be bought.</summary>
    public bool CanPushGift(ShowGiftsPushGiftType type)
    {
        switch (type)
        {
            case ShowGiftsPushGiftType.奥特家族大礼包:
                return !RoleManager.instance.IsAllRoleUnlock() && !RoleManager.instance.IsRoleGiftHasBuy();
            case ShowGiftsPushGiftType.新手礼包:
            case ShowGiftsPushGiftType.双礼包:
                ChargeItem gift = PaymentManager.instance.FindChargeItemByTag(DoubleGiftBoxManager.Instance.giftTag);
                // Pushable only if the tagged charge item exists and its first content's charge id
                // has never been paid.
                return gift != null && PaymentManager.instance.GetPaySuccessTimes(gift.content[0].chargeId) == 0;
            default:
                return true;
        }
    }

    /// <summary>Rolls the page's chance and, up to its show times a session, opens its gift page.</summary>
    public void TryShow(ShowGiftsPushPageId pageId)
    {
        ShowGiftItem item = GetConfig(pageId);
        if (item == null) return;
        int times;
        shownTimes.TryGetValue(pageId, out times);
        // Counts are kept in memory only, per page, and start at zero.
        if (times >= item.showTimes) return;
        ShowGiftsPushGiftType type = (ShowGiftsPushGiftType)item.giftType;
        if (!CanPushGift(type)) return;
        // Range(0,100) returns 0 to 99, so showRate 30 passes 30 times in 100; 0 never shows and
        // 100 or more always does.
        if (UnityEngine.Random.Range(0, 100) >= item.showRate) return;
        // The show is counted only after the roll passes, before the panel opens.
        shownTimes[pageId] = times + 1;
        // Opens 1500 above the current top panel so the gift panel covers it.
        int depth = UIManager.instance.GetTopPanelZ() + 1500;
        switch (type)
        {
            case ShowGiftsPushGiftType.奥特家族大礼包: FightGiftUI.Show(EnterGifType.family, depth); break;
            case ShowGiftsPushGiftType.装备大礼包: UIManager.instance.ShowPanel("EquipGiftPanel", depth); break;
            case ShowGiftsPushGiftType.宠物大礼包: PetGiftUI.Show(); break;
            case ShowGiftsPushGiftType.武器大礼包: UIWeaponGiftPanel.Show(depth); break;
            case ShowGiftsPushGiftType.新手礼包: LittleGiftPanel.Show(depth); break;
            case ShowGiftsPushGiftType.双礼包: DoubleGiftBoxUI.Show((GiftPushPageId)(int)pageId, true, true, false); break;
            default: SuperGiftPanel.Show(); break;
        }
    }
}
