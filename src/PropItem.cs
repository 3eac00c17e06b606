/*
 * Tracks one usable prop's stock and cooldown, and handles buying more when none are left. Use
 * checks the game state, the tutorial flag and the cooldown, then spends one item and starts the
 * cooldown; with an empty stock it pauses the game and offers a purchase. BuyProp pays with money
 * or with another item, buying that item first when short, and a successful purchase ends in Use
 * being called again.
 */
using UnityEngine;

public class PropItem
{
	public float cdTime;

	public float timeRemain;

	public bool isCDing;

	public PropType type;

	public ItemID itemId;

	public UISprite spLogo;

	public UILabel labPropNum;

	public void Update(float timeDelay)
	{
		// Drains the cooldown by the elapsed time and shows what is left as the logo fill: with
		// cdTime 10 and timeRemain 4, the fill is 0.4.
		timeRemain -= timeDelay;
		if (timeRemain <= 0)
			isCDing = false;

		spLogo.fillAmount = timeRemain / cdTime;
	}

	public void Use()
	{
		if (!LTUIInterface.instance.mInf.IsGameRunState())
		{
			return ;
		}
		if (GameDataManager.getVali(G_DataType.tutorial, false) == 1)
		{
			
			return;
		}
		if (isCDing)
		{
			
			return;
		}
		if (ItemManager.instance.GetItem(itemId).Count > 0)
		{
			// UseProp can change cdTime through ref, and only a true result spends the item and
			// starts the cooldown.
			if (LTUIInterface.instance.mInf.UseProp(type, ref cdTime))
			{
				ItemManager.instance.UseItem((int)type, 1);
				GameDataManager.addCostItem(itemId,1);
				timeRemain = cdTime;
				isCDing = true;
				Refresh();
			}
		}
		else
		{
			// The purchase offer is 4 for Magnet and 2 for every other prop.
			int nums = type == PropType.Magnet ? 4:2;
			Item item = ItemManager.instance.GetItem(itemId);
			int itemPrice = item.price;
			LogSender.SaveIntentPayInfo(PayReason.Item, (int)itemId, -1, -1, PayPos.GameRun, "");
			LTUIInterface.instance.PauseGame();
			PayConfigItem payConfig = PayConfigManager.getPayConfig(itemPrice);
			PayPrice price = PayTools.GetPrice(itemPrice);
			NoticeUI.Show("是否立即购买" + nums + "个" + item.name + "?", (bool result)=>{
				if (result)
					BuyProp((int)itemId, price,nums);
				else
					LTUIInterface.instance.ResumeGame();
			},
			payConfig,true, 0, "确定");
		}
	}

	private void BuyProp(int buyItemId, PayPrice price, int nums)
	{
		if (price.payType == PayType.Rmb)
		{
			PaymentManager.instance.StartBuyItem(-1, buyItemId,nums, BuyPropResult);
		}
		else
		{
			// If the item-priced cost can be paid from stock, pay it and grant the props.
			// Otherwise buy the missing amount of that item, then retry the whole purchase.
			if (ItemManager.instance.UseItem(price.itemId, price.payNum))
			{
				ItemManager.instance.AddItem(buyItemId, nums);
				BuyPropResult(true, -1, -1);
			}
			else
			{
				PaymentManager.instance.StartBuyItem(-1, price.itemId,price.lessBuyNum, (bool result, int cid, int num)=>{
					if (result)
						BuyProp(buyItemId, price, nums);
					else
						LTUIInterface.instance.ResumeGame();
				});
			}
		}
	}

	private void BuyPropResult(bool result, int cid, int num)
	{
		// The game is resumed in every case, and a successful purchase uses the prop right away.
		LTUIInterface.instance.ResumeGame();
		if (result) {
			Use();
		}

	}

	public void Refresh()
	{
		labPropNum.text = ItemManager.instance.GetItem(itemId).Count.ToString();
	}

	public void Reset()
	{
		spLogo.fillAmount = 0;
		isCDing = false;
		timeRemain = 0;
		Refresh();
	}
}
