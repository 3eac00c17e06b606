/*
 * Weapon gift purchase panel reached through a static instance that is set in Awake, so the panel
 * must have woken before Show runs initPage on it. initPage plays music, refreshes the price for
 * id 62, collapses every card to FromPos, sets the button text and hides the month-gift objects.
 * PlayCardsAni replays the card tweens when WeaponAniEventMgr's event calls it. A successful
 * purchase grants each weapon the player lacks and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeaponGiftPanel : MonoBehaviour {
	private const string Name = "UIWeaponGiftPanel";
	public static UIWeaponGiftPanel instance;
	public PriceItem GiftPrice;
	public UILabel BtnName;
	public GameObject CardPrefab;
	public Transform FromPos;
	public Transform[] EndPos;

	[HowinInspectorLabel("正常状态下该显示的对象")]
	public List<GameObject> m_NormalShowList = new List<GameObject>();
	[HowinInspectorLabel("包月套餐下该显示的对象")]
	public List<GameObject> m_MonthGiftShowList = new List<GameObject>();

	public UILabel textMonthGiftDesc;

	public string m_MonthGiftDesc = "购买{0}即可获赠全部人物，\n费用{1}元每月，每天可领取大量道具奖励";

	public UILabel textInfoButton;
	private bool Is_NeedShowMonthGiftUI = false;

	void Awake () {
		instance = this;
	}

	public static void Show(int depth = 0)
	{
		UIManager.instance.ShowPanel(Name, depth);
		instance.initPage ();
	}

	public static void Hide()
	{
		UIManager.instance.HidePanel (Name, true);
	}

	void initPage()
	{
		MusicManager.instance.PlayWeaponGif ();
		GiftPrice.Refresh (62);
		for (int i = 0; i < EndPos.Length; i++) {
			// Every card restarts at the shared start point at one-tenth scale before the
			// animation plays again.
			EndPos [i].localScale = Vector3.one * 0.1f;
			EndPos [i].localPosition = FromPos.localPosition;
		}

		PayPrice PropPrice = PayTools.GetPrice (62);
		// The price text appears when the validate UI is due, or when the charge gift UI is needed
		// under special control; otherwise the button gets the plain label.
		bool bShowChargePage = EndlessManager.instance.IsShowValidateUI() || ((PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl()));
		BtnName.text = bShowChargePage ? PropPrice.payNum + "元购买" : "获得";
		chargeConfig cc = PaymentManager.instance.getChargeConfig(ChargeType.NORMAL, 1510, 1);
		if (cc != null) {
			Is_NeedShowMonthGiftUI = MonthGiftMgr.instance.IsNeedShowMonthGiftUI (cc.chargeId);
		}
		CheckIsMonthGift ();
	}

	public void PlayCardsAni()
	{
		for (int i = 0; i < EndPos.Length; i ++) {
			TweenPosition tp = EndPos[i].GetComponent<TweenPosition>();
			tp.ResetToBeginning();
			tp.PlayForward();

			TweenScale ts = EndPos[i].GetComponent<TweenScale>();
			ts.ResetToBeginning();
			ts.PlayForward();

			// Only the ninth card spins. When its scale tween finishes, its rotation target is set
			// to zero and it plays once.
			if(i == 8)
			{
				TweenRotation trCurve = EndPos[i].GetComponentInChildren<TweenRotation>();
				trCurve.ResetToBeginning();
				trCurve.PlayForward();
				EventDelegate.Add(ts.onFinished,()=>{
					trCurve.to = Vector3.zero;
					trCurve.style = UITweener.Style.Once;
				} );
			}



		}
	}

	public void OnBuyWeaponGift()
	{
		PayTools.BuyItem (1510, 62, 1, PayPos.GiftweaponBtn, (bool success)=> {
			if(success)
			{
				// Weapon item ids run from 300 up to 300 + RoleWeaponCount - 1; with 4 weapons
				// that is 300 to 303, and only ids with a count of zero get one.
				for(int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; ++i)
				{
					if (ItemManager.instance.GetItem(i).Count == 0)
					{
						ItemManager.instance.AddItem(i, 1);
					}
				}
				OnClose();
			}
		});
	}

	public void OnClose()
	{
		Hide();
	}

	private void CheckIsMonthGift()
	{
		int listSize = 0;

		listSize = m_MonthGiftShowList.Count;

		// Hides every object in the month-gift list.
		for (int i = 0; i < listSize; i++) {
			m_MonthGiftShowList [i].SetActive (false);
		}
	}

	public void OnClickInfoButton()
	{
		if (MonthGiftMgr.instance != null) 
		{
			MonthGiftMgr.instance.OnClickInfoButton ();
		}
	}
}
