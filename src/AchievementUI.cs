/*
 * Builds the scrolling list of achievement rows and shows a red dot counting claimable reward
 * tiers. Awake creates one AchievementUIItem per loaded achievement and fills each row from
 * AchievementManager. Show and AchievementRewardUI.OnClose update only the red dot, through
 * CheckTips. The exchange button opens AchievementRewardUI.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 成就系统界面
/// </summary>
public class AchievementUI : IptvPanel
{
    public static AchievementUI instance;

    public GameObject objItemPrafab;            //item预制体
    public RectTransform transItemFather;       //item父节点
    [HowinInspectorLabel("item项y轴间隔距离")]
    public float m_ItemDistanceAdd = 120f;      //item之间y轴的间距
    public GameObject objTip;                   //兑换界面右上角可领积分奖励红点
    public Text textNum;                        //兑换界面右上角可领积分奖励红点个数

    private List<AchievementUIItem> m_ItemsAttrList = new List<AchievementUIItem>();        //所有生成的item列表

    void Awake()
    {
        instance = this;
        // Rows are built once in Awake from AchievementCount, so the manager's config must already
        // be loaded when this panel wakes; otherwise no rows are made.
        CreateItems();
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/AchievementUI", 0);
        instance.Refresh();
    }

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/AchievementUI", true);
    }

    /// <summary>
    /// 显示成就条文列表
    /// </summary>
    private void CreateItems()
    {
        int _totalAchieveItemsCount = AchievementManager.instance.AchievementCount;
        // The content height is rows × spacing; for example, 10 rows at 120 give 1200.
        transItemFather.sizeDelta = new Vector2(0, _totalAchieveItemsCount * m_ItemDistanceAdd);
        for (int i = 0; i < _totalAchieveItemsCount; i++)
        {
            GameObject _item = (GameObject)Instantiate(objItemPrafab);
            AchievementUIItem _itemAttr = _item.GetComponent<AchievementUIItem>();
            _item.transform.parent = transItemFather;
            // Each row is centred in its slot: row 0 sits at y -60 and row 1 at y -180 with the
            // default 120 spacing.
            _item.transform.localPosition = new Vector3(0, -m_ItemDistanceAdd * i - m_ItemDistanceAdd / 2f, 0);
            _item.transform.localEulerAngles = Vector3.zero;
            _item.transform.localScale = Vector3.one;
            // Rows are filled only here; showing the panel again does not refresh their text or
            // state.
            _itemAttr.Refresh(AchievementManager.instance.m_AchievementAttrList[i]);

            m_ItemsAttrList.Add(_itemAttr);
        }
    }

    /// <summary>
    /// 界面刷新接口
    /// </summary>
    private void Refresh()
    {
        CheckTips();
    }

    /// <summary>
    /// 检查是否有积分档奖励可领取红点
    /// </summary>
    public void CheckTips()
    {
        int _tipCount = 0;
        // Counts tiers that are reached but not yet claimed, using the length of m_RewardStr as
        // the tier count.
        int _rewardsCount = AchievementManager.instance.m_RewardStr.Length;
        for (int i = 0; i < _rewardsCount; i++)
        {
            if (AchievementManager.instance.IsScoreCanGetReward(i))
            {
                if (!AchievementManager.instance.IsGotReward(i))
                {
                    _tipCount++;
                }
            }
        }
        if (_tipCount == 0)
        {
            objTip.SetActive(false);
        }
        else
        {
            objTip.SetActive(true);
            textNum.text = _tipCount.ToString();
        }
    }

    /// <summary>
    /// 兑换界面响应
    /// </summary>
    public void OnClickExchangeBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AchievementRewardUI.Show();
    }
}
