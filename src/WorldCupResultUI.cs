/*
 * Shows the outcome of a world cup round. A win pays the coin and diamond reward for the current
 * promotion level and then hands promotion to WorldCupUI. A loss sets the failure flag and runs a
 * 30-second resurrection countdown that can be frozen by paying. If the countdown expires, the
 * bracket is reset. Closing early stores the remaining whole seconds in
 * DataController.TimeCountDown, so WorldCupUI.Refresh can continue the countdown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class WorldCupResultUI : IptvPanel
{
    public static WorldCupResultUI instance;

    public GameObject objWinUI;
    public GameObject objLoseUI;
    public GameObject objBackMenu;
    public GameObject objResurrect;
    public Text countDownText;

    /// <summary>
    /// Starts at 10, but LoseResultUI replaces it with 30 before counting starts.
    /// </summary>
    private float durationTime = 10;
    private bool isPause = false;

    /// <summary>
    /// Expects exactly three entries, one per promotion level from 0 to 2, each written as
    /// "coin_diamond", such as "100_5". For any other length, no award is given.
    /// </summary>
    [HowinInspectorLabel("金币xx 钻石xx")]
    public string[] m_award;
    private string[] m_awardRound;

    public Text m_Coin;
    public Text m_Diamond;

    public GameObject objCoin;
    public GameObject objDiamond;

    private RoleAttr cur_RoleAttr;

    void Awake()
    {
        instance = this;

        cur_RoleAttr = RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId);
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/WorldCupResultUI", (int)UIPriority.overUI + 500);
    }

    private void StartCountDown()
    {
        isPause = false;
        StopAllCoroutines();
        StartCoroutine("CountDown");
    }

    public void ShowTheResultScore(int shoot_in, int require_ball)
    {

    }

    /// <summary>
    /// Subtracts Time.deltaTime once per frame and clamps at 1, so the loop ends exactly at 1.
    /// While isPause is set, no time is taken off.
    /// </summary>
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
            yield return 1;
        }
        // On expiry, the resurrection chance is forfeited: the bracket is reset and redrawn before
        // the panel closes.
        WorldCupUI.instance.ReStartWorldCup();
        WorldCupUI.instance.RefreshPage();
        CloseResBtn();
    }

    public void CloseResBtn()
    {
        isPause = true;
        // The value stored last is the truncated whole seconds, so 7.6 becomes 7.
        // WorldCupUI.Refresh resumes the countdown from it only while it is above 2.
        DataController.instance.TimeCountDown = durationTime;
        StopAllCoroutines();
        objResurrect.SetActive(false);
        DataController.instance.TimeCountDown = (int)durationTime;
        RoleUI.Show(-1);
        WorldCupUI.Show();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/WorldCupResultUI", false);
    }

    void SetCountDownText()
    {
        // The cast truncates, so 9.7 shows as 00:9.
        countDownText.text = string.Format("00:{0}", ((int)durationTime).ToString());
    }

    /// <summary>
    /// 设置胜利界面状态
    /// </summary>
    public void WinResultUI()
    {
        objWinUI.SetActive(true);
        objLoseUI.SetActive(false);
        if (m_award.Length == 3)
        {
            // Reads the level before WorldCupUI.WinTheGame increments it, so the award matches the
            // round just won. The level must be 0 to 2 to index the array.
            m_awardRound = m_award[DataController.instance.WorldCupPromotionLevel].Split('_');
            SetAward(m_awardRound);
        }
        WorldCupUI.instance.WinTheGame();
    }

    public void SetAward(string[] _award)
    {
        // A "0" part hides its row instead of adding zero. Any other part must parse as an int, or
        // int.Parse throws.
        if (_award[0] == "0")
        {
            objCoin.SetActive(false);
        }
        else
        {
            m_Coin.text = _award[0];
            ItemManager.instance.AddItem((int)ITEM_TYPE.COIN, int.Parse(_award[0]));
        }
        if (_award[1] == "0")
        {
            objDiamond.SetActive(false);
        }
        else
        {
            m_Diamond.text = _award[1];
            ItemManager.instance.AddItem((int)ITEM_TYPE.DIAMOND, int.Parse(_award[1]));
        }
    }


    /// <summary>
    /// 设置失败界面状态
    /// </summary>
    public void LoseResultUI()
    {
        // Sets the failure flag and the 30-second budget in DataController, so WorldCupUI.Refresh
        // can reopen resurrection mode if this panel is closed.
        DataController.instance.IsFailureTeam = 1; //失败状态    
        DataController.instance.TimeCountDown = 30;
        Debug.LogError("Lose " + DataController.instance.TimeCountDown);
        durationTime = DataController.instance.TimeCountDown;
        objWinUI.SetActive(false);
        objLoseUI.SetActive(true);
        StartCountDown();
    }
    //返回主菜单
    public void OnClickBackMenu()
    {
        RoleUI.Show(-1);
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/WorldCupUI", false);
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/WorldCupResultUI", false);
        AldeniaManager.instance.logSender.SendPageLog(false, "世界杯结算界面", "胜利返回按钮", "");
    }
    //复活
    public void OnClickResrrection()
    {
        // Freezes the count and saves whole seconds before payment, so the time stays fixed while
        // the purchase runs.
        isPause = true;
        DataController.instance.TimeCountDown = (int)durationTime;
        StopAllCoroutines();
        AldeniaManager.instance.logSender.SendPageLog(false, "购买抽奖劵提示框界面", "购买按钮", "");
        GameHelper.dealPay(104, 1, -1, -1, PayReason.LotteryDraw, PayPosCustom.Dailychallenge, (bool paid) =>
        {
            // A declined payment resumes counting from the current durationTime. A completed
            // payment clears the failure flag and starts a run, leaving the promotion level
            // untouched.
            if (!paid) { isPause = false; StartCountDown(); return; }
            UIManager.instance.showAlertTip("恭喜进入复活赛");
            DataController.instance.IsFailureTeam = 0;
            RoleUI.instance.OnClickStartGame();
            UIManager.instance.HidePanel("currentUI/WorldCupResultUI", true);
            UIManager.instance.HidePanel("currentUI/WorldCupUI", true);
        });
    }

  



}
