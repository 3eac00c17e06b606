/*
 * Grants a gift's contents with a tip and asks PaymentManager whether a charge needs the month
 * gift dialog. cur_GiftDesc builds a new empty description on every read, while m_CMDesc and
 * m_CUDesc are kept fields.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public partial class MonthGiftMgr : MonoBehaviour
{
    public static MonthGiftMgr instance;
     
    private GiftAttr m_MonthGift;

    public MonthGiftDescribe cur_GiftDesc
    {
        get
        {
            return new MonthGiftDescribe();
        }
    }

    public MonthGiftDescribe m_CMDesc = new MonthGiftDescribe();
    public MonthGiftDescribe m_CUDesc = new MonthGiftDescribe();

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
    }

    void GetReward(GiftAttr _GiftAttr, bool _isFirstBuy)
    {
        string[] splitGiftCntent;
        Item item;

        string title = "恭喜获得：";

        string[] giftContent;
        // The first buy grants GiftFirstBuy and any later one grants GiftContent. If the chosen
        // string is empty, nothing is granted and no tip shows.
        if (_isFirstBuy)
        {
            if (!string.IsNullOrEmpty(_GiftAttr.GiftFirstBuy))
            {
                giftContent = _GiftAttr.GiftFirstBuy.Split(',');
            }
            else
            {
                return;
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(_GiftAttr.GiftContent))
            {
                giftContent = _GiftAttr.GiftContent.Split(',');
            }
            else
            {
                return;
            }
        }

        int count = giftContent.Length;
        for (int i = 0; i < count; ++i)
        {
            // Each part is id_count, as in 9_60 for 60 of item 9. int.Parse throws on any part
            // that is not a number, which stops the grant partway.
            splitGiftCntent = giftContent[i].Split('_');

            item = ItemManager.instance.GetItem(int.Parse(splitGiftCntent[0]));

            ItemManager.instance.AddItem(int.Parse(splitGiftCntent[0]), int.Parse(splitGiftCntent[1]));

            title = title + "\n" + item.name + "x" + int.Parse(splitGiftCntent[1]);
        }

        UIManager.instance.showAlertTip(title);
    }

    public bool IsNeedShowMonthGiftUI(int _chargeId)
    {
        // The decision rests on the charge's money value, not on its id.
        chargeConfig chargeCfg = PaymentManager.instance.getChargeItem(_chargeId);
        return PaymentManager.instance.IsNeedShowMonthGiftUI(chargeCfg.money);
    }

    public bool IsShowMonthGiftBtn()
    {
        return false;
    }

    public void OnClickInfoButton()
    {
    }

}


[System.Serializable]
public class MonthGiftDescribe
{
    public string[] m_MonthGiftInfoButton;

    public string[] m_MonthGiftPrice;

    public  string[] m_MonthGiftName;
}
