/*
 * Shop for the water and fertilizer gifts. Refresh looks up both gifts by fixed item ids and shows
 * their unlock prices. Each buy button compares the diamond balance with the diamond price of a
 * fixed pay config and starts a diamond purchase when the balance is short. Otherwise it pays
 * through GameHelper.dealPay and closes on success.
 */
using UnityEngine;

public class WateringShopUI : IptvPanel
{
    public static WateringShopUI instance;

    public PayPriceHelper m_FertilizerGiftPrice;
    public PayPriceHelper m_WaterGiftPrice;

    GiftAttr m_WaterGift;
    GiftAttr m_FertilizerGift;
    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        // Drawn at z 1800.
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/WateringShopUI", 1800);
        instance.Refresh();
    }

    void Refresh()
    {
        m_WaterGift = GiftManager.instance.GetGiftAttrBuyItemID(325);
        m_FertilizerGift = GiftManager.instance.GetGiftAttrBuyItemID(326);

        m_WaterGiftPrice.SetPrice(m_WaterGift.getPayConfigIDUnlock());
        m_FertilizerGiftPrice.SetPrice(m_FertilizerGift.getPayConfigIDUnlock());
    }

    public void OnClickBuyFertilizeGift()
    {
        // When diamonds are short only the diamond purchase starts, and no gift is bought on this
        // path.
        if(ItemManager.instance.GetItem(ItemID.ITEM_ID_DIAMOND).Count < PayConfigManager.getPayConfig(121).priceInDiamond)
        {
            PaymentManager.instance.StartBuyItem(-1, ItemID.ITEM_ID_DIAMOND, PayConfigManager.getPayConfig(121).priceInDiamond);
        }
        else
        {
            GameHelper.dealPay(m_FertilizerGift, DealReason.BUY, PayPosCustom.POS_item_SHOP, delegate
            {
                OnClose();
            }, 100);
        }
    }

    public void OnClickBuyWaterGift()
    {
        // Same flow as the fertilizer gift, priced by pay config 120.
        if (ItemManager.instance.GetItem(ItemID.ITEM_ID_DIAMOND).Count < PayConfigManager.getPayConfig(120).priceInDiamond)
        {
            PaymentManager.instance.StartBuyItem(-1, ItemID.ITEM_ID_DIAMOND, PayConfigManager.getPayConfig(120).priceInDiamond);
        }
        else
        {
            GameHelper.dealPay(m_WaterGift, DealReason.BUY, PayPosCustom.POS_item_SHOP, delegate
            {
                OnClose();
            }, 100);
        }
    }

    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/WateringShopUI", false);
    }
}
