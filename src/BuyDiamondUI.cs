/*
 * Diamond or prop purchase prompt, kept as a singleton set in Awake. Show opens the panel, stores
 * an optional listener and calls ShowPage. ShowPage pauses a running game, remembered in flag,
 * before Refresh sets the offer text and nums, the quantity to request. OK forwards to the
 * listener if present; otherwise it starts a diamond purchase of nums. A successful PayResult
 * closes the panel and, if this panel paused the game, applies a magnet or shield prop and resumes
 * play.
 */
using UnityEngine;

public class BuyDiamondUI : MonoBehaviour
{

	private const string Name = "BuyDiamondAlertView";

	public static BuyDiamondUI instance;
    public BuyDiamondType type = BuyDiamondType.Type_2_d20;
    private OnConfirmPaymentListener mListener;

	private int nums = 0;

    private bool flag = false;
    public int requestCode;
    public UILabel info;

	void Awake()
	{
		instance = this;
	}

    public static void Show(int requestCode, BuyDiamondType type, OnConfirmPaymentListener listener, int depth = 500)
	{
        UIManager.instance.ShowPanel(Name, depth);
        instance.mListener = listener;
        instance.ShowPage(requestCode, type);
	}

    public static void Hide()
    {
        if (instance != null && instance.gameObject.activeSelf)
        {
            UIManager.instance.HidePanel(Name, false);
        }
    }

    private void ShowPage(int requestCode, BuyDiamondType type)
    {
        // This is an assignment, not a comparison: flag records whether this panel paused a
        // running game.
        if (flag = LTUIInterface.instance.IsGameRunState())
        {
            LTUIInterface.instance.SaveGameStateAndPause();
        }
        this.requestCode = requestCode;
        this.type = type;
        Refresh();
    }

	void Refresh()
	{
        switch (type)
        {
            case BuyDiamondType.Type_2_d20:
                info.text = "钻石不够啦！是否花2元购买20钻石？";
                nums =20;
                break;
            case BuyDiamondType.Type_6_d70:
                info.text = "钻石不够啦！是否花6元购买70钻石？";
                nums = 70;
                break;
            case BuyDiamondType.Type_12_d180:			
                info.text = "钻石不够啦！是否花12元购买180钻石？";
                nums = 180;
                break;
            case BuyDiamondType.Type_30_d600:
                info.text = "钻石不够啦！是否花30元购买600钻石？";
                nums = 600;
                break;
            case BuyDiamondType.Type_d20_shark2:
                info.text = "道具不足，20钻石2个鲨鱼冲刺，是否购买？";
                nums = 20;
                break;
            case BuyDiamondType.Type_d20_magnet4:
                info.text = "道具不足，20钻石4个吸铁石，是否购买？";
				// For prop offers, nums is not a fixed number. It is the priceInLess of the pay
				// config found through the item's price id.
				nums = PayConfigManager.getPayConfig(ItemManager.instance.GetItem(ItemID.MAGNET).price).priceInLess;
                break;
            case BuyDiamondType.Type_d20_shield4:
                info.text = "道具不足，20钻石2个护盾，是否购买？";
				nums = PayConfigManager.getPayConfig(ItemManager.instance.GetItem(ItemID.SHIELD).price).priceInLess;
                break;
        }
    }

	public void OnClose()
	{
		// The guard makes a close on a hidden or missing panel do nothing, so a repeated close
		// sends no second cancel.
		if (instance != null && instance.gameObject.activeSelf) 
		{
			UIManager.instance.HidePanel(Name, false);
			if (instance.mListener != null) {
				instance.mListener.OnCancel ();
			} else {
				if (flag) {
					LTUIInterface.instance.ReverseGameState ();
				}
			}
		}
	}

	public void OKButtonClick()
	{
		if (mListener != null)
		{
			mListener.OnConfirm();
		}
		else 
		{
            // Without a listener, PaymentManager buys nums diamonds and reports back to PayResult.
            PaymentManager.instance.StartBuyItem(requestCode, (int)ItemID.DIAMONDS, nums, PayResult);
		}
	}

    public void PayResult(bool isPayOk, int cid, int num)
    {
        if (isPayOk)
        {
            UIManager.instance.HidePanel(Name, false);
            // Props are applied and the game resumed only when this panel paused a running game.
            if (flag)
            {
                switch (type)
                {
                    case BuyDiamondType.Type_d20_magnet4:
                        // The prop is applied by message to the game-run panel before the game
                        // state is restored.
                        UIManager.instance.GetPanel("GameRunPanel").SendMessage("UseProp", PropType.Magnet);
                        break;
                    case BuyDiamondType.Type_d20_shield4:
                        UIManager.instance.GetPanel("GameRunPanel").SendMessage("UseProp", PropType.Shield);
                        break;                   
                }
                LTUIInterface.instance.ReverseGameState();
            }
        }
    }
}
