/*
 * Asks whether to buy one lottery ticket for pay config m_PayConfigID. The player can pay, which
 * adds one of item 1047 on success, or watch a video. Both buttons log a page event first.
 */
using UnityEngine;
using UnityEngine.UI;

public class IosBuyLotteryTicketUI : MonoBehaviour
{
    public static IosBuyLotteryTicketUI instance;
    [HowinInspectorLabel("购买抽奖劵计费点")]
    public int m_PayConfigID = 102;
    public Text textDescribe;
    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/IosBuyLotteryTicketUI", UIManager.instance.GetTopPanelZ() + 1000);
        instance.Refresh();
    }

    /// <summary>
    /// Coins take precedence over diamonds, so a config with both prices set is described in coins
    /// only. With neither price set, an error is logged and the text is just the prefix.
    /// </summary>
    void Refresh()
    {
        PayConfigItem config = PayConfigManager.getPayConfig(m_PayConfigID);

        // A missing config returns before the text is set, which leaves the previous description
        // in place.
        if (config == null)
        {
            Debug.LogError("找不到计费点");
            return;
        }

        string cost = "是否花费";
        if (config.priceInCoin>0)
        {
            cost += config.priceInCoin + "金币购买1抽奖劵";
        }
        else if (config.priceInDiamond>0)
        {
            cost += config.priceInDiamond + "钻石购买1抽奖券";
        }
        else
        {
            Debug.LogError("wrong");
        }
        textDescribe.text = cost;
    }
    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/IosBuyLotteryTicketUI");
    }

    public void OnClickBuyBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "购买抽奖劵提示框界面", "购买按钮", "");

        GameHelper.dealPay(m_PayConfigID, 1, -1, -1, PayReason.USER_EVENT, PayPosCustom.BUY_LOTTERY_TICKET_WINDOW, () =>
        {
            UIManager.instance.showAlertTip("恭喜获得：抽奖劵x1");
            ItemManager.instance.AddItem(1047, 1);
        });
    }
    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "购买抽奖劵提示框界面", "视频按钮", "");
        // In the editor the item is granted at once, without a video, and the panel stays open.
        if (Application.isEditor)
        {
            ItemManager.instance.AddItem(1047, 1);
            return;
        }
        IosFreeVideoManager.PlayVideo(-12, 1047, 1, (bool _result) =>
        {
            if (_result)
            {
                OnClose();
            }
        });
    }

}
