/*
 * Implements the game helper interface, mostly by forwarding to static managers and singletons;
 * its one piece of its own logic is the random gate before the lottery.
 */
using UnityEngine;
using System;

public class GameHelpImp : GameHelperInterface {
	public bool IsExaminationDate() {
		return false;
	}

	public void ShowLotteryUI() {
        // Range(0, 100) returns 0 to 99, so the roll under 30 passes 30 percent of the time; the
        // other conditions are checked only after it passes.
        int _random = UnityEngine.Random.Range(0, 100);
        if (_random < 30 && AldeniaManager.instance.aldeniaSDK.IsShowLottery() && 
            !ShopUI.isActivie && !DataController.instance.Is_NoCharge && !DataController.IsIos) {
            // Even when every gate passes, the lottery shows only while this flag is set.
            if (DataController.instance.Show_Egg_Lottery_Red_Card)
            {
                LotteryUI.Show();
            }
		}
	}

	//设定显示特定商品报价 ( 1-2.12首充， 2-2.17新年， 3-2.24特卖 )
	public void SetShowSpecialUserBuyItem(int _itemId, DealReason _reson) {
		OnStartPayListenerImp.SetShowSpecialUserBuyItem(_itemId, _reson);
	}


	//验证码显示开关
	public bool UseValidateUI() {
		return DataController.instance.UseValidateUI();
	}

	public bool IsCanPlayVideo(int _pos) {
		return AndroidFreeVideoManager.IsCanPlayVideo(_pos);
	}

	public void AndroidPlayVideo(int _pos, Action<bool> _callBack) {
		AndroidFreeVideoManager.PlayVideo(_pos, _callBack);
	}


	public void ShowShopUI() {
		ShopUI.Show(null, true);
	} 


	//记录升级的道具( DealReason, itemid, tolevel )
	public void SaveUpgradeItemId(DealReason _reason, int _itemId, int _toLevel = 0) {
		// Skips the call quietly while the DataController singleton is not yet set.
		if (DataController.instance != null) {
			DataController.instance.SaveUpgradeItemId(_reason, _itemId, _toLevel);
		}
	}

	//显示ios支付的loading界面
	public void IsShowIOSPaymentLoading(bool _isShow) {
		if (DataController.instance != null) {
			DataController.instance.IsShowIOSPaymentLoading(_isShow);
		}
	}

}
