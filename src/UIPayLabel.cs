using UnityEngine;

/// <summary>A price label of the NGUI gift panels: shows a pay-table row's price, with its currency if asked.</summary>
public class UIPayLabel : MonoBehaviour
{
    public UILabel label;
    public bool needShowCurrency;

    public void BindData(PayConfigItem price)
    {
        string text;
        if (price.priceInMoney > 0) text = price.priceInMoney + (needShowCurrency ? "元" : "");
        else if (price.priceInDiamond > 0) text = price.priceInDiamond + (needShowCurrency ? "钻石" : "");
        else text = price.priceInCoin + (needShowCurrency ? "金币" : "");
        label.text = text;
    }
}
