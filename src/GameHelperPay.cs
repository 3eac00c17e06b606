using System.Collections.Generic;

/// <summary>
/// GameHelper's pay pipeline and data getters. dealPay works out the pay-table row and the level a deal
/// leads to from its reason, pays it (coins, diamonds or fragments from the inventory; money by billing)
/// and on success calls the data's dealSuccess and then the caller back.
/// </summary>
public static partial class GameHelper
{
    /// <summary>The item id of the diamond package that the video-package panel logs.</summary>
    public const int DIAMOND_PACKAGE_ID = 125;

    enum DealKind { Unlock, Upgrade, QuickUpgrade, Evolution, SuperEvolution }

    static DealKind KindOf(DealReason reason)
    {
        switch (reason)
        {
            case DealReason.Upgrade: case DealReason.ItemUpgrade:
                return DealKind.Upgrade;
            case DealReason.QuickUpgrade: case DealReason.ItemOnekeyUpgrade: case DealReason.Intelligent:
                return DealKind.QuickUpgrade;
            case DealReason.Evolution:
                return DealKind.Evolution;
            case DealReason.SuperEvolution:
                return DealKind.SuperEvolution;
            default:
                return DealKind.Unlock;
        }
    }

    public static void dealPay(IPayData data, DealReason reason, PayPosCustom pos, CallBack_Void callBack = null, int requestCode = -1)
    {
        dealPay(data, reason, pos, requestCode, ok => { if (ok && callBack != null) callBack(); });
    }

    public static void dealPay(IPayData data, DealReason reason, PayPosCustom pos, CallBack_Void_B callBack)
    {
        dealPay(data, reason, pos, -1, callBack);
    }

    public static void dealPay(IPayData data, PayMgr.DealReason reason, PayPosCustom pos, CallBack_Void_B callBack = null)
    {
        dealPay(data, (DealReason)reason, pos, -1, callBack);
    }

    /// <summary>A deal with its pay-table row and target level given (evolutions).</summary>
    public static void dealPay(IPayData data, DealReason reason, PayPosCustom pos, int payConfigId, int toLevel, CallBack_Void_B callBack = null)
    {
        Pay(data, reason, pos, payConfigId, toLevel, -1, callBack);
    }

    static void dealPay(IPayData data, DealReason reason, PayPosCustom pos, int requestCode, CallBack_Void_B callBack)
    {
        int level = getLevel(data);
        int payConfigId;
        int toLevel;
        ICommonPay common = data as ICommonPay;
        switch (KindOf(reason))
        {
            case DealKind.Upgrade:
                payConfigId = data.getPayConfigIDUpgradeByLevel(level);
                toLevel = level + 1;
                break;
            case DealKind.QuickUpgrade:
                payConfigId = data.getPayConfigIDQuickUpgrade();
                toLevel = data.getMaxLevel();
                break;
            case DealKind.Evolution:
                payConfigId = common != null ? common.getPayConfigIDEvolution() : data.getPayConfigIDUpgradeByLevel(level);
                toLevel = common != null ? common.getEvolutionMaxLevel() : level + 1;
                break;
            case DealKind.SuperEvolution:
                payConfigId = common != null ? common.getPayConfigIDSuperEvolution() : data.getPayConfigIDUpgradeByLevel(level);
                toLevel = common != null ? common.getSuperEvolutionMaxLevel() : level + 1;
                break;
            default:
                payConfigId = data.getPayConfigIDUnlock();
                toLevel = data.getMinLevel() > 0 ? data.getMinLevel() : 1;
                break;
        }
        Pay(data, reason, pos, payConfigId, toLevel, requestCode, callBack);
    }

    static void Pay(IPayData data, DealReason reason, PayPosCustom pos, int payConfigId, int toLevel, int requestCode, CallBack_Void_B callBack)
    {
        int itemId = data.Iitem.itemId;
        // A deal that leads no higher than the level held has nothing to give: refused, nothing charged.
        if (toLevel <= getLevel(data)) { if (callBack != null) callBack(false); return; }
        LogSender.SaveIntentPayInfo(KindOf(reason) == DealKind.Unlock ? PayReason.Buy : PayReason.Upgrade, itemId, toLevel, payConfigId, pos, reason.ToString());
        CallBack_Void_B done = paid =>
        {
            if (paid) data.dealSuccess(reason, toLevel);
            if (callBack != null) callBack(paid);
        };
        // A level-up without a pay row (0: a pet's, paid by the apples it was fed) needs no payment.
        if (payConfigId == 0 && KindOf(reason) == DealKind.Upgrade) done(true);
        else Pay(PayConfigManager.getPayConfig(payConfigId), 1, itemId, requestCode, done);
    }

