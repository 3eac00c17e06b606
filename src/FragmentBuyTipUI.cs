/*
 * Prompts the player to buy missing fragments with diamonds or coins. Show stores a
 * FragmentBuyData, and Refresh turns its pay config into a total price and the prompt text.
 * OnClickBuy then either spends the currency and grants the item, or, when the balance is short,
 * starts a currency purchase; the diamond purchase's callback repeats the spend. m_PayConfigPrice
 * and m_TotalPrice are set by Refresh and read by both buy paths, so Show must run before any
 * click.
 */
using UnityEngine;
using UnityEngine.UI;


public class FragmentBuyTipUI : MonoBehaviour
{
    public static FragmentBuyTipUI instance;
    public Text textDescribe;

    public FragmentBuyData m_BuyData;

    Item m_BuyItem;
    PayConfigItem m_PayConfigPrice;

    /// <summary>
    /// Set only by Refresh, and it keeps its last value when the pay config has neither a coin nor
    /// a diamond price.
    /// </summary>
    int m_TotalPrice = 0;

    void Awake()
    {
        instance = this;

    }

    public static void Show(FragmentBuyData _buyData)
    {
        UIManager.instance.ShowPanel("currentUI/FragmentBuyTipUI");
        // Stored before Refresh, which reads it.
        FragmentBuyTipUI.instance.m_BuyData = _buyData;

        instance.Refresh();

    }

    void Refresh()
    {
        m_BuyItem = ItemManager.instance.GetItem(m_BuyData.buyItemId);

        m_PayConfigPrice = PayConfigManager.getPayConfig(m_BuyData.FragmentPayconfigId);
        // The coin price is used when it is positive, otherwise the diamond price; e.g. coin 0,
        // diamond 5 and count 3 give a total of 15.
        if (m_PayConfigPrice.priceInCoin > 0)
        {
            m_TotalPrice = m_PayConfigPrice.priceInCoin * m_BuyData.FragmentCount;
        }
        else if (m_PayConfigPrice.priceInDiamond > 0)
        {
            m_TotalPrice = m_PayConfigPrice.priceInDiamond * m_BuyData.FragmentCount ;
        }
        else
        {
            Debug.LogError("没有购买类型");
        }
        
        textDescribe.text = "冰淇淋不足，是否花费" + m_TotalPrice +"个钻石购买" + m_BuyData.FragmentCount +"个冰淇淋？";
        // Each later assignment overwrites the text, so the new-year wording appears only when
        // both flags are on.
        if (DataController.instance.isOpenWinterParty)
        {
            textDescribe.text = "圣诞雪人不足，是否花费" + m_TotalPrice + "个钻石购买" + m_BuyData.FragmentCount + "个圣诞雪人？";
            if (DataController.instance.isOpenNewYearParty)
            {
                textDescribe.text = "新年金猪不足，是否花费" + m_TotalPrice + "个钻石购买" + m_BuyData.FragmentCount + "个新年金猪？";
            }
        }
    }

    public void OnClickBuy()
    {
        bool hasEnough = false;
        // Stays 0 when neither price is positive, so neither purchase branch below runs.
        ItemID m_CurrentBuyItem = 0;

        if (m_BuyData == null)
        {
            Debug.LogError("找不到计费点");
        }
        else
        {

            // Diamonds are checked before coins here.
            if (m_PayConfigPrice.priceInDiamond > 0)
            {
                m_CurrentBuyItem = ItemID.ITEM_ID_DIAMOND;
                hasEnough = ItemManager.instance.GetItem(ItemID.ITEM_ID_DIAMOND).Count >= m_TotalPrice;

            }
            else if (m_PayConfigPrice.priceInCoin > 0)
            {
                m_CurrentBuyItem = ItemID.ITEM_ID_COIN;
                hasEnough = ItemManager.instance.GetItem(ItemID.ITEM_ID_COIN).Count >= m_TotalPrice;
            }

            if (!hasEnough)
            {
                // 进行购买跳转提示，记录购买抓取点
                if (m_CurrentBuyItem == ItemID.ITEM_ID_COIN)
                {
                    LogSender.SaveIntentPayInfo(PayReason.EXCHANGE, (int)m_CurrentBuyItem, 1, m_TotalPrice, PayPos.POS_GIFT_COMMON_BUY, "");
                    // Passes no callback, so nothing here completes the fragment purchase once the
                    // coins are bought.
                    PaymentManager.instance.StartBuyItem(-1, m_CurrentBuyItem, m_TotalPrice);
                }
                else if (m_CurrentBuyItem == ItemID.ITEM_ID_DIAMOND)
                {
                    LogSender.SaveIntentPayInfo(PayReason.EXCHANGE, (int)m_CurrentBuyItem, 1, m_TotalPrice, PayPos.POS_GIFT_COMMON_BUY, "");
                    PaymentManager.instance.StartBuyItem(-1, (int)m_CurrentBuyItem, m_TotalPrice, PayExchangeCallBack);
                }
            }
            else
            {
                // The result of UseItem gates the grant, so a failed spend grants nothing and
                // leaves the panel open.
                if (m_PayConfigPrice.priceInDiamond > 0)
                {
                    if (ItemManager.instance.UseItem(ItemID.ITEM_ID_DIAMOND, m_TotalPrice))
                    {
                        UIManager.instance.showAlertTip("购买成功！");
                        ItemManager.instance.AddItem(m_BuyItem.itemId, m_BuyData.FragmentCount);
                        UIManager.instance.HidePanel("currentUI/FragmentBuyTipUI");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs after a diamond purchase started by OnClickBuy. On success it retries spending
    /// m_TotalPrice diamonds and then grants FragmentCount of the item, as the direct path does.
    /// The two int parameters are not read.
    /// </summary>
    void PayExchangeCallBack(bool _result, int _param1, int _param2)
    {
        if (_result)
        {
            if (ItemManager.instance.UseItem(ItemID.ITEM_ID_DIAMOND, m_TotalPrice))
            {
                UIManager.instance.showAlertTip("购买成功！");
                ItemManager.instance.AddItem(m_BuyItem.itemId, m_BuyData.FragmentCount);
                UIManager.instance.HidePanel("currentUI/FragmentBuyTipUI");
            }
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/FragmentBuyTipUI");
    }
}
