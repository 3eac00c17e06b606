/*
 * Drives the world cup bracket screen and its start, ticket and resurrection controls.
 * Quarter-final names come from DataController.PlayerList, and the semi-final and final names are
 * filled in as the player wins. All progress lives in DataController: the three underscore-joined
 * name lists, WorldCupPromotionLevel, IsOnWorldCupGame, IsFailureTeam and TimeCountDown. This lets
 * the panel be rebuilt from that data every time it opens. Show calls Refresh, which picks normal
 * or resurrection mode. WinTheGame advances the level and fills the next round, and
 * ReStartWorldCup clears everything and asks WorldCupManager for a new draw.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class WorldCupUI : IptvPanel
{
    public static WorldCupUI instance;

    /// <summary>
    /// An underscore-separated string. Awake shows segment 3 as the coin count and segment 1 as the
    /// diamond count, so it needs at least four segments.
    /// </summary>
    public string m_award;
    public Text text_CoinNum;
    public Text text_DiamondNum;

    //存放拥有的队伍名字
    [HideInInspector]
    public string m_GetTeamNames0;

    public GameObject[] QuarterFinalPlayer;
    public GameObject[] SemiFinalPlayer;
    public GameObject[] FinalPlayer;

    public Text[] QuartPlayerName;
    public Text[] SemiPlayerName;
    public Text[] FinPlayerName;

    public Text textWorldCupTicket;
    public Text textBuyRoleGift;

    /// <summary>
    /// Remaining resurrection seconds. StartResurrect loads it from DataController.TimeCountDown,
    /// and the countdown writes it back every frame.
    /// </summary>
    private float durationTime = 0;
    private bool isPause = false;

    public Text countDownText;

    int _cur_RoleId;

    public GameObject objResurrection;
    public GameObject objNormal;

    public GameObject objGiftBtn;

    public Text StartGameText;

    public GameObject objGetInTicket;

    public static void Show()
    {
        MusicManager.instance.PlayButtonClick();
        // Refresh runs after the panel is shown, so the mode and labels reflect the stored state
        // each time it opens.
        UIManager.instance.ShowPanel("currentUI/WorldCupUI", (int)UIPriority.mainUINormal + 10);
        instance.Refresh();
    }

    public void Refresh()
    {
        // Example: in a game, failed, with TimeCountDown 7.4, the resurrection countdown resumes
        // from 7.4. With TimeCountDown 2, the bracket is reset and normal mode is shown. When not
        // in a game, normal mode is shown and the gift offer may open.
        if (DataController.instance.IsOnWorldCupGame == 1)
        {
            if (DataController.instance.IsFailureTeam == 1)
            {
                if (DataController.instance.TimeCountDown > 2)
                {
                    StartResurrect();
                }
                else
                {
                    ReStartWorldCup();
                    SetNormalMode();
                }
            }
            else
            {
                SetNormalMode();
            }
        }
        else
        {
            SetNormalMode();
            IsShowGiftRole();
        }
        SetBuyText();
    }

    void Awake()
    {
        instance = this;
        // The listener added here is removed in OnDestroy, and RefreshPage draws the stored
        // bracket once at load.
        string[] _award = GetStringName(m_award);
        text_CoinNum.text = _award[3];
        text_DiamondNum.text = _award[1];
        RefreshPage();
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public void IsShowGiftRole()
    {
        // Opens the gift panel if any one of the three soccer items is missing, that is, unless
        // all three are owned.
        if (ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_MALE_SOCCER).Count < 1 || 
            ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_FEMALE_SOCCER).Count < 1 || 
            ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_FAIRY_SOCCER).Count < 1)
        {
            GiftWorldCupRoleUI.Show();
        }
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public string[] GetStringName(string name)
    {
        // Example: "A_B_C" gives {"A","B","C"}, and an empty string gives one empty element.
        string[] _name = name.Split('_');
        return _name;
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent _evt = (ItemCountChangeEvent)evt;
        Item _item = ItemManager.instance.GetItem((int)_evt.itemId);
        // Only ticket count changes update the label; changes to other items are ignored.
        if (_item.itemId == (int)ITEM_TYPE.ITEM_WORLD_CUP_TICKET)
        {
            textWorldCupTicket.text = _item.Count.ToString();
        }
    }

    //复活赛已开启 加载半决赛阵营
    private void SetSemiListName()
    {
        Debug.LogError(DataController.instance.SemiPlayerList + "DataController.instance.SemiPlayerList");
        //设置四分之一决赛不显示
        for (int i = 0; i < QuarterFinalPlayer.Length; i++)
        {
            QuarterFinalPlayer[i].SetActive(false);
        }
        for (int i = 0; i < SemiFinalPlayer.Length; i++)
        {
            SemiFinalPlayer[i].SetActive(true);
            if (DataController.instance.SemiPlayerList != null)
            {
                string[] SemiList = GetStringName(DataController.instance.SemiPlayerList);
                SemiPlayerName[i].text = SemiList[i];
            }
        }
    }

    //决赛已开启 加载决赛阵营
    private void SetFinListName()
    {
        // Hides the semi slots so that only the finalists stay visible.
        for (int i = 0; i < SemiFinalPlayer.Length; i++)
        {
            SemiFinalPlayer[i].SetActive(false);
        }
        for (int i = 0; i < FinalPlayer.Length; i++)
        {
            FinalPlayer[i].SetActive(true);
            if (DataController.instance.FinalPlayerList != null)
            {
                string[] FinList = GetStringName(DataController.instance.FinalPlayerList);
                FinPlayerName[i].text = FinList[i];
            }
        }
    }

    public void RefreshPage()
    {
        //将字符串“a_b_c_d”解析为数组，并与player的名字匹配
        m_GetTeamNames0 = DataController.instance.PlayerList;
        // An empty PlayerList splits into one element. With eight quarter slots that is too few,
        // so the method returns without touching the bracket.
        string[] name = GetStringName(m_GetTeamNames0);
        Debug.LogError("m_GetTeamNames  " + m_GetTeamNames0);
        if (name.Length < QuarterFinalPlayer.Length)
        {
            Debug.LogError("队伍不足 无法开始");
            return;
        }
        else
        {
            // Iterates over the names, not the slots, so the name count must not exceed
            // QuarterFinalPlayer.Length.
            for (int i = 0; i < name.Length; i++)
            {
                QuarterFinalPlayer[i].SetActive(true);
                QuartPlayerName[i].text = name[i];
            }
            Debug.LogError("DataController.instance.WorldCupPromotionLevel " + DataController.instance.WorldCupPromotionLevel);
            switch (DataController.instance.WorldCupPromotionLevel)
            {
                // At level 0, the semi slots appear with placeholders, and the final names get
                // placeholders without their objects being activated.
                case 0:
                    for (int i = 0; i < SemiFinalPlayer.Length; i++)
                    {
                        SemiFinalPlayer[i].SetActive(true);
                        SemiPlayerName[i].text = "？？？";
                    }
                    for (int i = 0; i < FinalPlayer.Length; i++)
                    {
                        FinPlayerName[i].text = "？？？";
                    }
                    break;
                case 1:
                    SetSemiListName();
                    break;
                // SetFinListName runs second and hides the semi slots again, so at level 2 only
                // the finals remain visible.
                case 2:
                    SetSemiListName();
                    SetFinListName();
                    break;
            }

            textWorldCupTicket.text = ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_WORLD_CUP_TICKET).Count.ToString();

            if (DataController.instance.IsOnWorldCupGame == 1)
            {
                SetNormalMode();
            }
        }
    }

    public void OnClose()
    {
        // Saves whole remaining seconds only while the resurrection view is active, so the next
        // Show can resume from them.
        if (objResurrection.activeSelf)
        {
            isPause = true;
            DataController.instance.TimeCountDown = (int)durationTime;
            StopAllCoroutines();
        }
        MusicManager.instance.PlayButtonClick();
        UIManager.instance.HidePanel("currentUI/WorldCupUI", true);
    }

    public void OnClickStartGameWorldCup()
    {
        MusicManager.instance.PlayButtonClick();
        _cur_RoleId = RoleManager.instance.cur_RoleId;
        // Starting normally as a failed team forfeits resurrection: the bracket is reset and the
        // view switched back before entry is checked.
        if (DataController.instance.IsFailureTeam == 1)
        {
            StopAllCoroutines();
            ReStartWorldCup();
            if (objResurrection.activeSelf)
            {
                SetNormalMode();
            }
        }
        // Requires the current role item. Owning any soccer outfit gives free entry; otherwise one
        // ticket is used, and if UseItem returns false the gift panel opens instead.
        if (ItemManager.instance.GetItem(_cur_RoleId).Count > 0)
        {
            if (ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_MALE_SOCCER).Count > 0 ||
                ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_FEMALE_SOCCER).Count > 0 ||
                ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_FAIRY_SOCCER).Count > 0)
            {
                UIManager.instance.HidePanel("currentUI/MainUI", true);
                LoadingWCUI.Show();
                UIManager.instance.HidePanel("currentUI/WorldCupUI", false);
            }
            else
            {
                if (ItemManager.instance.UseItem((int)ITEM_TYPE.ITEM_WORLD_CUP_TICKET, 1))
                {
                    UIManager.instance.HidePanel("currentUI/MainUI", true);
                    LoadingWCUI.Show();
                    UIManager.instance.HidePanel("currentUI/WorldCupUI", false);
                }
                else
                {
                    GiftWorldCupRoleUI.Show();                  
                }
            }
        }
        else
        {
            UIManager.instance.showAlertTip("请先购买人物");
        }
    }

    #region 层级升级函数

    //设置一过关 比赛晋级
    public void WinTheGame()
    {
        // The level goes from 0 to 1 for the semis, 1 to 2 for the final, and 2 to 3 for a reset;
        // above 3 nothing happens. At 3, RefreshPage then draws the new bracket that the reset
        // created.
        DataController.instance.WorldCupPromotionLevel += 1;
        if (DataController.instance.WorldCupPromotionLevel > 3)
        {
            return;
        }
        PromotionNextLevel(DataController.instance.WorldCupPromotionLevel);
        RefreshPage();
    }

    //晋级 
    public void PromotionNextLevel(int level)
    {
        switch (level)
        {
            case 1:
                // Quarter slot 0 always advances to semi slot 0. WorldCupManager puts
                // AllWorldCupTeam[0] first in PlayerList.
                SemiPlayerName[0].text = QuartPlayerName[0].text;
                SemiFinalPlayer[0].SetActive(true);
                DataController.instance.SemiPlayerList = SemiPlayerName[0].text;
                //随机出现3 vs 4 or 4 vs 3
                for (int i = 1; i < SemiFinalPlayer.Length; i++)
                {
                    // Random.Range on ints excludes the upper bound, so slot i takes quarter 2i or
                    // 2i+1. For example, i=1 picks 2 or 3 and i=3 picks 6 or 7, giving a list such
                    // as "A_C_F_G".
                    int a = Random.Range(2 * i, 2 * i + 2);
                    SemiPlayerName[i].text = QuartPlayerName[a].text;
                    SemiFinalPlayer[i].SetActive(true);
                    DataController.instance.SemiPlayerList += "_" + SemiPlayerName[i].text;
                }
                break;
            case 2:
                FinPlayerName[0].text = SemiPlayerName[0].text;
                FinalPlayer[0].SetActive(true);
                DataController.instance.FinalPlayerList = FinPlayerName[0].text;
                for (int i = 1; i < FinalPlayer.Length; i++)
                {
                    // Same pairing one round up: final slot 1 takes semi 2 or 3.
                    int a = Random.Range(2 * i, 2 * i + 2);
                    FinPlayerName[i].text = SemiPlayerName[a].text;
                    FinalPlayer[i].SetActive(true);
                    DataController.instance.FinalPlayerList += "_" + FinPlayerName[i].text;
                }
                break;
            case 3:
                ReStartWorldCup();
                UIManager.instance.HidePanel("currentUI/WorldCupUI", true);
                break;
        }
    }

    #endregion

    //死亡重置
    public void ReStartWorldCup()
    {
        // The name lists must be cleared before ReSetPlayerTeam runs, because PlayerTeamsName
        // appends to PlayerList.
        DataController.instance.PlayerList = "";
        DataController.instance.SemiPlayerList = "";
        DataController.instance.FinalPlayerList = "";
        DataController.instance.WorldCupPromotionLevel = 0;
        DataController.instance.IsOnWorldCupGame = 0;
        DataController.instance.IsFailureTeam = 0;
        DataController.instance.TimeCountDown = 0;
        WorldCupManager.instance.ReSetPlayerTeam();
    }

    public void OnClickBuyTicket()
    {
        GiftWorldCupRoleUI.Show();
    }

    private void SetNormalMode()
    {
        // Levels outside 0 to 2 leave the label as it was.
        switch (DataController.instance.WorldCupPromotionLevel)
        {
            case 0:
                StartGameText.text = "参加比赛";
                break;
            case 1:
                StartGameText.text = "半决赛";
                break;
            case 2:
                StartGameText.text = "总决赛";
                break;
        }
        objNormal.SetActive(true);
        objResurrection.SetActive(false);

        if (ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_MALE_SOCCER).Count > 0 ||
                ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_FEMALE_SOCCER).Count > 0 ||
                ItemManager.instance.GetItem((int)ITEM_TYPE.ITEM_FAIRY_SOCCER).Count > 0)
        {
            objGetInTicket.SetActive(false);
            objGiftBtn.SetActive(false);
            // When an outfit is owned, the ticket and gift controls hide and the start controls
            // move to x = 0.
            objNormal.transform.localPosition = new Vector3(0, objNormal.transform.localPosition.y,objNormal.transform.localPosition.z);
        }
        else
        {
            objGetInTicket.SetActive(true);
            objGiftBtn.SetActive(true);
        }
    }

    private void StartResurrect()
    {
        objGiftBtn.SetActive(false);
        objNormal.SetActive(false);
        objResurrection.SetActive(true);
        // Resumes from the saved seconds, so the countdown continues across closing and reopening.
        durationTime = DataController.instance.TimeCountDown;
        StartCountDown();
    }

    private void StartCountDown()
    {
        StopAllCoroutines();
        isPause = false;
        StartCoroutine("CountDown");
    }

    private IEnumerator CountDown()
    {
        while (durationTime > 1)
        {
            while (isPause)
                yield return 1;
            durationTime -= Time.deltaTime;

            if (durationTime < 1)
                durationTime = 1;
            SetCountDownText();
            // Writes the remaining time every frame, so DataController holds it if the panel is
            // hidden mid-count.
            DataController.instance.TimeCountDown = durationTime;
            yield return 1;
        }
        // On expiry, resurrection is forfeited: the bracket is reset, redrawn and set to normal
        // mode.
        CloseResBtn();
    }

    private void CloseResBtn()
    {
        isPause = true;
        StopAllCoroutines();
        ReStartWorldCup();
        RefreshPage();
        SetNormalMode();
    }

    void SetCountDownText()
    {
        countDownText.text = string.Format("00:{0}", ((int)durationTime).ToString());
    }

    public void SetBuyText()
    {
        // Chooses between the buy label and the permanent-free label, based on the SDK operator
        // check or internet availability.
        if (AldeniaManager.instance.aldeniaSDK.isOperators() || PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            textBuyRoleGift.text = "购买";
        }
        else
        {
            textBuyRoleGift.text = "永久免费";
        }
    }

    public void OnClickResrrection()
    {
        isPause = true;
        DataController.instance.TimeCountDown = (int)durationTime;
        StopAllCoroutines();
        // A declined payment resumes the countdown. A completed payment clears the failure flag,
        // starts a run and hides the role, main and world cup panels.
        GameHelper.dealPay(104, 1, -1, -1, PayReason.LotteryDraw, PayPosCustom.Dailychallenge, (bool paid) =>
        {
            if (!paid) { isPause = false; StartCountDown(); return; }
            UIManager.instance.showAlertTip("恭喜进入复活赛");
            DataController.instance.IsFailureTeam = 0;
            RoleUI.instance.OnClickStartGame();
            UIManager.instance.HidePanel("currentUI/RoleUI", true);
            UIManager.instance.HidePanel("currentUI/MainUI", true);
            UIManager.instance.HidePanel("currentUI/WorldCupUI", true);
        });
    }

    public void ShowGiftWorldCup()
    {
        // Logs the page event before opening the gift panel.
        AldeniaManager.instance.logSender.SendPageLog(false, "世界杯界面", "购买球服礼包按钮", "");
        GiftWorldCupRoleUI.Show();
    }
}
