/*
 * Shows a standalone resurrection offer with a countdown. Show opens the panel through UIManager
 * and then starts counting down from durationTime. When the count reaches 1, OnCloseClick resets
 * the bracket and returns to the main menu. Buying stops the count; once payment completes, the
 * failure flag is cleared and a new run starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class ResurrectionWorldCupUI : MonoBehaviour
{
    public static ResurrectionWorldCupUI instance;
    /// <summary>
    /// Counts down from 10 seconds and ends at 1, never at 0.
    /// </summary>
    private float durationTime = 10;
    public Text countDownText;
    private bool isPause = false;

    public bool isStartResurrectionGame = false;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {

        UIManager.instance.ShowPanel("currentUI/ResurrectionWorldCupUI", (int)UIPriority.overUI + 500);
        // Relies on instance, which Awake assigns once ShowPanel has loaded the panel.
        instance.StartCountDown();
    }

    private void StartCountDown()
    {
        StopAllCoroutines();
        StartCoroutine("CountDown");
    }

    private IEnumerator CountDown()
    {
        while (durationTime > 1)
        {
            // While paused, it yields each frame without subtracting any time.
            while (isPause)
                yield return 1;
            durationTime -= Time.deltaTime;

            if (durationTime < 1)
                durationTime = 1;
            SetCountDownText();
            yield return 1;
        }
        OnCloseClick();
    }

    void SetCountDownText()
    {
        countDownText.text = string.Format("00:{0}", ((int)durationTime).ToString());
    }

    public void BuyResurrectionTicket()
    {
        isPause = true;
        // The count is stopped before the payment call, so no expiry can close the panel
        // mid-purchase.
        StopAllCoroutines();      
        AldeniaManager.instance.logSender.SendPageLog(false, "购买抽奖劵提示框界面", "购买按钮", "");
        GameHelper.dealPay(104, 1, -1, -1, PayReason.LotteryDraw, PayPosCustom.Dailychallenge, () =>
        {
            UIManager.instance.showAlertTip("恭喜进入复活赛");
            DataController.instance.IsFailureTeam = 0;
            RoleUI.instance.OnClickStartGame();
            UIManager.instance.HidePanel("currentUI/ResurrectionWorldCupUI", true);
        });
       
    }

    void OnDisable()
    {

    }

    public void OnCloseClick()
    {
        WorldCupUI.instance.ReStartWorldCup();
        MainUI.Show(true);
        UIManager.instance.HidePanel("currentUI/ResurrectionWorldCupUI", true);
    }

}
