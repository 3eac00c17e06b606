/*
 * Displays a list of items as reward cards, optionally adds them to the inventory, and runs a
 * callback when closed. Show opens the panel and passes the list to initPage, which sets the title
 * by addItem and builds one card per item. OnClose lists the granted items in a tip, removes the
 * cards and then runs the callback.
 */
#region 模块

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

#region 类

/// <summary>
/// 显示奖励展板
/// </summary>
public class UIDailyShowRewardPanel : MonoBehaviour
{
    #region 配置变量

    private const string Name = "UIDailyShowRewardPanel";

    #endregion

    #region 组件变量

    private static UIDailyShowRewardPanel instance; //单例

    public GameObject Container; //奖励刷新位置
    public GameObject RewardPrefab; //奖励预设
    public UIGrid RewardGrid; //网格UI
    public UILabel TitleLbl; //标题

    #endregion

    #region 私有变量

    private List<Item> rewardsList; //可能拿到的奖励
    private CallBack_Void callback_V; //回调

    /// <summary>
    /// When true the items are granted as their cards are built and listed in a tip on close; when
    /// false they are only previewed.
    /// </summary>
    private bool addItem; //是否要把获得奖励加到背包

    #endregion

    #region 回调

    private void Awake()
    {
        instance = this;
    }

    public static void Show(List<Item> rewards, bool addItem, CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.initPage(rewards, addItem, callback);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    #endregion

    #region 私有方法

    private void initPage(List<Item> rewards, bool addItem, CallBack_Void callback = null)
    {
        MusicManager.instance.PlayOpenCard();
        rewardsList = rewards;
        callback_V = callback;
        this.addItem = addItem;
        if (addItem) TitleLbl.text = "获得奖励";
        else TitleLbl.text = "可能获得";
        createReward();
    }

    private void createReward()
    {
        // Random.Range(1, 6) gives 1 to 5; in a preview all cards share one background, while
        // granted items each draw their own.
        int bg = UnityEngine.Random.Range(1, 6); //随机一个背景
        for (int i = 0; i < rewardsList.Count; i++)
        {
            if (addItem) //需要添加进背包的话每个奖励随机背景
            {
                bg = UnityEngine.Random.Range(1, 6);
                ItemManager.instance.AddItem(rewardsList[i].itemId, rewardsList[i].Count);
            }
            GameObject ga = NGUITools.AddChild(Container, RewardPrefab);
            ga.GetComponent<BeastRewardItem>().Show(rewardsList[i], (BeastRewardItemBg) bg);
        }
        // Fewer than four cards get wider cells: three cards use 200, five use 170.
        if (rewardsList.Count < 4) RewardGrid.cellWidth = 200;
        else RewardGrid.cellWidth = 170;
        RewardGrid.Reposition();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClose()
    {
        if (addItem)
        {
            string tips = "获得";
            foreach (Item item in rewardsList)
            {
                tips = tips + item.name + "×" + item.Count + "\n";
            }
            UIManager.instance.showAlertTip(tips);
        }

        // Cards are removed before the callback runs, so the next Show starts with an empty
        // container.
        Container.transform.DeleteAllChild();
        Hide();
        if (callback_V != null)
        {
            callback_V();
        }
    }

    #endregion
}

#endregion
