/*
 * Renders one task row and routes its button. Refresh sets the icon, text and price, labels the
 * button by completion and channel, shows the finger hint, and updates the red-point count.
 * OnBuyClick ignores completed tasks and otherwise opens the family gift screen or the task gift
 * screen.
 */
using UnityEngine;

public class UI_TaskItem : MonoBehaviour {
	
	public UISprite iconSprite;
	public UILabel desMessage;
	public UILabel btnLabel;

	public PriceItem currency;
	
	UITaskMessage tm;

    public GameObject spFinger;                 //手指

    public GameObject redPoint;                 //红点提示组
    public UILabel canGetCountLabel;            //红点提示 可领取   
	
	public void Refresh(UITaskMessage _tm)
    {
        tm = _tm;

		iconSprite.spriteName = _tm.spriteName;
		desMessage.text = _tm.desMessage;
		PayPrice tpPrice = PayTools.GetPrice(_tm.priceId);
        currency.Refresh(tpPrice);

		if (_tm.isComplete)
			btnLabel.text = "已拥有";
		else {
			if (GameDataManager.getCurrentChannel() == GameChannel.Gray){
				btnLabel.text = "查看";
			}else{
				btnLabel.text = "领取";
			}
			
		}

        // 是否显示手指
        if (LTUIInterface.instance.UIIsTaskFirst && ModelLevelManager.instance.lastLevelIndex() > 1)
        {
            spFinger.SetActive(true);
        }
        else
        {
            spFinger.SetActive(false);
        }

        // 红点提示
        RefreshGetCount();
	}


    private void RefreshGetCount()
    {
        int curLevelId = UITaskManager.instance.CurLevelId;
        int maxLevelCount = ModelLevelManager.instance.lastLevelIndex();        //最新完成关卡ID

        redPoint.SetActive(GameDataManager.getCurrentChannel() != GameChannel.TaptapChina);
        // Counts the levels from the current task level through the last finished one; last level
        // 5 and current level 3 give 3.
        canGetCountLabel.text = "" + (maxLevelCount - curLevelId + 1);
    }

	public void OnBuyClick()
	{
		//商品已经拥有
		if(tm.isComplete) return;

		//关卡配置礼包特殊处理
		if (tm.packages.Count > 1) {
			// Only tasks with more than one package whose first package is tagged role go to the
			// family gift screen.
			if(tm.packages[0].tag == "role"){
				FightGiftUI.Show(EnterGifType.family,-1);

				return;
			}
		}

		TaskGiftUI.Show(tm);
	}

	void Awake()
	{
	}
	void OnDestroy()
	{
	}


}
