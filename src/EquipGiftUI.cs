/*
 * Equipment gift panel. Each enable restyles the close button for one channel and binds the price
 * label to item 1003's pay config. It also plays the entry tween, picks the button wording and
 * checks whether the month-gift UI applies. Buying spends the price item if possible, buys the
 * missing currency and retries if not, or pays by the "fightGift" tag. Success grants each
 * equipment piece not yet owned and plays the exit tween; HidePanel is a separate step that
 * removes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
public class EquipGiftUI : MonoBehaviour
{
    public const string Name = "EquipGiftPanel";

    TweenPosition[] tps;
    public GameObject priceObj;
    public LuckButton luckBtn;
    public UISprite closeSprite;
    public static EquipGiftUI instance;
    /// <summary>
    /// 文本信息
    /// </summary>
    public UIPayLabel priceLabel;
    private int priceId;
	public UILabel BtnName;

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

    void OnEnable()
    {
        if (GameDataManager.getCurrentChannel() == GameChannel.ALDENIA)
        {
            closeSprite.color = new Color(255, 255, 255, 255);
            closeSprite.transform.localPosition = new Vector3(303, 68,0);
            UIButton colseButton = closeSprite.GetComponent<UIButton>();
            colseButton.defaultColor = new Color(255,255,255,255);
            colseButton.normalSprite = "sj_chacha";
            closeSprite.spriteName = "sj_chacha";
            closeSprite.MakePixelPerfect();
        }

        if (priceLabel != null)
        {
            priceId = ItemManager.instance.GetItem(1003).price;
            var payConfig = PayConfigManager.getPayConfig(priceId);
            priceLabel.needShowCurrency = true;
            priceLabel.BindData(payConfig);
            priceLabel.gameObject.SetActive(true);
        }
		tps = gameObject.GetComponents<TweenPosition>();
		// tps[0] is the entry tween and tps[1] the exit tween used by OnClose. At least two
		// TweenPosition components are needed, or the indexing throws.
		if (tps[0] != null) 
		{
			tps[0].ResetToBeginning ();
			tps[0].PlayForward ();
		}
        priceId = ItemManager.instance.GetItem(1003).price;
        PayConfigItem payConfig1 = PayConfigManager.getPayConfig(priceId);
        // && binds tighter than ||. The money text shows when the validate UI is on, or when the
        // charge-gift UI is needed and special control is on.
        bool isShowChargeUI = EndlessManager.instance.IsShowValidateUI() || PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl();
        // For example, priceInMoney 6 gives "6元购买"; otherwise the free wording is used.
        BtnName.text = isShowChargeUI ? payConfig1.priceInMoney + "元购买" : "获得";
        chargeConfig config = PaymentManager.instance.getChargeConfig(ChargeType.单品礼包, 1003, 1);
        if (config != null)
        {
            // Stays false when no single-item gift charge config exists for 1003.
            Is_NeedShowMonthGiftUI = MonthGiftMgr.instance.IsNeedShowMonthGiftUI(config.chargeId);
        }
        CheckIsMonthGift();
    }

    public void EnterAniOver()
    {
        // Runs at the end of the entry animation; the lucky button's result then decides whether
        // the price object shows.
        luckBtn.RefreshBtn(ShowLuckyPrice, 1003);
    }

    void ShowLuckyPrice(bool success)
    {
        if (!Is_NeedShowMonthGiftUI)
        {
            // A successful lucky check hides the price; in month-gift mode it is always hidden.
            priceObj.SetActive(!success);
        }
        else
        {
            priceObj.SetActive(false);
        }
    }

	public void OnBuyFightGift()
	{
        LogSender.SaveIntentPayInfo(PayReason.Buy, 1003, -1, -1, PayPos.FIGHT_GIFT_UI_BUY);
		PayPrice price = PayTools.GetPrice(priceId);
		// PayType.Max means a direct payment by tag; otherwise the price is paid with an in-game
		// item.
		if (price.payType == PayType.Max)
		{
            PaymentManager.instance.StartPayByTag(-1, "fightGift", 1, BuyFightGitResult);
		}else if(ItemManager.instance.UseItem (price.itemId, price.payNum))
		{
			BuyFightGitResult (true, -1, -1);
		}else 
		{
            // Not enough of the price item: buy lessBuyNum of it, and on success rerun this method
            // so the item is then spent.
            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, (bool result, int cid, int num) =>
            {
				if(result)
				{
					OnBuyFightGift ();
				}
			});
		}
	}

	public void BuyFightGitResult(bool result, int cid, int num)
	{
		if (result) 
		{
			for (int i = 0;i < EquipmentManager.instance.EquipCount;i++) 
			{
				// Equipment ids start at 850. For example, EquipCount 3 checks 850, 851 and 852,
				// adding one only where the count is zero or less, so owned pieces are not
				// duplicated.
				int itemId = 850 + i;
				Item item = ItemManager.instance.GetItem(itemId);
				if(item.Count <= 0)
					ItemManager.instance.AddItem(itemId,1);
			}
            OnClose();
            UIManager.instance.showAlertTip("恭喜你获得装备大礼包");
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
		UIManager.instance.HidePanel (Name,false);
	}

    void CheckIsMonthGift()
    {
        int count = 0;
        count = m_MonthGiftShowList.Count;
        // Only hides the month-gift objects; m_NormalShowList is left untouched.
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
        // Does nothing if the month-gift manager has no instance.
        if (MonthGiftMgr.instance != null)
        {
            MonthGiftMgr.instance.OnClickInfoButton();
        }
    }
}
