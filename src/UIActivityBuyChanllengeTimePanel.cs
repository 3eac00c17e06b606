/*
 * Confirmation panel for buying more challenge attempts. Show opens it through UIManager, and
 * ShowPage reads the price from UIActivityManager. Buying first tries to spend owned items; if
 * that fails it starts a payment, and a successful payment retries the spend. A successful spend
 * resets HasCompetitionTimes to 0 and closes with true, while the close button reports false, both
 * through the callback given to Show.
 */
using UnityEngine;
using System;

public class UIActivityBuyChanllengeTimePanel : MonoBehaviour
{
    private const string Name = "ActivityBuyChanllengeTimePanel";

    private static UIActivityBuyChanllengeTimePanel instance;

    private CallBack_Void_B onResult;
    
    #region 控件
    //购买消费价格
	public UILabel labCost;
    //成本货币
	public UISprite spCurrency;

    //购买物品信息
    private Item mPayInfo;

    #endregion

    void Awake()
    {
        instance = this;
    }

    #region 显示信息 和  关闭界面
    /// <summary>
    /// 显示面板，传入确认回调和层级
    /// </summary>
    public static void Show(CallBack_Void_B callback,int depth = 0)
    {
        // A depth of 0 or less places the panel 100 above the current top panel.
        if (depth <= 0)
        {
            depth = UIManager.instance.GetTopPanelZ() + 100;
        }
        UIManager.instance.ShowPanel(Name, depth);

        // 显示具体数据
        instance.ShowPage(callback);
    }

    private void ShowPage(CallBack_Void_B callback)
    {
        onResult = callback;
        mPayInfo = UIActivityManager.Instance.ChanllengePrice;
        
        labCost.text = mPayInfo.Count + "";
        spCurrency.spriteName = mPayInfo.spriteName;
    }

    //购买所属物品
    public void OnBuy()
    {
        //发送支付相关的log
        LogSender.SaveIntentPayInfo(PayReason.Activity, 1001, -1, -1, PayPos.Battle_time_not_enough, "");

        DealBuy();
    }
    //处理购买操作
    private void DealBuy()
    {
        if (ItemManager.instance.UseItem(mPayInfo.itemId,mPayInfo.Count))
        {
            UIActivityManager.Instance.HasCompetitionTimes = 0;

            ClosePage(true);
        }
        else
        {
            // OnBuyResult calls DealBuy again on success, so the bought items are spent right
            // away.
            PaymentManager.instance.StartBuyItem(-1, mPayInfo.itemId, mPayInfo.Count, OnBuyResult);
        }
    }

    private void OnBuyResult(bool result, int param1, int param2)
    {
        if (result)
        {
            DealBuy();
        }
    }

    #endregion

    #region 响应事件

    //用户点击关闭按钮
    public void OnClose()
    {
        ClosePage(false);
    }

    private void ClosePage(bool confirm)
    {
        UIManager.instance.HidePanel(Name);

        if (onResult != null)
        {
            onResult(confirm);
        }
    }

    #endregion
}
