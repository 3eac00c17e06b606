/// <summary>Buying an item at a pay-table price (coins or diamonds from the inventory, money by billing).</summary>
public static class PayTools
{
    public static PayPrice GetPrice(int payConfigId)
    {
        PayConfigItem config = PayConfigManager.getPayConfig(payConfigId);
        PayPrice price = new PayPrice();
        if (config.priceInMoney > 0)
        {
            price.payType = PayType.Rmb;
            price.payNum = config.priceInMoney;
            return price;
        }
        if (config.priceInCoin > 0)
        {
            price.itemId = (int)ItemID.Coin;
            price.payNum = config.priceInCoin;
        }
        else if (config.priceInDiamond > 0)
        {
            price.itemId = (int)ItemID.Diamond;
            price.payNum = config.priceInDiamond;
        }
        else if (config.buyInFragmentId > 0)
        {
            price.itemId = config.buyInFragmentId;
            price.payNum = config.priceInFragment;
        }
        if (price.itemId > 0)
        {
            int lack = price.payNum - ItemManager.instance.GetItem(price.itemId).Count;
            price.lessBuyNum = lack > 0 ? lack : 0;
        }
        return price;
    }

    /// <summary>
    /// Buys count of the item at the price: paid from the inventory, or, with too little, the lacking
    /// currency is offered for money and the purchase is tried again once it is paid.
    /// </summary>
    public static void BuyItem(int itemId, int payConfigId, int count, PayPos pos, CallBack_Void_B onResult)
    {
        LogSender.SaveIntentPayInfo(PayReason.BUYITEM, itemId, count, -1, pos, "");
        PayPrice price = GetPrice(payConfigId);
        if (price.payType == PayType.Rmb)
        {
            PaymentManager.instance.StartBuyItem(-1, itemId, count, (bool paid, int chargeId, int nums) =>
            {
                if (onResult != null) onResult(paid);
            });
            return;
        }
        if (price.itemId <= 0 || !PayConfigManager.HasPayConfig(payConfigId))
        {
            UIManager.instance.showAlertTip("该商品暂不出售");
            if (onResult != null) onResult(false);
            return;
        }
        if (ItemManager.instance.UseItem(price.itemId, price.payNum))
        {
            ItemManager.instance.AddItem(itemId, count);
            if (onResult != null) onResult(true);
            return;
        }
        PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, (bool paid, int chargeId, int nums) =>
        {
            if (paid) BuyItem(itemId, payConfigId, count, pos, onResult);
            else if (onResult != null) onResult(false);
        });
    }
}
