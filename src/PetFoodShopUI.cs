/*
 * Sells two pet-food gifts, found by the item ids ItemID.宠物食物 and ItemID.宠物食物1, and offers reward
 * videos for them. Show opens the panel at depth 1800 and, on the instance set in Awake, refreshes
 * both gifts and their prices. It then picks which buy and video buttons are visible. Purchases go
 * through GameHelper.dealPay with the unlock reason. Video clicks log a page event and start a
 * video through either the iOS helper or the GMG SDK helper.
 */
using UnityEngine;

public class PetFoodShopUI : IptvPanel
{
    public static PetFoodShopUI instance;

    public PayPriceHelper m_HoneyGiftPrice;
    public PayPriceHelper m_AppleGiftPrice;

    GiftAttr m_HoneyGift;
    GiftAttr m_AppleGift;
    public GameObject objHoneyBtnAdr;
    public GameObject objHoneyBtnIos;
    public GameObject objAppleBtnAdr;
    public GameObject objAppleBtnIos;
    public GameObject AppleGMGVideoBtn;

    public GameObject HoneyGMGVideoBtn;

    private void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/PetFoodShopUI", 1800);
        instance.Refresh();
        instance.CheckIosHandle();
    }

    private void Refresh()
    {
        // Gifts are looked up again on every Show, and the buy handlers use whatever this call
        // last stored.
        m_HoneyGift = GiftManager.instance.GetGiftAttrBuyItemID((int)ItemID.宠物食物);
        m_AppleGift = GiftManager.instance.GetGiftAttrBuyItemID((int)ItemID.宠物食物1);
        m_HoneyGiftPrice.SetPrice(m_HoneyGift.getPayConfigIDUnlock());
        m_AppleGiftPrice.SetPrice(m_AppleGift.getPayConfigIDUnlock());
    }

    public void OnClickBuyHoneyGift()
    {
        GameHelper.dealPay(m_HoneyGift, DealReason.UNLOCK, PayPosCustom.购买食物界面_蜂蜜, null, 100);
    }

    public void OnClickBuyAppleGift()
    {
        GameHelper.dealPay(m_AppleGift, DealReason.UNLOCK, PayPosCustom.购买食物界面_蜂蜜, null, 100);
    }

    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/PetFoodShopUI", false);
    }

    private void CheckIosHandle()
    {
        // On iOS only the iOS buttons are switched on; the GMG video buttons are not touched here.
        if (DataController.IsIos)
        {
            objHoneyBtnIos.SetActive(true);
            objHoneyBtnAdr.SetActive(false);

            objAppleBtnIos.SetActive(true);
            objAppleBtnAdr.SetActive(false);
        }
        else
        {
            objHoneyBtnIos.SetActive(false);
            objHoneyBtnAdr.SetActive(true);

            objAppleBtnIos.SetActive(false);
            objAppleBtnAdr.SetActive(true);
            // When the ad check for -10 passes, the honey GMG video button takes the place of the
            // Android buy button. -9 does the same for apple, matching the first argument each GMG
            // video handler passes.
            if (GMGSDKAssist.isAdsOpen(-10))
            {
                HoneyGMGVideoBtn.SetActive(true);
                objHoneyBtnAdr.SetActive(false);
            }
            else
            {
                HoneyGMGVideoBtn.SetActive(false);
                objHoneyBtnAdr.SetActive(true);
            }
            if (GMGSDKAssist.isAdsOpen(-9))
            {
                AppleGMGVideoBtn.SetActive(true);
                objAppleBtnAdr.SetActive(false);
            }
            else
            {
                AppleGMGVideoBtn.SetActive(false);
                objAppleBtnAdr.SetActive(true);
            }
        }
    }

    public void OnClickPlayVideoBtnHoney()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物食品商店界面", "iOS视频按钮蜂蜜礼包");
        // Passes null as the callback, so nothing on this panel reacts to the video's result.
        IosFreeVideoManager.PlayVideo(-10, 10, 5, null);
    }

    public void OnClickPlayVideoBtnApple()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物食品商店界面", "iOS视频按钮苹果礼包");
        IosFreeVideoManager.PlayVideo(-9, 9, 5, null);
    }

    public void OnclickAppleGMGVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物食品商店界面", "GMG视频按钮苹果礼包");
        GMGSDKAssist.AndroidPlayVideo(-9, 9, 5, null);
    }

    public void OnclickHoneyGMGVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物食品商店界面", "GMG视频按钮蜂蜜礼包");
        GMGSDKAssist.AndroidPlayVideo(-10, 10, 5, null);
    }
}
