/*
 * Shows a one-off gift offer in one of two tiers, lists its items, and on a successful payment
 * grants those items and closes. The static Show asks UIManager to display the panel, then calls
 * initPage on the instance that Awake stored, so ShowPanel must have awakened the panel first.
 * initPage records the tier and close callback that OnBuyClick and the purchase results read
 * later, and rebuilds the item grid from that tier's item string. The close button appears at once
 * on some SDK channels and otherwise after DelayTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIGiftPackAPanel : MonoBehaviour
{
    /// <summary>
    /// Seconds before the close button appears on channels where it starts hidden.
    /// </summary>
    public float DelayTime = 3f;

    private const string NameA = "UIGiftPackAPanel";

    private static UIGiftPackAPanel instance;

    public GameObject CloseBtn;
    public UILabel PriceLbl;
    public GameObject GiftPrefab;
    public UIGrid Grid;

    /// <summary>
    /// Invoked with false only from ClosePanel; a successful purchase hides the panel without
    /// calling it.
    /// </summary>
    private CallBack_Void_B closeCallback;

    private bool is2RMBGift;

    /// <summary>
    /// Parsed by ConfigAnalyse.ChangeStringToItems in initPage; the resulting list is exactly what
    /// a successful purchase grants.
    /// </summary>
    private string RMB2Gifts = "1_20,1300_2,1301_1";
    private string RMB10Gifts = "105_1,1_10,1301_5";
    private List<Item> Gifts = new List<Item>();
    void Awake()
    {
        instance = this;
    }

    public static void Show(bool is2RMBGift, CallBack_Void_B callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(NameA, depth);
        instance.initPage(is2RMBGift, callback);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(NameA, true);
    }

    public void ClosePanel()
    {
        Hide();
        if (closeCallback != null)
        {
            closeCallback(false);
        }
    }

    private void initPage(bool is2RMBGift, CallBack_Void_B callback)
    {
        closeCallback = callback;
        this.is2RMBGift = is2RMBGift;

        if (AldeniaManager.instance.aldeniaSDK.isOperators() || AldeniaManager.instance.aldeniaSDK.is4399())
        {
            CloseBtn.SetActive(true);
        }
        else
        {
            CloseBtn.SetActive(false);
            // The coroutine is started by its string name, so renaming showCloseBtn would stop the
            // delayed button from ever appearing.
            StartCoroutine("showCloseBtn");
        }
        
        PriceLbl.text = is2RMBGift ? "是否花费2元，立即购买超值礼包" : "是否花费10元，立即购买福运礼包";
        Gifts.Clear();
        // Clearing the old children first keeps a reopened panel from stacking the previous tier's
        // items.
        Grid.transform.DeleteAllChild();
        Gifts = ConfigAnalyse.ChangeStringToItems(is2RMBGift ? RMB2Gifts : RMB10Gifts);
        for (int i = 0; i < Gifts.Count; i++)
        {
            GameObject go = NGUITools.AddChild(Grid.gameObject, GiftPrefab);
            ChestGiftItem item = go.GetComponent<ChestGiftItem>();
            item.Show(Gifts[i]);
        }

        Grid.Reposition();
    }

    private IEnumerator showCloseBtn()
    {
        yield return new WaitForSeconds(DelayTime);
        CloseBtn.SetActive(true);
    }

    public void OnBuyClick()
    {
        if (is2RMBGift)
        {
            LogSender.SaveIntentPayInfo(PayReason.Other, (int)ID.PAY2RMB, -1, -1, PayPos.服务器_二元购买特殊礼包, "");
            PaymentManager.instance.StartBuyItem(-1, 1, 20, buy2RMBResult);        
        }
        else
        {
            PayTools.BuyItem((int)ID.PAY10RMB, 5, 1, PayPos.服务器_十元购买福运礼包,buy10RMBResult);
        }
    }

    private void buy2RMBResult(bool success, int cid, int num)
    {
        if (success)
        {
            // Grants from the list built in initPage, so the reward always matches the tier shown.
            foreach(Item g in Gifts)
            {
                ItemManager.instance.AddItem(g.itemId, g.Count);
            }
            EndlessManager.instance.IsGet2RMBGift = true;
            Hide();
        }
    }

    private void buy10RMBResult(bool success)
    {
        if (success)
        {
            foreach (Item g in Gifts)
            {
                ItemManager.instance.AddItem(g.itemId, g.Count);
            }
            Hide();
        }
    }
}
