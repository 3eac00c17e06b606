using UnityEngine;

/// <summary>A price on a buy button: the pay config's currency icon and amount, or the money price.</summary>
public class PriceItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel label;

    public void Refresh(int payConfigId)
    {
        Refresh(PayTools.GetPrice(payConfigId));
    }

    public void Refresh(PayPrice price)
    {
        if (price.payType == PayType.Rmb)
        {
            icon.gameObject.SetActive(false);
            label.text = price.payNum + "元";
            return;
        }
        icon.gameObject.SetActive(true);
        if (price.itemId > 0) icon.spriteName = ItemManager.instance.GetItem(price.itemId).spriteName;
        label.text = price.payNum.ToString();
    }
}
