/*
 * Shows the price of one pay-config entry on a buy widget and can also set the buy button's label.
 * SetPrice loads the config, asks the static GetPriceType to sort it into one of seven
 * PayPriceType cases, and hides every price element. It then turns on only the elements that case
 * needs: the money label, the coin/diamond or fragment row, and an optional second-price row.
 * cur_PayConfigItem, cur_PayPriceType and m_Item hold the state of the last SetPrice call. Awake
 * sets the button label from m_DealReson. SetPrice can later replace it with a money label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayPriceHelper : MonoBehaviour {

    public Text textMoney;
    public GameObject objCoinOrDiamond;
    public Text textCoinOrDiamond;
    public Image imgCoinOrDiamond;
    public GameObject objSecondPrice;
    public Text textSecondPrice;
    public Image imgSecondPrice;
    public Text textBuyButton;
    public GameObject objSecondPriceTips;
    /// <summary>
    /// When this is true, textBuyButton is assigned and the config has a money price, SetPrice
    /// hides every price element and puts the money price into the button text instead.
    /// </summary>
    public bool Is_BuyAndPrice = false;
    /// <summary>
    /// Picks the button label in RefreshBuyButtonText; values other than 购买 and 满级 leave the label
    /// as it was authored.
    /// </summary>
    public DealReason m_DealReson;

    /// <summary>
    /// Starts as 免费 and is overwritten by every SetPrice call.
    /// </summary>
    PayPriceType cur_PayPriceType = PayPriceType.免费;
    PayConfigItem cur_PayConfigItem;
    /// <summary>
    /// The fragment item looked up by the most recent fragment branch of SetPrice; its Count is the
    /// amount the player already owns.
    /// </summary>
    Item m_Item;

    #region
    /// <summary>
    /// The button label is set once, here; SetPrice does not call RefreshBuyButtonText, so a "元购买"
    /// label it writes stays until the next Awake.
    /// </summary>
    void Awake () {
        RefreshBuyButtonText();
    }
    #endregion

    #region 刷新
    /// <summary>
    /// textMoney and objCoinOrDiamond are dereferenced without checks, so both must be assigned;
    /// objSecondPrice is optional and skipped when unassigned.
    /// </summary>
    public void HideAll () {
        textMoney.gameObject.SetActive(false);
        objCoinOrDiamond.SetActive(false);
        if (objSecondPrice != null)
        {objSecondPrice.SetActive(false);}
    }

    void RefreshBuyButtonText () {
        if (textBuyButton != null) {
            switch (m_DealReson) {
                case DealReason.购买:
                    // For 购买 the label depends on DataController's UseValidateUI: "购买" (buy) when
                    // it returns true, otherwise "领取" (claim).
                    if (DataController.instance.UseValidateUI()) {
                        textBuyButton.text = "购买";
                    } else {
                        textBuyButton.text = "领取";
                    }
                    break;
                case DealReason.满级:
                    textBuyButton.text = "一键满级";
                    break;
            }
        }
    }

    public void SetPrice (int _payConfigId, bool _isShowSecondPrice = true) {
        // Activating the widget first lets a hidden price widget become visible; HideAll then
        // clears whatever the previous call showed.
        this.gameObject.SetActive(true);
        HideAll();
        cur_PayConfigItem = PayConfigManager.getPayConfig(_payConfigId);
        // GetPriceType loads the same config again by id, so the type always matches
        // cur_PayConfigItem.
        cur_PayPriceType = GetPriceType(_payConfigId);

        switch (cur_PayPriceType) {
            case PayPriceType.免费:
                textMoney.text = "免费";
                textMoney.gameObject.SetActive(true);
                break;
            case PayPriceType.金币钻石:
                // Coin wins whenever it is positive; otherwise the diamond price is shown even if
                // it is zero. For example, coin 0 and diamond 50 shows "50" with the diamond
                // sprite.
                if (cur_PayConfigItem.priceInCoin > 0) {
                    textCoinOrDiamond.text = cur_PayConfigItem.priceInCoin.ToString();
                    ImageUtil.SetSprite(imgCoinOrDiamond, DataController.instance.CoinSpriteName);
                } else {
                    textCoinOrDiamond.text = cur_PayConfigItem.priceInDiamond.ToString();
                    ImageUtil.SetSprite(imgCoinOrDiamond, DataController.instance.DiamondSpriteName);
                }
                objCoinOrDiamond.SetActive(true);
                break;
            case PayPriceType.人民币:
                textMoney.text = cur_PayConfigItem.priceInMoney.ToString() + "元";
                textMoney.gameObject.SetActive(true);
                break;
            case PayPriceType.碎片:
                m_Item = ItemManager.instance.GetItem(cur_PayConfigItem.buyInFragmentId);
                // Formatted as owned/needed: 3 owned of a 10-fragment price shows "3/10". This
                // case is chosen by buyInFragmentId alone, so a zero priceInFragment shows "3/0".
                textCoinOrDiamond.text = m_Item.Count + "/" + cur_PayConfigItem.priceInFragment.ToString();
                ImageUtil.SetSprite(imgCoinOrDiamond, m_Item.spriteName);
                objCoinOrDiamond.SetActive(true);
                break;
            case PayPriceType.金币钻石或碎片:
                if (cur_PayConfigItem.priceInCoin > 0) {
                    textCoinOrDiamond.text = cur_PayConfigItem.priceInCoin.ToString();
                    ImageUtil.SetSprite(imgCoinOrDiamond, DataController.instance.CoinSpriteName);
                } else {
                    textCoinOrDiamond.text = cur_PayConfigItem.priceInDiamond.ToString();
                    ImageUtil.SetSprite(imgCoinOrDiamond, DataController.instance.DiamondSpriteName);
                }
                objCoinOrDiamond.SetActive(true);
                // The second row needs both the caller's flag and an assigned objSecondPrice;
                // textSecondPrice and imgSecondPrice are then assumed assigned.
                if (_isShowSecondPrice && objSecondPrice != null) {
                    m_Item = ItemManager.instance.GetItem(cur_PayConfigItem.buyInFragmentId);
                    textSecondPrice.text = m_Item.Count + "/" + cur_PayConfigItem.priceInFragment.ToString();
                    ImageUtil.SetSprite(imgSecondPrice, m_Item.spriteName);
                    objSecondPrice.SetActive(true);
                }
                break;
            case PayPriceType.人民币或碎片:
                textMoney.text = cur_PayConfigItem.priceInMoney.ToString() + "元";
                textMoney.gameObject.SetActive(true);
                if (_isShowSecondPrice && objSecondPrice != null) {
                    m_Item = ItemManager.instance.GetItem(cur_PayConfigItem.buyInFragmentId);
                    textSecondPrice.text = m_Item.Count + "/" + cur_PayConfigItem.priceInFragment.ToString();
                    ImageUtil.SetSprite(imgSecondPrice, m_Item.spriteName);
                    objSecondPrice.SetActive(true);
                }
                break;
            case PayPriceType.人民币或金币钻石:
                // The money price takes the main label and coin or diamond moves to the second
                // row, using the same coin-before-diamond rule as above.
                textMoney.text = cur_PayConfigItem.priceInMoney.ToString() + "元";
                textMoney.gameObject.SetActive(true);
                if (_isShowSecondPrice && objSecondPrice != null) {
                    if (cur_PayConfigItem.priceInCoin > 0) {
                        textSecondPrice.text = cur_PayConfigItem.priceInCoin.ToString();
                        ImageUtil.SetSprite(imgSecondPrice, DataController.instance.CoinSpriteName);
                    } else {
                        textSecondPrice.text = cur_PayConfigItem.priceInDiamond.ToString();
                        ImageUtil.SetSprite(imgSecondPrice, DataController.instance.DiamondSpriteName);
                    }
                    objSecondPrice.SetActive(true);
                }
                break;
        }
        // Runs after the switch, so the labels already filled are hidden again. A money price of 6
        // turns the button into "6元购买".
        if (textBuyButton != null && Is_BuyAndPrice && cur_PayConfigItem.priceInMoney > 0) {
            HideAll();
            textBuyButton.text = cur_PayConfigItem.priceInMoney + "元购买";
        }
    }
    #endregion

    #region 公用方法
    /// <summary>
    /// Order sets precedence. Money comes first, and with money a coin or diamond price beats a
    /// fragment price: money 6, coin 0, diamond 0, fragment 5 gives 人民币或碎片. Coin or diamond is
    /// checked next. Only then does a positive buyInFragmentId give 碎片, and anything else is 免费.
    /// </summary>
    public static PayPriceType GetPriceType(int _payConfigId) {
        PayPriceType payPriceType = PayPriceType.免费;
        PayConfigItem payConfigItem = PayConfigManager.getPayConfig(_payConfigId);
        

        if (payConfigItem.priceInMoney > 0) {
            if (payConfigItem.priceInCoin > 0 || payConfigItem.priceInDiamond > 0) {
                payPriceType = PayPriceType.人民币或金币钻石;
            } else if(payConfigItem.priceInFragment > 0) {
                payPriceType = PayPriceType.人民币或碎片;                
            } else {
                payPriceType = PayPriceType.人民币;
            }
            return payPriceType;
        }

        if (payConfigItem.priceInCoin > 0 || payConfigItem.priceInDiamond > 0) {
            if (payConfigItem.priceInFragment > 0) {
                payPriceType = PayPriceType.金币钻石或碎片;
            } else {
                payPriceType = PayPriceType.金币钻石;
            }
            return payPriceType;
        }

        if (payConfigItem.buyInFragmentId > 0) {
            payPriceType = PayPriceType.碎片;
            return payPriceType;
        }

        payPriceType = PayPriceType.免费;
        return payPriceType;
    }
    #endregion
}
