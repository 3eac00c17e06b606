/*
 * Runs a Christmas sign-in dialog with the same cell building and reward granting as
 * UISignInPanel, but with no reveal delay, no close-button gating and no reset of a finished
 * cycle. Show opens the panel through UIManager and calls refreshReward at once. refreshReward
 * marks claimed cells, flags the seventh cell and picks the tip from the TipsText array by sign-in
 * count. OnSignInClick records the sign-in, grants the new day's reward with the same gold
 * substitution rules, and refreshes while the panel stays open.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("LTUI/Dialog/UISignInPanelChristmas")]
public class UISignInPanelChristmas : MonoBehaviour {


    const string Name = "UISignInPanelChristmas";

    /// <summary>
    /// Set in Awake. Show and Hide use it, so Awake must run before either is called.
    /// </summary>
    static UISignInPanelChristmas instance;

    public GameObject RewardPrefab;
    public UIButton BtnSignIn;
    public UILabel BtnName;
    public Transform[] Positions;
    public UILabel LabTips;
    /// <summary>
    /// Tips are indexed by sign-in state: count * 2 when a sign-in is possible now, and count * 2 -
    /// 1 otherwise. With count 2, these are indices 4 and 3.
    /// </summary>
    public string[] TipsText;

    /// <summary>
    /// CoinCountLess is the gold given for an owned 1040–1044 mapping. CoinCountMore is the gold
    /// given for an owned 100–106 or 850–856 item.
    /// </summary>
    public int CoinCountLess = 2000;
    public int CoinCountMore = 10000;

    List<SignInConfig> rewardConfigs;
    List<SignInRewardItemChristmas> ChristmasRewards;

    void Awake()
    {
        instance = this;
        ChristmasRewards = new List<SignInRewardItemChristmas>();
        // There is one cell per anchor, hidden until the first refresh. Cell i shows
        // rewardConfigs[i], so the config list must be at least as long as Positions.
        for (int i = 0; i < Positions.Length; i++)
        {
            GameObject ob = Instantiate(RewardPrefab) as GameObject;
            ob.transform.parent = Positions[i];
            ob.transform.localPosition = Vector3.zero;
            ob.transform.localRotation = Quaternion.identity;
            ob.transform.localScale = Vector3.one;
            SignInRewardItemChristmas item = ob.GetComponent<SignInRewardItemChristmas>();
            ChristmasRewards.Add(item);
            ChristmasRewards[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The refresh runs right after ShowPanel, with no coroutine or wait.
    /// </summary>
    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.refreshReward();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    /// <summary>
    /// Refreshs the reward.
    /// </summary>
    void refreshReward()
    {
        bool isGot = false;
        SignInManager signManager = SignInManager.instance;
        // Unlike the regular panel, a completed cycle is not reset here, so count can stay at its
        // maximum across days.
        rewardConfigs = signManager.GetRewardsConfig();
        int count = signManager.GetSignDays();
        int todayIndex = signManager.GetTodayIndex();

        for (int i = 0; i < ChristmasRewards.Count; i++)
        {
            // Cells before count show as got. With count 4, cells 0 to 3 are claimed.
            if (i < count)
            {
                isGot = true;
            }
            else
            {
                isGot = false;
            }
            ChristmasRewards[i].gameObject.SetActive(true);
            // The last argument is true only for index 6, the seventh cell.
            ChristmasRewards[i].Show(rewardConfigs[i], isGot,i == todayIndex, i == 6);
        }
        if (signManager.CanSignInNow())
        {
            BtnSignIn.isEnabled = true;
            BtnName.text = "签  到";
        }
        else
        {
            BtnSignIn.isEnabled = false;
            BtnName.text = "已签到";
        }
        // The tip is written only when TipsText has more entries than count. Otherwise LabTips
        // keeps its previous text.
        if (TipsText.Length > count)
        {
            if (signManager.CanSignInNow())
            {
                LabTips.text = TipsText[count * 2];
            }
            else
            {
                LabTips.text = TipsText[count * 2 - 1];
            }
        }
    }

    public void OnSignInClick()
    {
        SignInManager.instance.SetSignDays();
        // SetSignDays has already advanced the count, so index is the zero-based day just signed:
        // the fifth sign-in gives index 4.
        int index = SignInManager.instance.GetSignDays() - 1;
        if (index >= 0)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "签到界面", "签到成功", "签到天数__" + SignInManager.instance.GetSignDays());
            Item tempItem = ItemManager.instance.GetItem(rewardConfigs[index].RewardId);
            if (tempItem.itemId >= 1040 && tempItem.itemId <= 1044)//检查是否奥特装备
            {
                // Reward ids 1040–1044 map to ids 31–35, for example 1041 to 32. The grant happens
                // only while the mapped item count is 0; otherwise gold is offered.
                Item tempCopy = ItemManager.instance.GetItem(tempItem.itemId - 1040 + 31);
                if (tempCopy.Count == 0)//碎片不能重复领取
                {
                    ItemManager.instance.AddItem(rewardConfigs[index].RewardId, rewardConfigs[index].RewardCount);
                    UIManager.instance.showAlertTip("获得" + tempItem.name + "×" + rewardConfigs[index].RewardCount);
                    PetAttribute attri = PetManager.SharedPetManager().GetPetAttribute(tempCopy.itemId);
                    // A second grant of one mapped item follows when the reward item count reaches
                    // the charge cost from PetAttribute.
                    if (ItemManager.instance.GetItem(tempItem.itemId).Count >= attri.GetChargeCostItem().Count)
                    {
                        ItemManager.instance.AddItem(tempCopy.itemId, 1);
                    }
                }
                else
                {
                    string leftText = "你已拥有" + tempCopy.name + ",奖励已兑换为" + this.CoinCountLess + "金币";
                    // Gold is added when UIGetCoinPanel calls back, whatever result it passes.
                    UIGetCoinPanel.Show(leftText, delegate(bool result)
                    {
                        ItemManager.instance.AddItem(ItemID.Gold, CoinCountLess);
                    });
                }
            }
            else if ((tempItem.itemId >= 100 && tempItem.itemId <= 106)
                || (tempItem.itemId >= 850 && tempItem.itemId <= 856))//检查是否奥特
            {
                if (tempItem.Count == 0)//不能重复领取
                {
                    ItemManager.instance.AddItem(rewardConfigs[index].RewardId, rewardConfigs[index].RewardCount);
                    UIManager.instance.showAlertTip("获得" + tempItem.name + "×" + rewardConfigs[index].RewardCount);
                }
                else
                {
                    string leftText = "你已拥有" + tempItem.name + ",奖励已兑换为" + this.CoinCountMore + "金币";
                    UIGetCoinPanel.Show(leftText, delegate(bool result)
                    {
                        ItemManager.instance.AddItem(ItemID.Gold, CoinCountMore);
                    });
                }
            }
            else
            {
                ItemManager.instance.AddItem(rewardConfigs[index].RewardId, rewardConfigs[index].RewardCount);
                UIManager.instance.showAlertTip("获得" + tempItem.name + "×" + rewardConfigs[index].RewardCount);
            }
        }
        // The panel stays open after signing, and the refresh makes the button and tips reflect
        // the updated count.
        refreshReward();
    }

    /// <summary>
    /// There is no close-button check here, unlike the regular panel; the panel hides at once.
    /// </summary>
    public void OnClose()
    {
        Hide();
    }
}
