/*
 * Show opens the panel 1500 above the top panel. It records the page, the diamond-or-gold variant
 * and whether the box was pushed, shows or hides the close button, and picks the title and content
 * text by variant. Buying logs the pay intent and starts a payment by gift tag. On success the
 * variant's amounts are added, an alert shows and the panel closes; a failed payment leaves the
 * panel open. Closing always sends a page log naming the page and push state.
 */
using UnityEngine;

/// <summary>
/// The first-charge gift pushed on a page: the new-player pack (tag "newPlayerGift") with its
/// diamonds or gold doubled. Bought with money through billing.
/// </summary>
public class DoubleGiftBoxUI : MonoBehaviour
{
    public const string Name = "DoubleGiftBoxUI";
    public static DoubleGiftBoxUI instance;

    public UILabel labTitle;
    public UILabel labContent;
    public GameObject btnClose;

    GiftPushPageId pageId;
    bool isDiamond;
    bool isPush;

    void Awake()
    {
        instance = this;
    }

    public static void Show(GiftPushPageId pageId, bool isDiamond, bool canClose, bool isPush)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1500);
        instance.pageId = pageId;
        instance.isDiamond = isDiamond;
        instance.isPush = isPush;
        instance.btnClose.SetActive(canClose);
        instance.labTitle.text = isDiamond ? "首充钻石双倍礼包" : "首充金币双倍礼包";
        instance.labContent.text = isDiamond ? "钻石×40 金币×5000 磁铁×2" : "钻石×20 金币×10000 磁铁×2";
    }

    public void OnBuyClick()
    {
        LogSender.SaveIntentPayInfo(PayReason.Buy, 1014, -1, -1, PayPos.FIRST_GIFT_UI_BUY);
        PaymentManager.instance.StartPayByTag(-1, DoubleGiftBoxManager.Instance.giftTag, 1, OnPayResult);
    }

    void OnPayResult(bool result, int cid, int num)
    {
        if (!result) return;
        // The diamond variant grants 40 diamonds and 5000 coins; the gold variant grants 20
        // diamonds and 10000 coins. Both add 2 magnets.
        ItemManager.instance.AddItem(ItemID.DIAMONDS, isDiamond ? 40 : 20);
        ItemManager.instance.AddItem(ItemID.GOLD, isDiamond ? 5000 : 10000);
        ItemManager.instance.AddItem(ItemID.MAGNET, 2);
        UIManager.instance.showAlertTip("恭喜你获得首充双倍礼包");
        OnClose();
    }

    public void OnClose()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, pageId.ToString(), isPush ? "推送双倍礼包关闭" : "双倍礼包关闭");
        UIManager.instance.HidePanel(Name);
    }
}
