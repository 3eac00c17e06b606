/*
 * Runs the daily sign-in dialog. Awake builds one reward cell per anchor in Positions. Show opens
 * the panel through UIManager and starts the initContext coroutine, which waits an optional delay,
 * swaps the click background for the main content and calls refreshReward. refreshReward reads
 * SignInManager to mark claimed cells, highlight today's cell, set the sign-in button and write
 * the tip label. OnSignInClick records a sign-in, grants the reward for the day just reached (some
 * items become gold when already owned), then refreshes and hides the panel. The static methods go
 * through instance, so Awake must have run before Show or Hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("LTUI/Dialog/UISignInPanel")]
public class UISignInPanel : MonoBehaviour {

    public const string Name = "UISignInPanel";

    /// <summary>
    /// Set in Awake. The static Show and Hide reach the panel only through this field, so it refers
    /// to the last instance that woke.
    /// </summary>
    static UISignInPanel instance;

    public GameObject RewardPrefab;
    public UIButton BtnSignIn;
    public UILabel BtnName;
    public Transform[] Positions;
    public UILabel LabTips;

    /// <summary>
    /// CoinCountLess is the gold given instead of a 1040–1044 reward whose mapped item is already
    /// owned. CoinCountMore is the gold given instead of an owned item in 100–106 or 850–856.
    /// </summary>
    public int CoinCountLess = 2000;
    public int CoinCountMore = 10000;

    public GameObject btnClose;
    /// <summary>
    /// The wait in seconds that waitForContext uses when Show is called with delay true. The wait
    /// is zero otherwise.
    /// </summary>
    [UniName("延迟弹出时间(秒)")]
    public float DelayTime = 2f;

    /// <summary>
    /// ClickBg is visible during the wait and MainContext after it, so initContext leaves only
    /// MainContext showing.
    /// </summary>
    public GameObject ClickBg;
    public GameObject MainContext;

    /// <summary>
    /// RoleReward is toggled by whether a config's RewardId is 103. RoleGotIcon is lit over it once
    /// count reaches 7.
    /// </summary>
    public GameObject RoleReward;
    public GameObject RoleGotIcon;

    List<SignInConfig> rewardConfigs;
    List<SignInRewardItem> rewards;

    /// <summary>
    /// Copied from DelayTime or set to zero by waitForContext and read by initContext. It must be
    /// set before the coroutine starts.
    /// </summary>
    float tempDelay = 0f;

    void Awake()
    {
        instance = this;
        rewards = new List<SignInRewardItem>();
        // There is one cell per anchor, hidden until refreshReward fills it. Cell index i matches
        // Positions[i] and rewardConfigs[i].
        for (int i = 0; i < Positions.Length; i++)
        {
            GameObject ob = Instantiate(RewardPrefab) as GameObject;
            // The local position, rotation and scale are reset after parenting, so the cell sits
            // exactly on its anchor whatever the prefab's own transform is.
            ob.transform.parent = Positions[i];
            ob.transform.localPosition = Vector3.zero;
            ob.transform.localRotation = Quaternion.identity;
            ob.transform.localScale = Vector3.one;
            SignInRewardItem item = ob.GetComponent<SignInRewardItem>();
            rewards.Add(item);
            rewards[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ShowPanel runs first so the panel object is active. Unity will not start a coroutine on an
    /// inactive object.
    /// </summary>
    public static void Show(bool delay, bool canClose, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.waitForContext(delay, canClose);
    }

    // The menu's sign-in button: the panel opens at once and can be closed. Missed days are not
    // re-signed here, and no ad video is ever ready, so both flags leave the panel as it is.
    public static void Show(bool isReSignIn, bool isShowAd)
    {
        Show(false, true, 0);
    }

    public static void Hide()
    {
        // Stopping by name works only because waitForContext starts the coroutine by name. This
        // keeps a pending delay from revealing content after the panel hides.
        instance.StopCoroutine("initContext");
        UIManager.instance.HidePanel(Name);
    }
    
    void waitForContext(bool delay, bool canClose)
    {
        // btnClose is optional. Without it, canClose has no effect and OnClose ignores every
        // click.
        if (btnClose != null) { btnClose.gameObject.SetActive(canClose); }
        if (delay)
        {
            tempDelay = DelayTime;
        }
        else
        {
            tempDelay = 0f;
        }
        ClickBg.SetActive(true);
        MainContext.SetActive(false);
        // The coroutine is started by its string name so Hide and OnClose can stop it with
        // StopCoroutine("initContext").
        StartCoroutine("initContext");
    }

    IEnumerator initContext()
    {
        // WaitForSeconds runs on scaled time, so a nonzero delay does not elapse while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(tempDelay);
        ClickBg.SetActive(false);
        MainContext.SetActive(true);
        instance.refreshReward();
    }

    /// <summary>
    /// Refreshs the reward.
    /// </summary>
    void refreshReward()
    {
        bool isGot = false;
        SignInManager signManager = SignInManager.instance;
        // A full cycle of seven days is reset only when signDate's short date differs from today.
        // On the day the seventh reward is claimed, all seven cells still show as got.
        if (signManager.GetSignDays() == 7 && signManager.signDate.ToShortDateString() != System.DateTime.Now.ToShortDateString())
        {
            signManager.ResetSignDays();
        }
        rewardConfigs = signManager.GetRewardsConfig();
        // Count is read after the possible reset, so a new cycle starts from zero.
        int count = signManager.GetSignDays();
        int todayIndex = signManager.GetTodayIndex();
        
        for (int i = 0; i < rewards.Count; i++)
        {
            // Cells before count are claimed. With count 3, cells 0, 1 and 2 show as got, and the
            // cell at todayIndex gets the highlight flag. rewardConfigs needs at least as many
            // entries as there are cells.
            if (i < count)
            {
                isGot = true;
            }
            else
            {
                isGot = false;
            }
            rewards[i].gameObject.SetActive(true);
            rewards[i].Show(rewardConfigs[i], isGot,i == todayIndex);

            RoleReward.SetActive(rewardConfigs[i].RewardId == 103);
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
        // At count 7 there is no next reward to name. Otherwise rewardConfigs[count] is the next
        // unclaimed day; for example, count 2 names the third day's item and amount, with a prefix
        // chosen by CanSignInNow.
        if (count == 7)
        {
            LabTips.text = "恭喜您已获得全部签到奖励!";
            if (RoleReward.activeSelf)
            {
                RoleGotIcon.SetActive(true);
            }
        }
        else
        {
            Item tempItem = ItemManager.instance.GetItem(rewardConfigs[count].RewardId);
            if (signManager.CanSignInNow())
            {
                LabTips.text = "今日签到可获得:" + tempItem.name + "×" + rewardConfigs[count].RewardCount;
            }
            else
            {
                LabTips.text = "明日签到可获得:" + tempItem.name + "×" + rewardConfigs[count].RewardCount;
            }
        }
    }

    public void OnSignInClick()
    {
        SignInManager.instance.SetSignDays();
        // SetSignDays runs before the read, so index is the zero-based slot of the day just
        // signed. After the third sign-in, GetSignDays returns 3 and index is 2.
        int index = SignInManager.instance.GetSignDays() - 1;
        if (index >= 0)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "签到界面", "签到成功", "签到天数__" + SignInManager.instance.GetSignDays());
            Item tempItem = ItemManager.instance.GetItem(rewardConfigs[index].RewardId);
            // Items 1040 to 1044 map to item ids 31 to 35 by subtracting 1040 and adding 31, so
            // reward 1042 checks item 33. The reward is granted only while that mapped item's
            // count is 0.
            if (tempItem.itemId >= 1040 && tempItem.itemId <= 1044)//检查是否奥特装备
            {
                Item tempCopy = ItemManager.instance.GetItem(tempItem.itemId - 1040 + 31);
                if (tempCopy.Count == 0)//碎片不能重复领取
                {
                    ItemManager.instance.AddItem(rewardConfigs[index].RewardId, rewardConfigs[index].RewardCount);
                    UIManager.instance.showAlertTip("获得" + tempItem.name + "×" + rewardConfigs[index].RewardCount);
                    PetAttribute attri = PetManager.SharedPetManager().GetPetAttribute(tempCopy.itemId);
                    // After the grant, once the reward item's count reaches the charge cost from
                    // the mapped id's PetAttribute, one of the mapped item is added as well.
                    if (ItemManager.instance.GetItem(tempItem.itemId).Count >= attri.GetChargeCostItem().Count)
                    {
                        ItemManager.instance.AddItem(tempCopy.itemId, 1);
                    }
                }
                else
                {
                    string leftText = "你已拥有" + tempCopy.name + ",奖励已兑换为" + this.CoinCountLess + "金币";
                    // Gold is added only when UIGetCoinPanel invokes this delegate, and the result
                    // argument is not checked.
                    UIGetCoinPanel.Show(leftText,delegate(bool result)
                    {
                        ItemManager.instance.AddItem(ItemID.Gold, CoinCountLess);
                    });
                }
            }
            else if ((tempItem.itemId >= 100 && tempItem.itemId <= 106)
                || (tempItem.itemId >= 850 && tempItem.itemId <= 856))//检查是否奥特
            {
                // Items 100–106 and 850–856 are granted only when none is owned yet. Otherwise the
                // reward becomes CoinCountMore gold through the same dialog callback.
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
        // These last three steps run on every click, including when index is below zero and
        // nothing was granted.
        refreshReward();
        ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.SignIn);
        UIManager.instance.HidePanel(Name);
    }

    public void OnClose()
    {
        // Clicks are ignored when the close button is missing or was hidden by Show's canClose
        // being false.
        if (btnClose == null || !btnClose.activeSelf) return;

        this.StopCoroutine("initContext");

        UIManager.instance.HidePanel(Name);
    }
}
