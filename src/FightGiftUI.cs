/*
 * Gift panel with two variants. The family gift (item 1002) uses the AutoFamily panel at a
 * computed depth; the shield gift uses the regular panel. Show records the variant and calls
 * RefreshPage, which binds the price label, picks the button wording, plays the entry tween and
 * checks the month-gift setting. Both buy paths spend the price item, buy the missing currency and
 * retry, or pay directly. Success grants two shields or unlocks roles, shows a tip and plays the
 * exit tween; HidePanel closes whichever panel the variant used.
 */
using UnityEngine;
using System.Collections.Generic;




public class FightGiftUI : MonoBehaviour {

    public const string Name = "FightGiftPanel";
    public const string AutoFamily = "AutomanFamilyGiftPanel";
    public UISprite closeSprite;
    public UIPayLabel priceLabel;
    TweenPosition[] tps;
    public static FightGiftUI instance;
    private EnterGifType gifType;
    private int priceId;
    public UILabel BtnName;
    private CallBack_Void_B buyCallback;
    [HowinInspectorLabel("正常状态下该显示的对象")]
    public List<GameObject> m_NormalShowList = new List<GameObject>();
    [HowinInspectorLabel("包月套餐下该显示的对象")]
    public List<GameObject> m_MonthGiftShowList = new List<GameObject>();
    public string m_MonthGiftDesc = "购买{0}即可获赠全部人物，\n费用{1}元每月，每天可领取大量道具奖励";
    public UILabel textMonthGiftDesc;//包月礼包说明
    public UILabel textInfoButton;//包月礼包小字和图片
    private bool Is_NeedShowMonthGiftUI = false;//是否已经开启配置显示
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="_type">Type.</param>
    /// <param name="depth">Depth.</param>
    public static void Show(EnterGifType _type, int depth = -1,CallBack_Void_B _callBack = null)
    {
        // The family variant returns early when every role is unlocked or the role gift was
        // bought. The panel is then not shown and gifType is not updated.
        if (_type == EnterGifType.family)
        {
            if(RoleManager.instance.IsAllRoleUnlock() || RoleManager.instance.IsRoleGiftHasBuy())
            {
                return;
            }
            if (depth <= 0)
                depth = UIManager.instance.GetTopPanelZ() + 1500;
            UIManager.instance.ShowPanel(AutoFamily, depth);
       		
		} else {
			// Non-family variants ignore the depth argument and use 0.
			UIManager.instance.ShowPanel (Name, 0);
        }
        instance.gifType = _type;
        instance.buyCallback = _callBack;
        instance.RefreshPage();
    }

    private void RefreshPage()
    {
        // Without a price label, priceId is not refreshed and keeps its previous value.
        if (priceLabel != null)
        {
            if (gifType == EnterGifType.family)
            {
                priceId = ItemManager.instance.GetItem(1002).price;
            }
            else
            {
				priceId = ItemManager.instance.GetItem(ItemID.SHIELD).price;
            }
            var payConfig = PayConfigManager.getPayConfig(priceId);
            priceLabel.needShowCurrency = true;
            priceLabel.BindData(payConfig);
            priceLabel.gameObject.SetActive(true);
            // && binds tighter than ||, so the money wording needs either the validate UI, or both
            // charge-gift UI and special control.
            if (EndlessManager.instance.IsShowValidateUI() || PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl())
            {
                // A zero or negative money price falls back to the plain buy label.
                if (payConfig.priceInMoney > 0)
                {
                    BtnName.text = payConfig.priceInMoney + "元购买";
                }
                else
                {
                    BtnName.text = "购买";
                }
            }
            else
            {
                BtnName.text = "获得";
            }
        }
		tps = gameObject.GetComponents<TweenPosition>();
		// tps[0] is the entry tween and tps[1] the exit tween played by OnClose.
		if (tps[0] != null) 
		{
			tps[0].ResetToBeginning ();
			tps[0].PlayForward ();
		}
        chargeConfig config = null;
        if (gifType == EnterGifType.family)
        {
            config = PaymentManager.instance.getChargeConfig(ChargeType.单品礼包, 1002, 1);
        }
        else
        {
            config = PaymentManager.instance.getChargeConfig(ChargeType.单品礼包, (int)ItemID.SHIELD, 1);
        }
        if (config != null)
        {
            Is_NeedShowMonthGiftUI = MonthGiftMgr.instance.IsNeedShowMonthGiftUI(config.chargeId);
        }
        CheckIsMonthGift();
    }

