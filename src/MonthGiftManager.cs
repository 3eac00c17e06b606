using System;

/// <summary>The operator month gift (a monthly charge): whether it is bought this month, and buying it.</summary>
public static class MonthGiftManager
{
    public const string ChargeTag = "monthGift";

    private static string MonthKey()
    {
        return "MONTH_GIFT_BUY_" + DateTime.Now.ToString("yyyyMM");
    }

    public static bool GetIsMonthGiftHasBuy()
    {
        return PlayerUtils.GetInt(MonthKey(), 0) > 0;
    }

    public static void OnBuyMonthGiftButtonClick()
    {
        if (GetIsMonthGiftHasBuy())
        {
            UIManager.instance.showAlertTip("本月已购买");
            return;
        }
        PaymentManager.instance.StartPayByTag(-1, ChargeTag, 1, (bool paid, int chargeId, int nums) =>
        {
            if (paid) PlayerUtils.Save(MonthKey(), 1);
        });
    }
}
