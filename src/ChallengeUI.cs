/*
 * Drives the challenge entry screen: Show opens the panel, and Refresh fills in the player name,
 * marks each of the four entries as joined or priced, and hides the rank button. A click on an
 * entry goes through OnClickChallengeItem, which switches on ChallengeType. A joined Gold VIP or
 * rob-coin entry fetches rank data, and a joined battle entry goes straight to the role screen. An
 * unjoined entry either sends a sign-up request or deducts an entry fee first. All shared state
 * lives on the ChallengeManager singleton: m_ChallengeType picks the active challenge, and four
 * per-type sign fields record which entries count as joined.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The static instance is set in Awake, and Show reads it right after ShowPanelCustom, so the
/// panel's Awake must have run by the time Show continues.
/// </summary>
public class ChallengeUI : IptvPanel
{
    #region 构造函数
    public static ChallengeUI instance;
    #endregion

    public Text textName;

    /// <summary>
    /// 需要显示的item：黄金VIP场，全民抢金币，对战赢钻石，对战赢金币
    /// </summary>
    public ChallengeUIItem[] m_ChallengeUIItem;

    public GameObject objRankButton;

    #region 基类函数

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens the panel and then rebuilds its contents from ChallengeManager on every call, so
    /// reopening always reflects the current sign-up state.
    /// </summary>
    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/ChallengeUI");
        instance.Refresh();
    }


    #endregion

    #region 界面跳转
    /// <summary>
    ///关闭界面
    /// </summary>
    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ChallengeUI");
    }
    #endregion

    /// <summary>
    /// Reads only manager state and changes none of it, so calling it repeatedly is harmless.
    /// </summary>
    private void Refresh()
    {
        textName.text = ChallengeManager.instance.m_PlayerNickName;
        RefreshItemState();
        CheckIosHandle();
    }

    /// <summary>
    /// Items are read by fixed position: 0 Gold VIP, 1 rob coins, 2 diamond battle, 3 coin battle;
    /// the inspector array must keep that order.
    /// </summary>
    private void RefreshItemState()
    {
        // The array needs at least four elements or this indexing throws. Each check compares a
        // stored sign type with the matching type, so any other stored value, such as a default,
        // shows the price instead of the joined marker.
        if (ChallengeManager.instance.GoldVipSignType == ChallengeType.黄金VIP场)
        {
            m_ChallengeUIItem[0].SetJoined();
        }
        else
        {
            m_ChallengeUIItem[0].SetNotJoined();
        }

        if (ChallengeManager.instance.RobCoinSignType == ChallengeType.全民抢金币)
        {
            m_ChallengeUIItem[1].SetJoined();
        }
        else
        {
            m_ChallengeUIItem[1].SetNotJoined();
        }

        if (ChallengeManager.instance.WinDiamondSignType == ChallengeType.对战赢钻石)
        {
            m_ChallengeUIItem[2].SetJoined();
        }
        else
        {
            m_ChallengeUIItem[2].SetNotJoined();
        }

        if (ChallengeManager.instance.WinCoinSignType == ChallengeType.对战赢金币)
        {
            m_ChallengeUIItem[3].SetJoined();
        }
        else
        {
            m_ChallengeUIItem[3].SetNotJoined();
        }
    }

    /// <summary>
    /// Asks the platform SDK for its score ranking; CheckIosHandle hides the button that calls
    /// this.
    /// </summary>
    public void OnClickRankBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.aldeniaSDK.OpenScoreRank();
    }

    /// <summary>
    /// 点击挑战方式
    /// </summary>
    /// <param name="_type">ChallengeType，全部类型分类</param>
    public void OnClickChallengeItem(int _type)
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "挑战界面", "挑战入口按钮", "" + _type);

        // All entries need a network connection, since sign-up and rank data go to a server.
        if (!AldeniaManager.instance.aldeniaSDK.IsHaveInternet) {
            UIManager.instance.showAlertTip("无网络连接！");
            return;
        }

        // The int comes from the button binding and is cast unchecked. A value matching no case
        // does nothing beyond the click sound and the log already sent.
        switch((ChallengeType)_type)
        {
            case ChallengeType.黄金VIP场:
                // Without VIP, the player gets an alert and the VIP purchase panel, and
                // m_ChallengeType is left unchanged.
                if (VipManager.instance.IsVip())
                {
                    ChallengeManager.instance.m_ChallengeType = ChallengeType.黄金VIP场;
                    if(ChallengeManager.instance.GoldVipSignType == ChallengeType.黄金VIP场)
                    {                      
                        // The type's integer value is sent as a string, e.g. a type value of 1
                        // becomes "1".
                        ChallengeManager.instance.GetRankData(""+(int)ChallengeType.黄金VIP场);                        
                    }
                    else
                    {
                        // The joined flag is set before the sign-up request is sent, so a failed
                        // request still shows Gold VIP as joined.
                        ChallengeManager.instance.GoldVipSignType = ChallengeType.黄金VIP场;
                        ChallengeManager.instance.PKBaoming("" + (int)ChallengeType.黄金VIP场);
                    }
                }
                else
                {
                    UIManager.instance.showAlertTip("请您获得特权！");
                    VipPurchaseUI.Show("翻牌界面", null);
                }
                break;
            case ChallengeType.全民抢金币:
                // Unlike Gold VIP, this entry needs no VIP. m_ChallengeType is set in both
                // branches before either request goes out.
                if (ChallengeManager.instance.RobCoinSignType == ChallengeType.全民抢金币)
                {
                    ChallengeManager.instance.m_ChallengeType = ChallengeType.全民抢金币;
                    ChallengeManager.instance.GetRankData(""+(int)ChallengeType.全民抢金币);
                }
                else
                {
                    ChallengeManager.instance.RobCoinSignType = ChallengeType.全民抢金币;
                    ChallengeManager.instance.m_ChallengeType = ChallengeType.全民抢金币;
                    ChallengeManager.instance.PKBaoming("" + (int)ChallengeType.全民抢金币);
                }
                break;
            case ChallengeType.对战赢钻石:
                // The battle types skip rank data entirely and go to role selection. The screen
                // order is RoleUI shown, MainUI hidden, then this panel closed through OnClose.
                if(ChallengeManager.instance.WinDiamondSignType == ChallengeType.对战赢钻石)
                {
                    ChallengeManager.instance.m_ChallengeType = ChallengeType.对战赢钻石;
                    // If the current role is not owned (count below 1), fall back to role 100
                    // before the role screen opens.
                    if (ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Count < 1)
                    {
                        RoleManager.instance.cur_RoleId = 100;
                        DemoSceneManager.Instance.ShowRoleModel(RoleManager.instance.cur_RoleId);
                    }
                    // OnClose plays the click sound again, so this path plays it a second time
                    // after the one at the top of the method.
                    RoleUI.Show(-1);
                    GameHelper.HidePanelCustom(UIManager.instance, "currentUI/MainUI");
                    OnClose();
                }
                else
                {
                    // The pay intent is logged before UseItem, so it is recorded whether the fee
                    // succeeds or not.
                    LogSender.SaveIntentPayInfo(PayReason.Challenge, 1, 1, 10, PayPos.PayButton, "");
                    // Entry costs 10 of item 1; joined state is set only after UseItem succeeds,
                    // and otherwise the purchase flow opens for the shortfall.
                    if (ItemManager.instance.UseItem(1, 10))
                    {
                        ChallengeManager.instance.WinDiamondSignType = ChallengeType.对战赢钻石;
                        ChallengeManager.instance.m_ChallengeType = ChallengeType.对战赢钻石;
                        if (ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Count < 1)
                        {
                            RoleManager.instance.cur_RoleId = 100;
                            DemoSceneManager.Instance.ShowRoleModel(RoleManager.instance.cur_RoleId);
                        }
                        RoleUI.Show(-1);
                        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/MainUI");
                        OnClose();
                    }
                    else
                    {
                        // The purchase is started with the same item id and amount that UseItem
                        // just failed to deduct. The sign type stays unset, so the entry still
                        // shows as not joined.
                        PaymentManager.instance.StartBuyItem(-1, 1, 10);
                    }
                }
                break;
            case ChallengeType.对战赢金币:
                // This is the same flow as the diamond battle, with coin-battle fields and costs.
                if (ChallengeManager.instance.WinCoinSignType == ChallengeType.对战赢金币)
                {
                    ChallengeManager.instance.m_ChallengeType = ChallengeType.对战赢金币;
                    if (ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Count < 1)
                    {
                        RoleManager.instance.cur_RoleId = 100;
                        DemoSceneManager.Instance.ShowRoleModel(RoleManager.instance.cur_RoleId);
                    }
                    RoleUI.Show(-1);
                    GameHelper.HidePanelCustom(UIManager.instance, "currentUI/MainUI");
                    OnClose();
                }
                else
                {
                    LogSender.SaveIntentPayInfo(PayReason.Challenge, 2, 1, 600, PayPos.PayButton, "");
                    // Entry costs 600 of item 2, following the same deduct-then-join order as the
                    // diamond battle.
                    if (ItemManager.instance.UseItem(2, 600))
                    {
                        // Both fields are set before the role check, so the order of these two
                        // assignments has no effect on what follows.
                        ChallengeManager.instance.m_ChallengeType = ChallengeType.对战赢金币;
                        ChallengeManager.instance.WinCoinSignType = ChallengeType.对战赢金币;
                        if (ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Count < 1)
                        {
                            RoleManager.instance.cur_RoleId = 100;
                            DemoSceneManager.Instance.ShowRoleModel(RoleManager.instance.cur_RoleId);
                        }
                        RoleUI.Show(-1);
                        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/MainUI");
                        OnClose();
                    }
                    else
                    {
                        PaymentManager.instance.StartBuyItem(-1, 2, 600);
                    }
                }
                break;
        }
    }

    void CheckIosHandle()
    {
        // The rank button is always hidden whatever the platform, despite the method's name.
        objRankButton.SetActive(false);
    }
}

/// <summary>
/// Holds one entry's two markers, paired with m_ChallengeUIItem by array position.
/// </summary>
[System.Serializable]
public class  ChallengeUIItem
{
    public GameObject objPrice;
    public GameObject objJoined;

    /// <summary>
    /// Only these two methods switch the markers, so exactly one of them is active after either
    /// call.
    /// </summary>
    public void SetJoined()
    {
        objPrice.SetActive(false);
        objJoined.SetActive(true);
    }

    public void SetNotJoined()
    {
        objPrice.SetActive(true);
        objJoined.SetActive(false);
    }
}