	public void OnBuyFightGift()
	{
        LogSender.SaveIntentPayInfo(PayReason.Buy, 1003, -1, -1, PayPos.ELITE_GIFT_UI_BUY);
		PayPrice price = PayTools.GetPrice(priceId);
		if (price.payType == PayType.Max)
		{
            // For PayType.Max, 2 shields are bought directly, with BuyFightGitResult as the
            // callback.
            PaymentManager.instance.StartBuyItem(-1, (int)ItemID.SHIELD, 2, BuyFightGitResult);
		}else if(ItemManager.instance.UseItem (price.itemId, price.payNum))
		{
			BuyFightGitResult (true, -1, -1);
		}else 
		{
            // Not enough of the price item: buy payNum of it, and on success BuyPropLackOfMoney
            // reruns the purchase.
            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.payNum, BuyPropLackOfMoney);
		}
	}

    void BuyPropLackOfMoney(bool lresult, int cid, int num)
    {
        if (lresult)
        {
            OnBuyFightGift();
        }
    }

    public void BuyFightGitResult(bool result, int cid, int num)
	{
		if (result) 
		{
			// Grants exactly 2 shields; cid and num are ignored.
			ItemManager.instance.AddItem (ItemID.SHIELD, 2);
			UIManager.instance.showAlertTip ("护盾+2");
            OnClose();
		}
	}

    public void OnBuyAutomanFamilyGift()
    {
        LogSender.SaveIntentPayInfo(PayReason.Buy, 1002, -1, -1, PayPos.GIFT_ENTER);
        PayPrice price = PayTools.GetPrice(priceId);
        // Same three-way flow as OnBuyFightGift, but the direct payment uses the "automFamily"
        // tag.
        if (price.payType == PayType.Max)
        {
            PaymentManager.instance.StartPayByTag(-1, "automFamily", 1, BuyAutomFamilyGiftResult);
        }
        else if (ItemManager.instance.UseItem(price.itemId, price.payNum))
        {
            BuyAutomFamilyGiftResult(true, -1, -1);
        }
        else
        {
            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.payNum, OnBuyAutomanLackOfMoney);
        }
    }

    void OnBuyAutomanLackOfMoney(bool result, int cid, int num)
    {
        if (result)
        {
            OnBuyAutomanFamilyGift();
        }
    }

    private void BuyAutomFamilyGiftResult(bool result, int cid, int num)
    {
        if (result)
        {
            // The loop starts at 1, so role 100 is skipped; for example, role count 5 unlocks
            // roles 101 to 104.
            for (int i = 1; i < RoleManager.instance.GetRoleCount(); i++)
            {
                LTUIInterface.instance.UnlockRole(100 + i, false);
            }
            UIManager.instance.showAlertTip("恭喜你获得奥特家族大礼包");
            OnClose();
        }
    }

	public void OnClose()
	{
		if (tps[1] != null) 
		{
			tps[1].ResetToBeginning ();
			tps[1].PlayForward ();
		}
	}
	public void HidePanel()
	{
        // Relies on the gifType stored by Show to hide the same panel that was opened.
        if(gifType == EnterGifType.family)
            UIManager.instance.HidePanel(AutoFamily, false);
        else
            UIManager.instance.HidePanel(Name, false);
	}

    void CheckIsMonthGift()
    {
        int count = 0;
        count = m_MonthGiftShowList.Count;
        for (int i = 0; i < count; i++)
        {
            m_MonthGiftShowList[i].SetActive(false);
        }
    }

    /// <summary>
    /// 点击小字和图片
    /// </summary>
    public void OnClickInfoButton()
    {
        if (MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
}
