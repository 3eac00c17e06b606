/*
 * Starter gift panel. Show opens it above the top panel, plays the starter-gift sound and sets the
 * button text. Buying pays by the "newPlayerGift" tag; on success it grants a fixed bundle of
 * items, marks the starter gift as given, shows a tip and hides the panel.
 */
using UnityEngine;


/// <summary>
/// 新手礼包界面
/// </summary>
public class LittleGiftPanel : MonoBehaviour {

    /// <summary>
    /// 界面名
    /// </summary>
    const string Name = "LittleGiftPanel";
    static LittleGiftPanel instance;
    public UILabel BtnName;
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    public static void Show(int depth = 0)
    {
        if (depth <= 0)
            depth = UIManager.instance.GetTopPanelZ() + 700;
        UIManager.instance.ShowPanel(Name, depth);
        MusicManager.instance.PlayNewPlayerGif();
        // The button shows the 0.1 price wording only while the validate UI is on; otherwise it
        // shows the free wording.
        instance.BtnName.text = EndlessManager.instance.IsShowValidateUI() ? "0.1元购买" : "获得";
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }



    public void OnBuyClick()
    {
        LogSender.SaveIntentPayInfo(PayReason.Buy, 1014, -1, -1, PayPos.FIRST_GIFT_UI_BUY);
        PaymentManager.instance.StartPayByTag(-1, "newPlayerGift", 1, BuyLittleGiftResult);
    }

    /// <summary>
    /// 计费结果回调
    /// </summary>
    private void BuyLittleGiftResult(bool result, int cid, int num)
    {
        if (result)
        {
           // The fixed bundle is 20 diamonds, 5000 gold, 2 magnets, and 2 each of items 1300 and
           // 1301.
           ItemManager.instance.AddItem(ItemID.DIAMONDS, 20);
           ItemManager.instance.AddItem(ItemID.GOLD, 5000);
           ItemManager.instance.AddItem(ItemID.MAGNET, 2);
           ItemManager.instance.AddItem(1300, 2);
           ItemManager.instance.AddItem(1301, 2);
           // The starter gift is marked as given before the panel closes.
           LTUIInterface.instance.SetNewPlayerGift();
           UIManager.instance.showAlertTip("恭喜你获得新手礼包");
           OnClose();
        }
    }
    public void OnClose()
    {
        Hide();
    }
}
