/*
 * Runs the competition panel, which shows the player's own rank row, opponent rows and challenge
 * counts from UIActivityManager. Show opens the panel through UIManager and then calls ShowPage.
 * If rank data is missing, ShowPage requests it and redraws when the request succeeds. A challenge
 * uses up one attempt and writes the opponent's settings to GameDataManager. It then saves and
 * opens the VS panel, and with no attempts left it opens a purchase panel and retries after a
 * successful buy. Diamond refreshes of the opponent list follow a similar pattern: they spend 10
 * diamonds or start a purchase that loops back on success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
public class UICompetitionPanel : MonoBehaviour {

    private const string Name = "CompetitionPanel";
    /// <summary>
    /// Assigned in Awake. Show and UIRankItemUI.OnChanllenge reach the panel through this field.
    /// </summary>
    public static UICompetitionPanel instance;
  

    private EnterActivityFrom mFrom;
    private CallBack_Void_BII mCallback;
    public  UISprite selfAvatar;
    public List<UIRankItemUI> items;
    public Transform tranRoleContainer;
    public UILabel labTime;
    public UILabel labChanllengeTime;
    public UIActivityRewardTime timeClock;
    public UITweener[] tps;
    public UIProgressBar joinProcess;
    public UILabel CompetitionPoints;
    private bool isGuid;
    /// <summary>
    /// Starting at -1 makes the first ShowPage with any other roleId refresh the avatar.
    /// </summary>
    private int curRoleId = -1;
    /// <summary>
    /// Set by RefreshPage only when the challenge list is non-empty. OnChanllenge, DealRefresh and
    /// ShowRank refuse to act while it is false.
    /// </summary>
    private bool hasData = false;
    GameObject rlModel;

    void Awake()
    {
        instance = this;
        UIActivityManager.Instance.LoginIn();
        // Paired with the removal in OnDestroy, so the handler does not outlive the panel.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public static void Show(EnterActivityFrom from,int roleId,CallBack_Void_BII callback,bool isGuid, int depth = 0)
    {
        if (depth <= 0)
            depth = UIManager.instance.GetTopPanelZ() + 100;
        UIManager.instance.ShowPanel(Name, 0);
        instance.ShowPage(from, roleId, callback,isGuid);
    }
    private void ShowPage(EnterActivityFrom from, int roleId, CallBack_Void_BII callback, bool isGuid)
    {
        mFrom = from;
        mCallback = callback;
        this.isGuid = isGuid;
        timeClock.Init();
        // The avatar is redrawn only when the role id changes between calls.
        if (curRoleId != roleId)
        {
            curRoleId = roleId;
            RefreshRoleModel();
        }
        RefreshPage();
        // Without data, the cached page is drawn, the challenge label shows 0/0 and a loading tip
        // appears. The callback redraws the page and the real counts only when the fetch succeeds,
        // so a failed fetch leaves 0/0.
        if (!UIActivityManager.Instance.HaveData())
        {
            UIActivityManager.Instance.GetActivityRankData(new CallBack_Void_B((bool result) =>
                {
                    if (result)
                    {
                        RefreshPage();
                        RefreshChanllengeTimes(true);
                    }
                }));
            RefreshChanllengeTimes(false);
            UIManager.instance.showAlertTip("正在加载数据！");
        }
        else
        {
            RefreshChanllengeTimes(true);
        }
    }
    private void RefreshRoleModel()
    {
        selfAvatar.spriteName = UIAvatarManager.GetAvatar(UIActivityManager.Instance.Avatarid).spriteName;
    }
    private void RefreshPage()
    {
        CompetitionPoints.text = "" + ItemManager.instance.GetItem(ItemID.比赛中勋章).Count;
        int itemCount = items.Count;
        // The bar fills by today's join count out of 6. For example, 3 joins gives 0.5.
        joinProcess.value = UIActivityManager.Instance.TodayJoinActivityCount / (float)6;
        // If the list is not ready, the callback re-enters RefreshPage once the manager reports
        // success.
        List<ActivityRankItem> datas = UIActivityManager.Instance.GetChanllenges(new CallBack_Void_B((bool result) =>
            {
                if (result)
                {
                    RefreshPage();
                }
            }));
        hasData = datas != null && datas.Count > 0;
        timeClock.Show(hasData);
        if(hasData)
        {
            // Row 0 is reserved for the player's own rank; it is cleared when there is no list.
            items[0].BindData(UIActivityManager.Instance.GetSelfRankData());
        }
        else
        {
            items[0].BindData(null);
        }
        // Rows 1 and up show datas[i-1]. With 4 rows and 2 entries, rows 1 and 2 get datas[0] and
        // datas[1], and row 3 gets null and shows dashes.
        for (int i = 1; i < itemCount; i++)
        {
            ActivityRankItem item = null;
            if (datas != null && datas.Count >= i)
            {
                item = datas[i-1];
            }
            else
            {
                item = null;
            }
            items[i].BindData(item);
        }
        // Each tween is rewound and replayed on every refresh, so the rows animate in again.
        if (tps != null)
        {
            foreach (var tp in tps)
            {
                if (tp != null)
                {
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
            }
        }
    }

    public void RefreshLoginReward()
    {
        UIActivityManager.Instance.LoginIn();
    }

    private void RefreshChanllengeTimes(bool hasData)
    {
        int total = 0;
        int remain = 0;
        if (hasData)
        {
            total = UIActivityManager.Instance.CanCompetitionTimeTotal;
            int has = UIActivityManager.Instance.HasCompetitionTimes;
            // The remaining count is clamped at zero. For example, total 5 with 7 used shows 0/5.
            remain = total - has >0 ? total-has : 0;
        }
        labChanllengeTime.text = "" + remain + "/" + total;
    }

    public void OnChanllenge(ActivityRankItem item)
    {
        // Challenging needs both the player's own rank data and a non-empty opponent list.
        if (UIActivityManager.Instance.GetSelfRankData() == null || !hasData)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }
        // Only the not-open and expired statuses stop here; any other status continues.
        switch (UIActivityManager.Instance.IsActivityOpen)
        {
            case ActivityStatus.未开启:
                UIManager.instance.showAlertTip("当前活动暂未开启，请耐心等待");
                return;
            case ActivityStatus.已过期:
                UIManager.instance.showAlertTip("当前活动已结束，请等待下次开启");
                return;
        }
        // Both counters are raised before the panel closes and before the callback, so the next
        // RefreshChanllengeTimes shows the reduced count.
        if (UIActivityManager.Instance.HasCompetitionTimes < UIActivityManager.Instance.CanCompetitionTimeTotal)
        {
            UIActivityManager.Instance.HasCompetitionTimes += 1;
            UIActivityManager.Instance.TodayJoinActivityCount += 1;
            OnClose();
            if (mCallback != null)
            {
                mCallback(true, item.userId,1);
            }
            GameDataManager.setVal(G_DataType.PVP对手id, item.userId);
            GameDataManager.setVal(G_DataType.PVP战斗伤害增加, 0);
            GameDataManager.setVal(G_DataType.PVP战斗类型, 3);
            GameDataManager.setVal(G_DataType.PVP对手分数, item.score);
            LTUIInterface.instance.gameModel = GameModel.活动;
            // The opponent's role is chosen from the role unlock items 角色解锁_0 + i. A role counts
            // as unlocked when that item's Count is above zero.
            int roleCount = RoleManager.instance.GetRoleCount();

            List<int> buyedList = new List<int>();
            List<int> unbuyList = new List<int>();
            Item mItem = null;
            for (int i = 0; i < roleCount; i++) {
                mItem = ItemManager.instance.GetItem(ItemID.角色解锁_0 + i);
                if (mItem.Count > 0) {//已解锁
                    buyedList.Add(mItem.itemId);
                }
                else {
                    unbuyList.Add(mItem.itemId);
                }
            }
            // Random.Range with int arguments excludes the maximum. So Range(0, 100) gives 0–99,
            // and with GetVSUnLockRolrRate at 30 a locked role is picked 30% of the time.
            // Otherwise a random unlocked role is used.
            if (unbuyList.Count <= 0) {
                //所有角色都解锁了
                GameDataManager.setVal(G_DataType.PVP挑战对手身份, buyedList[UnityEngine.Random.Range(0, buyedList.Count)]);
            } else {
                //还有角色未解锁
                if (UnityEngine.Random.Range(0, 100) < UIActivityManager.Instance.GetVSUnLockRolrRate) {
                    //有几率对手是未解锁角色
                    GameDataManager.setVal(G_DataType.PVP挑战对手身份, unbuyList[UnityEngine.Random.Range(0, unbuyList.Count)]);
                }
                else {
                    GameDataManager.setVal(G_DataType.PVP挑战对手身份, buyedList[UnityEngine.Random.Range(0, buyedList.Count)]);
                }
            }
            // The chosen settings are saved before the VS panel opens.
            DataController.instance.SaveGameData(curRoleId);
            UIActivityVSPanel.Show();
        }
        else
        {
            // After a successful purchase, the count label is refreshed and OnChanllenge runs
            // again with the same item, so it passes back through every check.
            UIActivityBuyChanllengeTimePanel.Show(new CallBack_Void_B((bool result) =>
            {
                if (result)
                {
                    RefreshChanllengeTimes(true);
                    OnChanllenge(item);
                }
            }), 2000);
        }
    }


    public void ShowAbout()
    {
        UICompetitionAbountPanel.Show();
    }

    public void OnRefresh()
    {
        // The purchase intent is logged before the refresh is attempted.
        LogSender.SaveIntentPayInfo(PayReason.BUY_POINTS, PayValue.PVP_RESET, -1, -1, PayPos.BUY_PVP_RESET, "");
        DealRefresh();
    }

    private void DealRefresh()
    {
        if (!hasData)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }
        // A refresh spends 10 diamonds, asks the manager to skip the current ranks and redraws. If
        // the diamonds cannot be spent, a purchase starts, and OnBuyResult retries DealRefresh on
        // success, which again tries to spend the 10.
        if (ItemManager.instance.UseItem(ItemID.钻石, 10))
        {
            UIActivityManager.Instance.IgnoreRanks();
            RefreshPage();
        }
        else
        {
            PaymentManager.instance.StartBuyItem(-1, 1, 70, OnBuyResult);
        }
    }

    private void OnBuyResult(bool result,int param1,int parma2 )
    {
        if(result)
        {
            DealRefresh();
        }
    }

    public void ShowRank()
    {
        if (UIActivityManager.Instance.GetSelfRankData() == null || !hasData)
        {
            UIManager.instance.showAlertTip("网络异常，请检查你的网络");
            return;
        }
        // The callback is empty; closing the rank panel needs no follow-up here.
        UIActivityRankPanel.Show(new CallBack_Void_B((bool result) =>
        {

        }), 2000);

    }
    public void ShowRewardUI()
    {
        UIActivityRewardPanel.Show(new CallBack_Void_B((bool result) => { }), 2000);
    }

    public void ShowScoreLotteryUI()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "竞技场界面", "胜点抽奖按钮", "");
        UIScoreLotteryPanel.Show(UIManager.instance.GetTopPanelZ() + 200);
    }
    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent tEvt = (ItemCountChangeEvent)evt;
        ItemID id = (ItemID)tEvt.itemId;

        switch (id)
        {
            case ItemID.比赛中勋章:
                CompetitionPoints.text = "" + ItemManager.instance.GetItem((int)id).Count;

                break;
        }
    }

    public void OnClose()
    {
        // The countdown clock is hidden along with the panel.
        timeClock.Hide();
        UIManager.instance.HidePanel(Name, false);
    }
}
