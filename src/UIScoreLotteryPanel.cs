/*
 * Runs a card lottery with one reward card per RewardPos entry. The rewards come from
 * ScoreLotteryManager, which keeps the drawn-card state, pending multiplier, free-refresh flag and
 * last refresh time. InitPage lays out the cards from that state, and refreshPage runs after a
 * card flips. It grants the card's reward or sets a multiplier for the next one. Update runs a
 * 12-hour countdown that regenerates all rewards when it expires. The bottom buttons switch
 * between free refresh, shuffle and check reward depending on the drawn state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIScoreLotteryPanel : MonoBehaviour {
    
    private const string Name = "UIScoreLotteryPanel";
    private static UIScoreLotteryPanel instance;
    /// <summary>
    /// The field initializer reads ScoreLotteryManager.instance when the component is created.
    /// </summary>
    private ScoreLotteryManager lotteryManager = ScoreLotteryManager.instance;
    public GameObject RewardPrefab;
    private List<ScoreRewardItem> rewardItemsList;
    public Transform RewardContainer;
    private List<ScoreLotteryConfig> itemConfigList;
    public Vector3[] RewardPos;
    public PriceItem RefreshPrice;
    public TweenPosition tpCurve;
    public GameObject BtnShuffle;
    public GameObject BtnCheckReward;
    public GameObject BtnRefreshBottom;
    /// <summary>
    /// 12 hours in milliseconds is 43,200,000, which fits in an int.
    /// </summary>
    private const int CYCLE_TIME = 12 * 60 * 60 * 1000;
    public UILabel TimeLabel;
    public UILabel GetRewardTips;
    public UILabel PointCount;
    private DateTime beginTime;
    private int remainTime;
    /// <summary>
    /// posIndex and rewardNum are parallel. Entry j holds the slot index and the reward OrderNum of
    /// the j-th drawn card. They are refilled only when at least one card has been drawn.
    /// </summary>
    private int[] posIndex;
    private int[] rewardNum; //记录奖励

    void Awake()
    {
        instance = this;
        rewardItemsList = new List<ScoreRewardItem>();
        // Each card records its slot in PosIndex; the cards start at their RewardPos positions.
        for (int i=0;i<RewardPos.Length;i++)
        {
            GameObject reward = (GameObject)Instantiate(RewardPrefab);
            reward.transform.parent = RewardContainer;
            reward.transform.localPosition = RewardPos[i];
            reward.transform.localRotation = Quaternion.identity;
            reward.transform.localScale = Vector3.one;
            ScoreRewardItem rewardItem = reward.GetComponent<ScoreRewardItem>();
            rewardItem.PosIndex = i;
            rewardItemsList.Add(rewardItem);
        }

        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void Update()
    {
        refreshTimeCount();
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        // Music volume drops to 0.3 while the panel is open, and OnClose restores it to 1.
        MusicManager.instance.ChangeValume(0.3f);
        instance.InitPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    /// <summary>
    /// 页面初始化，加载奖励物品
    /// </summary>
    void InitPage()
    {
        // initRefreshTime may call refreshReward, which calls InitPage again before this call
        // continues with the fresh data.
        initRefreshTime();
        beginTime = lotteryManager.LastRefreshTime;
        itemConfigList = lotteryManager.GetLatestRewards(false);
        // The value is used as the number of cards drawn so far in this round.
        int rewardIndex = lotteryManager.GetCurRewardIndex();
        if (rewardIndex > 0)
        {
            posIndex = lotteryManager.GetHasGotInfo(true);
            rewardNum = lotteryManager.GetHasGotInfo(false);
        }

        for (int i = 0; i < rewardItemsList.Count; i++)
        {
            bool isMatch = false;
            if (rewardIndex > 0)
            {
                for (int j = 0; j < rewardIndex; j++)
                {
                    int tempPos = posIndex[j];
                    // A card is matched to a drawn record by its current position. Unity's Vector3
                    // == compares within a small tolerance.
                    if (rewardItemsList[i].transform.localPosition == RewardPos[tempPos])
                    {
                        for (int k = 0; k < itemConfigList.Count; k++)
                        {
                            if (itemConfigList[k].OrderNum == rewardNum[j])
                            {
                                rewardItemsList[i].Show(itemConfigList[k], true, false, refreshPage);
                                rewardItemsList[i].hasGot = true;
                                isMatch = true;
                                break;
                            }
                        }
                    }
                    if (isMatch == true)
                    {
                        break;
                    }
                }
                if (isMatch == false)
                {
                    // A card with no matching record gets the config at its own index and is
                    // marked not yet drawn.
                    rewardItemsList[i].Show(itemConfigList[i], false, false, refreshPage);
                    rewardItemsList[i].hasGot = false;
                }
            }
            else
            {
                // With nothing drawn, card i shows config 8 - i, so card 0 gets entry 8 and card 8
                // gets entry 0. Every card is marked drawn, which makes the shuffle button appear.
                rewardItemsList[i].Show(itemConfigList[8 - i], true, false, refreshPage);
                rewardItemsList[i].hasGot = true;
            }

        }
        GetRewardTips.text = "";
        RefreshPrice.Refresh(6);
        PointCount.text = "" + ItemManager.instance.GetItem(ItemID.比赛中勋章).Count;
        showBottomBtn();


    }

    //翻转之后刷新页面
    void refreshPage()
    {
        GetRewardTips.text = "";
        // The entry for the card just flipped is one below the current index. For example, index 3
        // uses entry 2, and index 0 wraps to entry 8.
        int rewardIndex = lotteryManager.GetCurRewardIndex() - 1;
        if (rewardIndex < 0)
        {
            rewardIndex = 8;
        }
        if (rewardIndex >= 0)
        {
            int multiple = lotteryManager.MultipleNum;
            
            // Entries tagged "E" grant nothing themselves and set a multiplier for the next flip.
            // All others grant their item.
            if (itemConfigList[rewardIndex].Tag != "E")
            {

                Item item = ItemManager.instance.GetItem(itemConfigList[rewardIndex].RewardItemID);
                int num = itemConfigList[rewardIndex].RewardCount;
                // MultipleNum is -1 when no multiplier is pending. For example, RewardCount 100
                // with multiple 3 adds 300. For 金币, 钻石 and 比赛中勋章 the tip shows 100 followed by ×3;
                // for other items it shows the name followed by ×300.
                if (multiple != -1)
                {
                    if (item.itemId == (int)ItemID.金币 || item.itemId == (int)ItemID.钻石 || item.itemId == (int)ItemID.比赛中勋章)
                    {
                        GetRewardTips.text = "恭喜你获得：" + num + item.name + "×" + multiple;
                    }
                    else
                    {
                        GetRewardTips.text = "恭喜你获得：" + item.name + "×" + num * multiple;
                    }
                    ItemManager.instance.AddItem(item.itemId, num * multiple);

                }
                else
                {
                    if (item.itemId == (int)ItemID.金币 || item.itemId == (int)ItemID.钻石 || item.itemId == (int)ItemID.比赛中勋章)
                    {
                        GetRewardTips.text = "恭喜你获得：" + num + item.name;
                    }
                    else
                    {
                        GetRewardTips.text = "恭喜你获得：" + item.name + "×" + num;
                    }
                    ItemManager.instance.AddItem(item.itemId, num);
                }
                // A pending multiplier is used by one reward only.
                lotteryManager.MultipleNum = -1;

                if (item.tag == "fragment")
                {
                    // Fragment ids in this range map to a pet item id 1009 lower. If the pet is
                    // not owned and the fragment count reaches the Count of the pet's charge cost
                    // item, that many fragments are used and the pet is granted. If the pet is
                    // owned, all fragments become 2000 gold each; for example, 3 fragments give
                    // 6000.
                    if (item.itemId >= (int)ItemID.石鳌碎片 && item.itemId <= (int)ItemID.乌那拉碎片)
                    {
                        Item unlockItem = PetManager.SharedPetManager().GetPetAttribute((int)item.itemId - 1009).GetChargeCostItem();
                        Item petItem = ItemManager.instance.GetItem((int)item.itemId - 1009);
                        int count = unlockItem.Count;
                        int fragCount = ItemManager.instance.GetItem((int)item.itemId).Count;
                        if (petItem.Count == 0)
                        {
                            if (fragCount >= count)
                            {
                                ItemManager.instance.UseItem((int)item.itemId, count);
                                ItemManager.instance.AddItem(petItem.itemId, 1);
                                UIManager.instance.showAlertTip("已成功兑换宠物" + petItem.name);
                            }
                        }
                        else
                        {
                            int getNum = ItemManager.instance.GetItem((int)item.itemId).Count;
                            ItemManager.instance.UseItem((int)item.itemId,getNum);
                            ItemManager.instance.AddItem(ItemID.金币,getNum * 2000);
                            string str = "你已拥有" + petItem.name + "，碎片转换为" + getNum * 2000 + "金币";
                            UIGetCoinPanel.Show(str, ((res) =>
                                {
                                    UIManager.instance.showAlertTip("恭喜获得" + getNum * 2000 + "金币");
                                }), 0);
                        }
                    }
                }
            }
            else
            {
                // Multipliers chain. For example, a pending 2 followed by an "E" entry with
                // RewardCount 3 gives 6.
                if (multiple == -1)
                {
                    lotteryManager.MultipleNum = itemConfigList[rewardIndex].RewardCount;
                }
                else
                {
                    lotteryManager.MultipleNum = itemConfigList[rewardIndex].RewardCount * multiple;
                }
                GetRewardTips.text = "下一个翻开的奖励将翻" + lotteryManager.MultipleNum + "倍!";
            }
            tpCurve.ResetToBeginning();
            tpCurve.PlayForward();
        }
        // When every card is drawn and the cycle still has time left, the manager flags a free
        // refresh. showBottomBtn then shows only the refresh button.
        if (hasGotAll())
        {
            if (remainTime > 0)
            {
                lotteryManager.ShowFreeRefresh = true;
            }
        }

        showBottomBtn();

    }
    //是否全部拿到
    bool hasGotAll()
    {
        bool hasGotAll = true;
        for (int i = 0; i < rewardItemsList.Count; i++)
        {
            if (!rewardItemsList[i].hasGot)
            {
                hasGotAll = false;
                break;
            }
        }
        return hasGotAll;
    }

    void refreshTimeCount()
    {
        // A negative elapsed time or one past the cycle restarts the count from now. remainTime
        // still uses the elapsed value measured here.
        TimeSpan t = DateTime.Now - beginTime;
        int totalTime = (int)t.TotalMilliseconds;//ms
        if (totalTime < 0 || totalTime > CYCLE_TIME)
        {
            beginTime = DateTime.Now;
        }
        remainTime = CYCLE_TIME - totalTime;
        // When the cycle runs out, all rewards are regenerated and a full cycle starts.
        if (remainTime <= 0)
        {
            refreshReward();
            remainTime = CYCLE_TIME;
            lotteryManager.LastRefreshTime = DateTime.Now;
        }
        // For example, 3,725,000 ms gives hour 1, minute 62 % 60 = 2 and second 3725 % 60 = 5,
        // shown as 01:02:05.
        int remainHour = remainTime / 3600000;
        int remainMiu = (remainTime / 60000) % 60;
        int remainSec = (remainTime / 1000) % 60;
        TimeLabel.text = remainHour.ToString("D2") + ":" + remainMiu.ToString("D2") + ":" + remainSec.ToString("D2");
    }

    //初始化时间，包含了之前刷新奖励的时间
    void initRefreshTime()
    {
        DateTime lastRefreshTime = lotteryManager.LastRefreshTime;
        TimeSpan t = DateTime.Now - lastRefreshTime;
        double totalTime = t.TotalMilliseconds;
        // After more than a cycle, rewards are regenerated and the phase is kept. For example, 13
        // h elapsed leaves 1 h, so the last refresh time becomes now minus 1 h and the countdown
        // shows 11 h. Otherwise the same instant is written back.
        if (totalTime > CYCLE_TIME)
        {
            refreshReward();
            totalTime = totalTime % CYCLE_TIME;
            lotteryManager.LastRefreshTime = DateTime.Now.AddMilliseconds( - totalTime );
        }
        else
            lotteryManager.LastRefreshTime = DateTime.Now.AddMilliseconds(-totalTime);
    }
    /// <summary>
    /// Clears the free-refresh flag and any pending multiplier, and sets the refresh time to now.
    /// It regenerates the rewards, resets the drawn index to 0 and rebuilds the page. The nested
    /// InitPage sees almost no elapsed time, so it does not refresh again.
    /// </summary>
    void refreshReward()
    {
        Debug.Log("刷新物品");
        lotteryManager.ShowFreeRefresh = false ;
        lotteryManager.LastRefreshTime = DateTime.Now;
        lotteryManager.MultipleNum = -1;
        itemConfigList = lotteryManager.GetLatestRewards(true);
        int rewardIndex = lotteryManager.GetCurRewardIndex();
        if (rewardIndex != 0)
        {
            lotteryManager.SetCurRewardIndex(0);
        }
        InitPage();
        UIManager.instance.showAlertTip("物品已经全部刷新！");
    }

    //显示处理底部按钮的显示
    void showBottomBtn()
    {
        // A pending free refresh shows only its button. Otherwise the shuffle button shows when
        // every card is drawn, and the check-reward button shows when any card is not.
        if (lotteryManager.ShowFreeRefresh)
        {
            BtnRefreshBottom.SetActive(true);
            BtnCheckReward.SetActive(false);
            BtnShuffle.SetActive(false);
        }else
        {
            BtnRefreshBottom.SetActive(false);
            bool hasGotAllTag = hasGotAll();
            BtnShuffle.SetActive(hasGotAllTag);
            BtnCheckReward.SetActive(!hasGotAllTag);
        }
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent tEvt = (ItemCountChangeEvent)evt;
        var id = tEvt.itemId;

        Item item = ItemManager.instance.GetItem(id);
        switch (item.itemId)
        {
            // Only a change to the 比赛中勋章 item updates the points label.
            case (int)ItemID.比赛中勋章:
                PointCount.text = "" + item.Count;
                break;
        }
    }

    void buyDiamondCallback(bool buy)
    {
        if (buy)
        {
            // After the player confirms, item 1507 is bought. payAfterCallback then retries
            // OnRefreshByDiamond, which tries to use the item again.
            PayTools.BuyItem(1507, 6, 1, PayPos.PosCopper, payAfterCallback);
        }
    }
    void payAfterCallback(bool successful)
    {
        if (successful)
        {
            OnRefreshByDiamond();
        }
    }

    public void OnCheckReward()
    {
        UICheckRewardPanel.Show();
    }

    public void OnShuffleClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "洗牌按钮", "");
        // The coroutine is started by name, so the string must match the method name. Its code up
        // to the first yield runs right away, so the cards are already marked not drawn when
        // showBottomBtn runs below.
        StartCoroutine("PlayShuffle");
        GetRewardTips.text = "";
        showBottomBtn();
    }

    IEnumerator PlayShuffle()
    {
        // Shuffling is allowed only when every card is drawn. Each card flips and is marked not
        // drawn, and after 0.6 s the back and forward tweens are aimed at the card's own slot. The
        // forward tween then plays.
        if (hasGotAll())
        {
            for (int i = 0; i < rewardItemsList.Count; i++)
            {
                rewardItemsList[i].TurnOver();
                rewardItemsList[i].hasGot = false;
            }
            yield return new WaitForSeconds(0.6f);
            for (int i = 0; i < rewardItemsList.Count; i++)
            {
                rewardItemsList[i].positionEnd = false;
                rewardItemsList[i].TpBack.to = RewardPos[i];
                rewardItemsList[i].TpBack.ResetToBeginning();
                rewardItemsList[i].TpForward.from = RewardPos[i];
                rewardItemsList[i].TpForward.ResetToBeginning();
                rewardItemsList[i].TpForward.PlayForward();
            }
        }
    }

    public void OnClose()
    {

        // Stopping the tweens and snapping each card back to its slot makes the next InitPage
        // match positions against RewardPos.
        for (int i = 0; i < rewardItemsList.Count; i++)
        {
            rewardItemsList[i].TpForward.enabled = false;
            rewardItemsList[i].TpBack.enabled = false;
            rewardItemsList[i].transform.localPosition = RewardPos[i];
        }
        MusicManager.instance.ChangeValume(1f);
        Hide();

    }

    public void OnShowRule()
    {
        UIScoreLotteryRulePanel.Show();
    }


    public void OnRefreshByDiamond()
    {
        // A refresh uses one of item 1507 when available; otherwise the notice dialog offers to
        // buy it.
        if (ItemManager.instance.UseItem(1507, 1))
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "胜点抽奖界面", "立即刷新按钮", "");
            refreshReward();
        }
        else
        {
            string str = "是否花费20钻石刷新奖励物品?";
            NoticeUI.Show(str, new CallBack_Void_B(buyDiamondCallback), null, false, 0, "确定");
        }
    }
    public void OnRefreshFree()
    {
        refreshReward();
    }
}
