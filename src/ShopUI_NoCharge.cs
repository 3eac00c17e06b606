/*
 * A shop panel with two tabs, diamonds and props: props are bought with in-game currency, and
 * currency can be earned from videos. Show stores a close callback, sets the static isActivie flag
 * that DialogUI_NoCharge checks before offering its lottery, and opens the chosen tab. Each prop
 * purchase logs an intent and spends currency through UseItem. On success it adds one prop and
 * refreshes its count text; on failure it switches to the diamond tab. OnClose clears isActivie
 * and then runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI_NoCharge : MonoBehaviour
{
    public static ShopUI_NoCharge instance;
    public Text textTitle;
    public Text textSwitchBtn;

    public Text textStartFlyCount;
    public Text textShieldCount;
    public Text textMagnetCount;
    public Text textDoubleCoinCount;

    public GameObject objPropContent;
    public GameObject objDiamondContent;

    /// <summary>
    /// True while the diamond tab is showing; OnClickSwitchBtn reads it to flip to the other tab.
    /// </summary>
    private bool cur_IsShop = true;
    /// <summary>
    /// Reward amounts passed to the coin and diamond videos; because they are public, the inspector
    /// can override these defaults.
    /// </summary>
    public int m_GetCoin = 5000;
    public int m_GetDiamond = 20;
    public static bool isActivie = false;

    private CallBack_Void m_CallBack;

    private void Awake()
    {
        instance = this;
    }


    public static void Show(CallBack_Void _callBack, bool _isShowDiamondUI = true)
    {
        UIManager.instance.ShowPanel("currentUI/ShopUI_NoCharge", UIManager.instance.GetTopPanelZ() + 500);
        instance.m_CallBack = _callBack;
        // Static so it can be read without an instance; it stays true until OnClose.
        isActivie = true;
        instance.Refresh(_isShowDiamondUI);
    }


    private void Refresh(bool _isShowDiamondUI)
    {
        if (_isShowDiamondUI)
        {
            OnClickDiamondBtn();
        }
        else
        {
            OnClickPropBtn();
        }

        // When the prop tab is chosen, OnClickPropBtn has already refreshed these counts, so in
        // that case they are refreshed twice.
        RefershPropCount(PropType.DoubleCoin);
        RefershPropCount(PropType.StartFlyer);
        RefershPropCount(PropType.Shield);
        RefershPropCount(PropType.Magnet);
    }


    public void OnClickCoinVedio()
    {
        int _type = -11;
        int _placeid = 2;
        int _rewardres = m_GetCoin;
        CallBack_Void _result = null;
        // The int -11 is cast to IosVideoType and sent with place 2 and m_GetCoin, while the
        // diamond video uses place 1 and m_GetDiamond.
        IosFreeVideoManager.PlayVideo((IosVideoType)_type, _placeid, _rewardres, _result);
    }

    public void OnClickDiamondVedio()
    {
        int _type = -11;
        int _placeid = 1;
        int _rewardres = m_GetDiamond;
        CallBack_Void _result = null;
        IosFreeVideoManager.PlayVideo((IosVideoType)_type, _placeid, _rewardres, _result);
    }

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        UIManager.instance.HidePanel("currentUI/ShopUI_NoCharge", false);
        isActivie = false;
        if (m_CallBack != null)
        {
            m_CallBack();
        }
    }

    public void OnClickSwitchBtn()
    {
        MusicManager.instance.PlayButtonClick();

        if (cur_IsShop)
        {
            OnClickPropBtn();
        }
        else
        {
            OnClickDiamondBtn();
        }
    }

    private void OnClickPropBtn()
    {
        cur_IsShop = false;
        textTitle.text = "道具商店";
        textSwitchBtn.text = "钻石商店";

        objPropContent.SetActive(true);
        objDiamondContent.SetActive(false);

                RefershPropCount(PropType.DoubleCoin);
                RefershPropCount(PropType.StartFlyer);
                RefershPropCount(PropType.Shield);
                RefershPropCount(PropType.Magnet);
    }

    private void OnClickDiamondBtn()
    {
        cur_IsShop = true;
        textTitle.text = "钻石商店";
        textSwitchBtn.text = "道具商店";

        objPropContent.SetActive(false);
        objDiamondContent.SetActive(true);
    }






    public void OnClickBuyPropGift()
    {
        MusicManager.instance.PlayButtonClick();

        GiftAttr _attr = GiftManager.instance.GetGiftAttrBuyItemID((int)ItemID.双倍金币道具);
        // Buys the prop gift through the payment flow; when dealPay runs the callback, it
        // refreshes all four prop counts.
        GameHelper.dealPay(_attr, DealReason.UNLOCK, PayPosCustom.超级酷炫道具大礼包, () =>
        {
            RefershPropCount(PropType.DoubleCoin);
            RefershPropCount(PropType.StartFlyer);
            RefershPropCount(PropType.Shield);
            RefershPropCount(PropType.Magnet);
        }, -1);
    }

    public void OnClickBuyStartFly()
    {
        MusicManager.instance.PlayButtonClick();
        // The intent is logged before the spend, so it is recorded whether or not UseItem
        // succeeds.
        LogSender.SaveIntentPayInfo(PayReason.BUYITEM, (int)ItemID.起飞器, 1, -1, PayPos.商店_起飞器礼包);

        // Costs 2000 of ItemID.骨头, unlike the other props, which cost 5, 10 or 30 of ItemID.金币.
        if (ItemManager.instance.UseItem((int)ItemID.骨头, 2000))
        {
            ItemManager.instance.AddItem((int)ItemID.起飞器, 1);
            RefershPropCount(PropType.StartFlyer);
        }
        else
        {
            // When UseItem returns false, the player is sent to the diamond tab instead.
            OnClickDiamondBtn();
        }
    }

    public void OnClickBuyShield()
    {
        MusicManager.instance.PlayButtonClick();

        LogSender.SaveIntentPayInfo(PayReason.BUYITEM, (int)ItemID.护盾, 1, -1, PayPos.商店_起飞器礼包);

        if (ItemManager.instance.UseItem((int)ItemID.金币, 5))
        {
            ItemManager.instance.AddItem((int)ItemID.护盾, 1);
            RefershPropCount(PropType.Shield);
        }
        else
        {
            OnClickDiamondBtn();
        }

    }

    public void OnClickBuyMagnet()
    {
        MusicManager.instance.PlayButtonClick();

        LogSender.SaveIntentPayInfo(PayReason.BUYITEM, (int)ItemID.磁铁, 1, -1, PayPos.商店_起飞器礼包);

        if (ItemManager.instance.UseItem((int)ItemID.金币, 10))
        {
            ItemManager.instance.AddItem((int)ItemID.磁铁, 1);
            RefershPropCount(PropType.Magnet);
        }
        else
        {
            OnClickDiamondBtn();
        }
    }

    public void OnClickBuyDoubleGold()
    {
        MusicManager.instance.PlayButtonClick();

        LogSender.SaveIntentPayInfo(PayReason.BUYITEM, (int)ItemID.双倍金币, 1, -1, PayPos.商店_起飞器礼包);

        if (ItemManager.instance.UseItem((int)ItemID.金币, 30))
        {
            ItemManager.instance.AddItem((int)ItemID.双倍金币, 1);
            RefershPropCount(PropType.DoubleCoin);
        }
        else
        {
            OnClickDiamondBtn();
        }
    }




    private void RefershPropCount(PropType _type)
    {
        Item _item;
        // Maps each PropType to its item and count label; any other PropType value leaves every
        // label unchanged.
        switch (_type)
        {
            case PropType.StartFlyer:
                _item = ItemManager.instance.GetItem((int)ItemID.起飞器);
                textStartFlyCount.text = "已有:" + _item.Count;
                break;
            case PropType.Shield:
                _item = ItemManager.instance.GetItem((int)ItemID.护盾);
                textShieldCount.text = "已有:" + _item.Count;
                break;
            case PropType.Magnet:
                _item = ItemManager.instance.GetItem((int)ItemID.磁铁);
                textMagnetCount.text = "已有:" + _item.Count;
                break;
            case PropType.DoubleCoin:
                _item = ItemManager.instance.GetItem((int)ItemID.双倍金币);
                textDoubleCoinCount.text = "已有:" + _item.Count;
                break;
        }
    }
}
