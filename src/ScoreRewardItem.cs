/*
 * Drives one card of the score lottery grid. Show places the card face up or face down, and
 * TurnOver flips it in two quarter-turn tweens that swap the front and back icons halfway through.
 * A click checks the player's Points against a cost set by the manager's current reveal index,
 * then opens a buy panel if the player is short or a confirm panel otherwise. On confirmation the
 * card shows the reward at that index, records its own position with the manager, advances the
 * index, spends the points and calls the callback passed to Show.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreRewardItem : MonoBehaviour
{
    public UISprite FrontIcon;          // 前翻面本身icon图片
    public UISprite BackIcon;           // 背翻面icon
    public UISprite FrontBackground;    // 内部面的底部图片装饰
    public UILabel RewardCount;
    public UISprite MultipleIcon;       // 翻倍图标

    public TweenRotation TrForward;
    public TweenRotation TrBack;
    public TweenPosition TpForward;
    public TweenPosition TpBack;

    /// <summary>
    /// OnPositionEnd plays TpBack only while this is false; TurnOver sets it false.
    /// </summary>
    [HideInInspector]
    public bool positionEnd;            // 位移动画是否结束
    [HideInInspector]
    public bool hasGot;                 // 本次奖励是否已经获得
    [HideInInspector]
    public int PosIndex;                // 位置序号
    public GameObject gotFlag;          // 已出现过的道具会打勾

    private bool showFront;             // 是否展示正面
    /// <summary>
    /// Guards the tween end handlers. The first quarter turn's end swaps faces and restarts the
    /// same tween, and when that second turn ends the same handler does nothing.
    /// </summary>
    private bool playEnd;               // 是否已经执行完动画，与位移动画结束后执行的动画作区分

    private CallBack_Void clickCallBack;
    private List<ScoreLotteryConfig> curRewards;

    // 物品展示
    public void Show(ScoreLotteryConfig itemConfig, bool isShowFront, bool showGotFlag = false, CallBack_Void callback = null)
    {
        gotFlag.SetActive(showGotFlag);
        BackIcon.gameObject.SetActive(!isShowFront);

        showFront = isShowFront;
        if (isShowFront)
        {
            // Face down is a 180 degree turn about the Y axis; TurnOver starts from whichever pose
            // is set here.
            transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        refreshIcon(itemConfig);

        clickCallBack = callback;
    }

    /// <summary>
    /// 旋转翻转动画
    /// </summary>
    public void TurnOver()
    {
        positionEnd = false;
        if (showFront)
        {
            playForward();
        }
        else
        {
            playBack();
        }
    }

    // 先执行转向180度
    private void playForward()
    {
        // Turns from 0 to 90 degrees, edge-on, where OnPlayForwardEnd swaps the icons and finishes
        // the turn from 90 to 180.
        playEnd = false;
        TrForward.from = Vector3.zero;
        TrForward.to = new Vector3(0, 90, 0);
        TrForward.ResetToBeginning();
        TrForward.PlayForward();        // 回调OnPlayForwardEnd
    }

    public void OnPlayForwardEnd()
    {
        if (!playEnd)
        {
            playEnd = true;
            this.FrontIcon.gameObject.SetActive(false);
            this.BackIcon.gameObject.SetActive(true);
            TrForward.from = new Vector3(0, 90, 0);
            TrForward.to = new Vector3(0, 180, 0);
            TrForward.ResetToBeginning();
            TrForward.PlayForward();
            showFront = false;          // 表示正面一次翻转动作已结束
        }
    }


    // ------- 另一面向0旋转 -------------
    private void playBack()
    {
        playEnd = false;
        TrBack.from = new Vector3(0, 180, 0);
        TrBack.to = new Vector3(0, 90, 0);
        TrBack.ResetToBeginning();
        TrBack.PlayForward();       // 回调OnPlayBackEnd
    }

    public void OnPlayBackEnd()
    {
        if (!playEnd)
        {
            playEnd = true;
            this.FrontIcon.gameObject.SetActive(true);
            this.BackIcon.gameObject.SetActive(false);
            TrBack.from = new Vector3(0, 90, 0);
            TrBack.to = Vector3.zero;
            TrBack.ResetToBeginning();
            TrBack.PlayForward();
            showFront = true;               // 表示背面一次翻转动作已结束
        }
    }

    // 翻转后的位移动画
    public void OnPositionEnd()
    {
        // Replays TpBack from its start unless positionEnd has been set.
        if (!positionEnd)
        {
            TpBack.ResetToBeginning();
            TpBack.PlayForward();
        }
    }

    // 每个物品的点击事件
    public void OnClickItem()
    {
        string tipStr = "";
        int ownItemNum = ItemManager.instance.GetItem((int)ItemId.Points).Count;     // 物品获取数量
        // The cost comes from the manager's shared reveal index, not from this card's position, so
        // every card charges the same price for the next draw.
        int curIndex = ScoreLotteryManager.instance.GetCurRewardIndex();     // 当前刷新序号
        int costNum = getCostNum(curIndex);

        // 不依赖原有的tip显示控件，并处理好购买后的返回流程
        if (ownItemNum < costNum)
        {
            tipStr = "需消耗" + costNum + "胜点, 胜点不足";
            UIBuyPointPanel.Show(tipStr, buyPointCallback);
        }
        else
        {
            // 消耗提示
            string costTip = costNum == 0 ? 
                "本次免费抽取奖品！"
                :"本次抽取消耗胜点"+
                costNum+"点！";
            UICostNoticePanel.Show(costTip,clickItemCallback,costNum);
        }
    }

    // 获取消耗道具数量，顺序不能更改
    private int getCostNum(int index)
    {
        // 总共9个孔,首次免费
        int[] tempInts = new int[] { 0, 1, 2, 3, 5, 8, 13, 21, 34 }; 
        // Costs per draw: index 3, the fourth draw, costs 3, and all nine draws cost 87 in total.
        // An index outside 0 to 8 throws.
        return tempInts[index];
    }

    private void clickItemCallback(bool sure)
    {
        if (sure)
        {
            MusicManager.instance.PlayOpenCard();
            ScoreLotteryManager tempManager = ScoreLotteryManager.instance;
            //获得奖励列表
            curRewards = tempManager.GetLatestRewards(false);

            //获得当前奖励
            int index = tempManager.GetCurRewardIndex();
            // The reward shown is the next one in the drawn list, not one tied to this card's
            // PosIndex.
            ScoreLotteryConfig rewardConfig = curRewards[index];
            refreshIcon(rewardConfig);

            TurnOver();
            hasGot = true;
            //记录抽奖数据
            tempManager.AddGotRewards(PosIndex, rewardConfig.OrderNum);

            //点击按钮抽取奖励
            tempManager.SetCurRewardIndex(-1);
            //消耗点数
            int costNum = getCostNum(index);
            // The cost uses the index read before SetCurRewardIndex advanced it; reading the index
            // afterwards would charge the next draw's price.
            ItemManager.instance.UseItem((int)ItemId.Points, costNum);

            if (clickCallBack != null)
            {
                clickCallBack();
            }
        }
    }

    private void buyPointCallback(bool buy, int getType)
    {
        if (buy)
        {
            switch (getType)
            {
                // getType 0 closes the lottery panel.
                case 0:
                    UIScoreLotteryPanel.Hide();
                    break;
                case 1:
                    // A successful purchase calls clickItemCallback, so the draw goes ahead right
                    // after buying.
                    PayTools.BuyItem((int)ItemId.Points, 54, 180, PayPos.Score_lottery, clickItemCallback);
                    break;
            }
        }
    }

    // 刷新图标展示
    private void refreshIcon(ScoreLotteryConfig config)
    {
        // 如果为E类，则展示数字
        if (config.Tag == "E")
        {
            // Multipliers show a number sprite built from RewardCount in place of the item icon
            // and count text; a RewardCount of 2 gives "ch_2".
            FrontIcon.gameObject.SetActive(false);
            FrontIcon.spriteName = "";
            RewardCount.text = "";
            MultipleIcon.gameObject.SetActive(true);
            MultipleIcon.spriteName = "ch_" + config.RewardCount;
        }
        else
        {
            MultipleIcon.gameObject.SetActive(false);
            FrontIcon.gameObject.SetActive(true);
            FrontIcon.spriteName = config.IconName;
            FrontIcon.SetMaxScale(100);
            RewardCount.text = config.RewardCount + "";
        }

		// 根据稀有度配置，改变不同底色

		switch (config.Tag)
        {
            // 白色
			case "A": FrontBackground.spriteName = "di_bai";	break;
			// 绿色
			case "B": FrontBackground.spriteName = "di_lv";	break;
			// 蓝色
			case "C": FrontBackground.spriteName = "di_lan";	break;
			// 紫色
			case "D": FrontBackground.spriteName = "di_zi";	break;
			// Multipliers share the purple background with tag D.
			case "E": FrontBackground.spriteName = "di_zi";	break;
            // 金色
			case "F": FrontBackground.spriteName = "di_jin";	break;
        }
    }
}
