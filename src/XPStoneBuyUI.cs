/*
 * Shows a purchase panel for one or fifteen of item 950, keeping the chosen count, its price id
 * and the highlighted background in step. Each change of count goes through RefreshBac, which
 * rereads the price config and rewrites both labels. Buying either charges money directly or
 * spends a currency item, first buying that currency when short and then retrying.
 */
using UnityEngine;

/**
 * 购买经验晶石
 */
public class XPStoneBuyUI : MonoBehaviour
{
    public const string Name = "XPStoneBuyPanel";

    public GameObject bac1;
    public GameObject bac15;

    public UILabel priceLbl;

    public UILabel BtnName;

    //IOS专属
    public GameObject objIosVideoBtn;   //iOS 视频按钮
    public GameObject objBuyButton;
    public Vector3 m_AdrBuyButtonPos;   //安卓 购买按钮的位置
    public Vector3 m_IosBuyButtonPos;   //Ios 购买按钮的位置

    /// <summary>
    /// Starts at 15 to match priceId 30; RefreshBac keeps the two paired.
    /// </summary>
    private int num=15;
    private int priceId = 30;

    private void OnEnable()
    {
        RefreshBac();
        CheckIosHandle();
    }

    public void SetNum1()
    {
        num = 1;
        RefreshBac();
    }

    public void SetNum15()
    {
        num = 15;
        RefreshBac();
    }

    private void RefreshBac()
    {
        if (num == 1)
        {
            bac1.SetActive(true);
            bac15.SetActive(false);
            priceId = 29;
        }
        else
        {
            bac15.SetActive(true);
            bac1.SetActive(false);
            priceId = 30;
        }
        PayConfigItem model = PayConfigManager.getPayConfig(priceId);
        // Money is checked first, then coin, then diamond; if none is positive the label keeps its
        // text.
        if (model.priceInMoney > 0)
        {
            priceLbl.text = "花费" + model.priceInMoney + "元";
        }
        else if (model.priceInCoin > 0)
        {
            priceLbl.text = "花费" + model.priceInCoin + "金币";
        }
        else if (model.priceInDiamond > 0)
        {
            priceLbl.text = "花费" + model.priceInDiamond + "钻石";
        }
        // Only with the validate UI on and a money price does the button show price and count;
        // otherwise a fixed word.
        if (EndlessManager.instance.IsShowValidateUI())
        {
            if (model.priceInMoney > 0)
            {
                BtnName.text = model.priceInMoney + "元购买\n经验晶石" + num + "个";
            }
            else
            {
                BtnName.text = "购买";
            }
        }
        else
        {
            BtnName.text = "领取";
        }
    }

    public void BuyXPStone()
    {
		int itemId=950;
        PayPrice price = PayTools.GetPrice(priceId);
        if (price.payType == PayType.直接充值)
        {
            PaymentManager.instance.StartBuyItem(-1, itemId, num, BuyStoneResult);
        }
        else
        {
            // When UseItem succeeds the stones are added here and success is reported with -1 for
            // both ids.
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                ItemManager.instance.AddItem(itemId, num);
                BuyStoneResult(true, -1, -1);
            }
            else
            {
                // When short, buys price.lessBuyNum of the currency item and, on success, calls
                // BuyXPStone again to retry the spend; a failed purchase ends silently.
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, (result, cid, nums) =>
                {
                    if (result)
                    {
                        BuyXPStone();
                    }
                });
            }
        }
    }

    private void BuyStoneResult(bool result, int cid, int nums)
    {
        if (result == true)
        {
            UIManager.instance.showAlertTip("经验晶石+" + num);
        }
    }

    //关闭
    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
    }

    private void CheckIosHandle()
    {
        // iOS shows the video button and its own button position; other platforms hide it.
        if (DataController.IsIos)
        {
            objIosVideoBtn.SetActive(true);
            objBuyButton.transform.localPosition = m_IosBuyButtonPos;
        }
        else
        {
            objIosVideoBtn.SetActive(false);
            objBuyButton.transform.localPosition = m_AdrBuyButtonPos;
        }
    }

    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "购买经验晶石界面", "iOS视频按钮", "");

        // Requests one of item 950 through a video, passing OnClose as the callback.
        IosFreeVideoManager.PlayVideo(IosVideoType.购买经验晶石界面, 950, 1, OnClose);
    }
}
