/*
 * Presents the level-1 VIP purchase panel in either a normal layout or a monthly-package layout.
 * Show raises the panel above the top one, runs Refresh, then stores the optional callback.
 * Refresh sets price and description visibility per platform, and CheckIsMonthGift then overrides
 * them when the monthly layout applies. A successful purchase sets Is_BuySuccess and closes the
 * panel, and OnClose passes that flag to the stored callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftVipUI : IptvPanel
{
    public static GiftVipUI instance;

    public Text textBuyBtn;
    public PayPriceHelper m_PayPrice;
    public GameObject objDescribe;

    /// <summary>
    /// Invoked by OnClose with Is_BuySuccess. Only a non-null argument to Show replaces it, so a
    /// later Show without a callback keeps the earlier one.
    /// </summary>
    private CallBack_Void_B m_CallBack = null;
    private VipData cur_VipData;
    private bool Is_BuySuccess = false;


    public string m_MonthGiftDesc = "购买{0}即可获赠黄金特权，\n费用{1}元每月，每天可领取大量道具奖励";
    public Text textMonthGiftDesc;
    public Text textInfoButton;

    [HowinInspectorLabel("正常状态下该显示的对象")]
    public List<GameObject> m_NormalShowList = new List<GameObject>();

    [HowinInspectorLabel("包月套餐下该显示的对象")]
    public List<GameObject> m_MonthGiftShowList = new List<GameObject>();
    /// <summary>
    /// Set by Refresh from the charge config of the level-1 VIP item; it keeps its previous value
    /// when no config is found.
    /// </summary>
    bool Is_NeedShowMonthGiftUI = false;





    void Awake()
    {
        instance = this;
    }
    public static void Show(CallBack_Void_B _callBack = null)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/GiftVipUI", UIManager.instance.GetTopPanelZ() + 1000);
        instance.Refresh();
        if (_callBack != null)
        {
            instance.m_CallBack = _callBack;
        }
    }
    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GiftVipUI");
        if (m_CallBack != null)
        {
            m_CallBack(Is_BuySuccess);
        }
    }

    void Refresh()
    {
        cur_VipData = VipManager.instance.GetVipDataByLevel(1);


        chargeConfig chargeConfig = PaymentManager.instance.getChargeConfig(ChargeType.VIPGIFT, cur_VipData.itemID, 1);
        if (chargeConfig != null)
        {
            Is_NeedShowMonthGiftUI = MonthGiftMgr.instance.IsNeedShowMonthGiftUI(chargeConfig.chargeId);
            Debug.LogError("CMPayMonthly  chargeId" + chargeConfig.chargeId + "  Show?" + Is_NeedShowMonthGiftUI);
        }


        if (DataController.IsIos)
        {
            if (objDescribe)
            {
                objDescribe.SetActive(false);
            }

            m_PayPrice.gameObject.SetActive(true);
            m_PayPrice.SetPrice(cur_VipData.unlockPayID);

        }
        else
        {
            if (objDescribe)
            {
                objDescribe.SetActive(true);
            }

            if (DataController.instance.UseValidateUI())
            {
                m_PayPrice.SetPrice(cur_VipData.unlockPayID);
            }
            else
            {
                textBuyBtn.text = "立即领取";
                m_PayPrice.gameObject.SetActive(false);
            }



        }


        // Runs last so that, in monthly mode, it can hide the price and description that the
        // platform branch above just showed.
        CheckIsMonthGift();
    }
    public void OnClickBuyBtn()
    {
        MusicManager.instance.PlayButtonClick();
        // On success the callback shows a tip and sets the flag before calling OnClose, so the
        // stored callback receives true. It then refreshes the VIP screen if one exists.
        GameHelper.dealPay(cur_VipData, DealReason.UI, PayPosCustom.VIP, () =>
        {
            UIManager.instance.showAlertTip("购买成功！");
            Is_BuySuccess = true;
            OnClose();
            if (VipUI.instance != null)
            {
                VipUI.instance.Refresh();
            }
        });
    }


    void CheckIsMonthGift()
    {
        int count = 0;
        if (Is_NeedShowMonthGiftUI)
        {
            if (MonthGiftMgr.instance != null)
            {
                MonthGiftDescribe cur_GiftDescribe = MonthGiftMgr.instance.cur_GiftDesc;
                // MonthGiftPriceUse indexes three parallel arrays: the name fills {0} and the
                // price fills {1} of m_MonthGiftDesc, and the info-button text comes from the same
                // slot.
                textMonthGiftDesc.text = string.Format(m_MonthGiftDesc,
                    cur_GiftDescribe.m_MonthGiftName[MonthGiftMgr.MonthGiftPriceUse],
                    cur_GiftDescribe.m_MonthGiftPrice[MonthGiftMgr.MonthGiftPriceUse]
                    );

                textInfoButton.text = cur_GiftDescribe.m_MonthGiftInfoButton[MonthGiftMgr.MonthGiftPriceUse];

            }

            count = m_MonthGiftShowList.Count;
            for (int i = 0; i < count; i++)
            {
                m_MonthGiftShowList[i].SetActive(true);
            }

            count = m_NormalShowList.Count;
            for (int i = 0; i < count; i++)
            {
                m_NormalShowList[i].SetActive(false);
            }
            m_PayPrice.gameObject.SetActive(false);
            if (objDescribe)
            {
                objDescribe.SetActive(false);
            }
            // The button wording depends on the validation-UI setting, matching the split in
            // Refresh.
            if (DataController.instance.UseValidateUI())
            {
                textBuyBtn.text = "立即购买";
            }
            else
            {
                textBuyBtn.text = "立即订购";
            }
        }
        else
        {
            // Outside monthly mode only the monthly-only objects are hidden; the normal list is
            // not touched here.
            count = m_MonthGiftShowList.Count;
            for (int i = 0; i < count; i++)
            {
                m_MonthGiftShowList[i].SetActive(false);
            }
        }
    }
    public void OnClickInfoButton()
    {
        if (MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
}
