/*
 * Describes one diamond-shop entry and drives its row in the shop. RefreshItem stores the entry
 * and sets the title, image, content text, price and whether the buy button can be pressed. That
 * state depends on buy-once history and, for all-roles or all-shoes gifts, on whether everything
 * is already unlocked. OnClickBuyButton sends the entry down one of several paths: an Android
 * rewarded video, the month-gift flow, the gift pay flow, or a direct item purchase. The last
 * three disable a buy-once button on success. Every handler reads cur_ItemAttr, so RefreshItem
 * must run before any click.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// 钻石商店数据
/// </summary>
[Serializable]
public class DiamondShopAttr
{
    public int id = 0;//第几个物品
    public int chargeId = 0;//充值表ID 支付sdk的参数
    public int itemId; //物品ID
    public int itemCount;//物品数量
    
    public string title = "超值";//标题
    public string content = "钻石x1";//内容名字
    public string giftContent = "赠送";
    public string price = "5元";//价格
    public string imageName = "UI_xr_zuanshi";
    /// <summary>
    /// These int fields act as flags, and only the value 1 switches a behavior on.
    /// </summary>
    public int isClickShowTip = 0;//是否点击显示内容
    public int isBuyOnce = 0;//是否只能购买一次
    public int isGift = 0;//是否需要检查是否解锁鞋子或者角色
    public int isMonthGift = 0;//是否是月度礼包商品
}

public class ShopItemUI : MonoBehaviour
{
	public Text textTitle;
	public Image imgContent;
	public Text textContent;
	public Text textPrice;
	public Button m_BuyButton;

	private DiamondShopAttr cur_ItemAttr;

	public void RefreshItem(DiamondShopAttr _attr)
	{
		cur_ItemAttr = _attr;
		this.textTitle.text = cur_ItemAttr.title;
        ImageUtil.SetSprite(imgContent, cur_ItemAttr.imageName);
        //是否需要显示tip
        if (cur_ItemAttr.isClickShowTip == 1)
        {
            // When the tip flag is set, iOS shows the gift text. Other platforms show a fixed
            // reward for entries with a negative charge id, and a click-to-view prompt otherwise.
            if (DataController.IsIos)
            {
                //1.是Ios直接显示赠送
                textContent.text = cur_ItemAttr.giftContent;

            }
            else
            {
                //2.非Ios，是付费，需要显示tip
                if (cur_ItemAttr.chargeId < 0)
                {
                    //2.1非Ios，是广告，显示固定奖励
                    textContent.text = "钻石X10";
                }
                else
                {
                    //2.2非Ios，非进告,需要显示tip
                    textContent.text = "点击查看";
                }
            }
        }
        else
        {
            //是否需要显示tip
            textContent.text = cur_ItemAttr.content;
        }
		textPrice.text = cur_ItemAttr.price;

		// A buy-once entry becomes unclickable after one recorded successful payment for its
		// charge id. Other entries are always made clickable here.
		if (cur_ItemAttr.isBuyOnce == 1)
		{
			bool isBuy = PaymentManager.instance.GetPaySuccessTimes(cur_ItemAttr.chargeId) >= 1;
			Debug.LogError("购买的"+cur_ItemAttr.price+"元次数:"+PaymentManager.instance.GetPaySuccessTimes(cur_ItemAttr.chargeId));
            m_BuyButton.interactable = !isBuy;
		}
		else
		{
            m_BuyButton.interactable = true;
		}

		// Runs last, so a fully unlocked all-roles or all-shoes gift overrides the buy-once
		// setting above.
		this.IsGiftCanShow();
	}

    /// <summary>
    /// 月度礼包商品
    /// </summary>
    /// <returns></returns>
	public bool IsMonthGift()
    {
        // Both the gift flag and the month-gift flag must be 1.
        return  cur_ItemAttr.isGift == 1 && cur_ItemAttr.isMonthGift == 1;
    }

    /// <summary>
    /// 月度礼包商品可显示
    /// </summary>
    /// <returns></returns>
    public bool IsCanShowMonthGift()
    {
        //服务器开关值，当月时未购买显示此月度礼包
        if (MonthGiftMgr.instance.IsShowMonthGiftBtn() && !MonthGiftManager.GetIsMonthGiftHasBuy())
        {
            // Within the server switch and an unbought month gift, the row is shown only when its
            // item id matches the month gift for the player's carrier type. Every other case hides
            // the row and returns false.
            if (PaymentManager.instance.paymentSdk.IsCMUser())
            {
                if( cur_ItemAttr.itemId == (int)PayItemID.CM_MONTH_GIFT)
                {
                    this.gameObject.SetActive(true);
                    return true;
                }
            }
            else if (PaymentManager.instance.paymentSdk.isCUCard())
            {
                if (cur_ItemAttr.itemId == (int)PayItemID.CU_MONTH_GIFT)
                {
                    this.gameObject.SetActive(true);
                    return true;
                }
            }
        }
        this.gameObject.SetActive(false);
        return false;
    }

    public void OnClickItem()
    {
        MusicManager.instance.PlayButtonClick();
        // Only entries with the tip flag show the price and content on a click.
        if (cur_ItemAttr != null && cur_ItemAttr.isClickShowTip == 1)
        {
            UIManager.instance.showAlertTip("花费" + cur_ItemAttr.price + "即可获得\n" + cur_ItemAttr.content);
        }
    }

	public void OnClickBuyButton()
    {
        MusicManager.instance.PlayButtonClick();
        // On Android the entry with id 15 skips all payment checks and grants its reward through a
        // rewarded video, with a tip only on success.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (cur_ItemAttr.id == 15)
            {
                GMGSDKAssist.AndroidPlayVideo(-4,1, 10,(bool _result) => { if(_result) UIManager.instance.showAlertTip("恭喜获得10钻石！");  });
                return;
            }
        }
        if (cur_ItemAttr.isBuyOnce == 1)
		{
			if (PaymentManager.instance.GetPaySuccessTimes(cur_ItemAttr.chargeId) >= 1)
			{
				UIManager.instance.showAlertTip("已购买");
				return;
			}
		}

        // A negative charge id marks a video-reward entry, which goes through the video call
        // instead of a payment.
        if (cur_ItemAttr.chargeId < 0)
        {
            GMGSDKAssist.AndroidPlayVideo(-4, 1, 10, (bool result) => { });
        }
        else
        {
            LogSender.SaveIntentPayInfo(PayReason.购买钻石, cur_ItemAttr.itemId, -1, -1, PayPos.钻石商店, "");
            // Gift entries go either to the month-gift flow or to the pay flow with the matching
            // GiftAttr. Plain entries are bought directly with their item id and count.
            if (cur_ItemAttr.isGift == 1)
            {
                if (cur_ItemAttr.isMonthGift == 1)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, AldeniaPageType.商店界面, AldeniaPageBtnType.购买按钮);
                    MonthGiftManager.OnBuyMonthGiftButtonClick();
                }
                else
                {
                    GiftAttr giftattr = GiftManager.instance.GetGiftAttrBuyItemID(cur_ItemAttr.itemId);
                    // The success callback disables the button only for buy-once entries, matching
                    // what RefreshItem would show on its next call.
                    GameHelper.dealPay(giftattr, DealReason.购买, PayPosCustom.钻石商店, () => { if (cur_ItemAttr.isBuyOnce == 1) { m_BuyButton.interactable = false; } }, 100);
                }

            }
            else
            {
                // The loading overlay turned on here is turned off at the start of
                // OnPayBuyItemsCallBack, whether the purchase succeeds or fails.
                DataController.instance.IsShowIOSPaymentLoading(true);
                PaymentManager.instance.StartBuyItem(100, cur_ItemAttr.itemId, cur_ItemAttr.itemCount, OnPayBuyItemsCallBack);
            }
        }
	}

    private void OnPayBuyItemsCallBack(bool param1, int param2,int param3)
    {
        DataController.instance.IsShowIOSPaymentLoading(false);
        if (param1)
        {
            // The first callback argument is the success flag. The item is looked up only to put
            // its name in the success message.
            Item item = ItemManager.instance.GetItem(cur_ItemAttr.itemId);
            UIManager.instance.showAlertTip("购买成功!恭喜获得"+ cur_ItemAttr.itemCount+item.name);
            if (cur_ItemAttr.isBuyOnce == 1)
            {
                m_BuyButton.interactable = false;
            }
        }
        else
        {
            UIManager.instance.showAlertTip("购买失败");
        }
    }

	/// <summary>
	/// 检查礼包开启时间
	/// </summary>
	private void IsGiftCanShow()
	{
		if (cur_ItemAttr.isGift == 1)
		{
			bool result = false;
			switch (cur_ItemAttr.itemId)
			{
			case (int)PayItemID.ALLROLE:
				if (RoleManager.instance.IsAllRoleUnLock())
				{
					result = true;
				}
				break;
			case (int)PayItemID.ALLSHOES:
				if (ShoesManager.instance.IsAllShoesUnLock())
				{
					result = true;
				}
				break;
			}
			// Only the all-roles and all-shoes gifts have their button set here, and it is
			// disabled when everything is already unlocked. Other gift ids keep the state
			// RefreshItem gave them.
			if (cur_ItemAttr.itemId == (int)PayItemID.ALLROLE || cur_ItemAttr.itemId == (int)PayItemID.ALLSHOES)
			{
                m_BuyButton.interactable = !result;
			}
		}
	}



}