    /// <summary>Pays a pay-table row count times, then calls back when paid.</summary>
    public static void dealPay(int payConfigId, int count, int itemId, int level, PayReason reason, PayPosCustom pos, CallBack_Void callBack)
    {
        dealPay(payConfigId, count, itemId, level, reason, pos, (CallBack_Void_B)(paid => { if (paid && callBack != null) callBack(); }));
    }

    /// <summary>Pays a pay-table row count times, then calls back whether it was paid.</summary>
    public static void dealPay(int payConfigId, int count, int itemId, int level, PayReason reason, PayPosCustom pos, CallBack_Void_B callBack)
    {
        LogSender.SaveIntentPayInfo(reason, itemId, level, payConfigId, pos, "");
        Pay(PayConfigManager.getPayConfig(payConfigId), count, itemId, -1, paid => { if (callBack != null) callBack(paid); });
    }

    /// <summary>
    /// The payment itself: money goes to billing (a charge that grants the item); coins, diamonds or
    /// fragments are spent from the inventory, and a player with too few is offered the lacking coins
    /// or diamonds for money, after which the payment is tried again.
    /// </summary>
    static void Pay(PayConfigItem price, int count, int itemId, int requestCode, CallBack_Void_B onResult)
    {
        if (!PayConfigManager.HasPayConfig(price.payConfigId))
        {
            UIManager.instance.showAlertTip("该商品暂不出售");
            onResult(false);
            return;
        }
        if (price.priceInMoney > 0)
        {
            PaymentManager.instance.StartBuyItem(requestCode, itemId, count, (bool paid, int chargeId, int nums) => onResult(paid));
            return;
        }
        int currency;
        int cost;
        if (price.priceInCoin > 0) { currency = (int)ItemID.Coin; cost = price.priceInCoin * count; }
        else if (price.priceInDiamond > 0) { currency = (int)ItemID.Diamond; cost = price.priceInDiamond * count; }
        else if (price.buyInFragmentId > 0 && price.priceInFragment > 0) { currency = price.buyInFragmentId; cost = price.priceInFragment * count; }
        else { onResult(true); return; }

        if (ItemManager.instance.UseItem(currency, cost))
        {
            onResult(true);
            return;
        }
        Item have = ItemManager.instance.GetItem(currency);
        if (currency != (int)ItemID.Coin && currency != (int)ItemID.Diamond)
        {
            UIManager.instance.showAlertTip(have.name + "不足");
            onResult(false);
            return;
        }
        UIManager.instance.showAlertTip(have.name + "不足，需要" + cost);
        int lack = price.priceInLess > 0 ? price.priceInLess : cost - have.Count;
        PaymentManager.instance.StartBuyItem(requestCode, currency, lack, (bool paid, int chargeId, int nums) =>
        {
            if (paid) Pay(price, count, itemId, requestCode, onResult);
            else onResult(false);
        });
    }

    public static int getLevel(IPayData data)
    {
        return data.Iitem.Level;
    }

    public static bool isMaxLevel(IPayData data)
    {
        return getLevel(data) >= data.getMaxLevel();
    }

    /// <summary>Owned and at its highest level.</summary>
    public static bool isMaxLevelTrue(IPayData data)
    {
        return data.isGet() && isMaxLevel(data);
    }

    /// <summary>Priced in money only (no coin or diamond price).</summary>
    public static bool isOnlyMoney(PayConfigItem price)
    {
        return price.priceInMoney > 0 && price.priceInCoin <= 0 && price.priceInDiamond <= 0;
    }

    public static IPayData getDataByItemID(IManager manager, int itemId)
    {
        return manager.IData.Find(d => d.Iitem.itemId == itemId);
    }

    public static IPayData getDataByItemID(IManager manager, ItemID itemId)
    {
        return getDataByItemID(manager, (int)itemId);
    }

    /// <summary>The manager's current one (its ICurrentID), or null.</summary>
    public static IPayData getDataCurrent(IManager manager)
    {
        return getDataByItemID(manager, manager.ICurrentID);
    }

    public static bool isEmptyCurrent(IManager manager)
    {
        return getDataCurrent(manager) == null;
    }

    /// <summary>The manager's ones not owned yet.</summary>
    public static List<IPayData> getListAvailableUnlock(IManager manager)
    {
        return manager.IData.FindAll(d => !d.isGet());
    }

    /// <summary>The manager's owned ones.</summary>
    public static List<IPayData> getListAvailableIsGet(IManager manager)
    {
        return manager.IData.FindAll(d => d.isGet());
    }
}
