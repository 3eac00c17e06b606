/*
 * Shake-for-a-gift panel driven by flags that Update reads each frame. initPage either makes the
 * start button ready or, after all tries are used, starts a countdown from the last shake time.
 * OnStartClick arms shaking; Update then watches vertical acceleration and, on a sharp jump, shows
 * a gift through UIShowGiftPanel. That panel's callback updates score and tries and either re-arms
 * shaking or starts the cooldown, which timeCount ticks down until it restores three tries. A
 * sound loops from a coroutine until OnClose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using UnityEngine;

public class UIShakeGiftPanel : MonoBehaviour
{
    private const string Name = "UIShakeGiftPanel";
    /// <summary>
    /// 5 × 60 × 1000 = 300000 ms, a five-minute cooldown.
    /// </summary>
    private const int CycleTime = 5 * 60 * 1000;
    private static UIShakeGiftPanel instance;

    public SkeletonAnimation SantaAni;
    public UILabel TipsBottom;
    public UILabel ScoreLabel;
    public UILabel BtnName;
    public TweenRotation ShakeIcon;
    public UIButton ShakeBtn;
    public UILabel LabStart;


    /// <summary>
    /// Seconds between repeats of the looping sound.
    /// </summary>
    public float soundInterval = 10f;

    private enum btnClickType
    {
        Start,
        None
    }

    /// <summary>
    /// Start means the next button press arms shaking; None means shaking is already armed and
    /// presses are ignored.
    /// </summary>
    private btnClickType clickFlag;

    /// <summary>
    /// While true, Update calls timeCount every frame to show the countdown.
    /// </summary>
    private bool startElapse = false;
    private DateTime beginTime;
    private int remainTime;

    private float old_y = 0;
    private float new_y = 0;
    private float d_y = 0;
    private bool isShake = false;
    private bool showGiftEnd = false;
    private bool isStart = false;

    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (startElapse)
        {
            timeCount();
        }

        if (isStart)
        {
            new_y = Input.acceleration.y;
            // Compares consecutive frames, so readings of 0.1 then 1.0 give 0.9 and count as a
            // shake; slow tilting never passes 0.8.
            d_y = new_y - old_y;
            old_y = new_y;
            if (d_y > 0.8f)
            {
                Handheld.Vibrate();
                isShake = true;
            }

            // showGiftEnd stays false while a gift panel is open, so only one gift opens at a
            // time; a shake in that window is kept in isShake.
            if (isShake && showGiftEnd)
            {
                isShake = false;
                isStart = false;
                showGiftEnd = false;
                ShakeIcon.gameObject.SetActive(false);
                showGift();
            }
        }
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    private void initPage()
    {
        // Started by name so that StopCoroutine("playSound") in OnClose can stop it, since Unity's
        // string stop only reaches coroutines started by string.
        StartCoroutine("playSound");

        isStart = false;
        isShake = false;
        // True so the first shake after arming can open a gift at once.
        showGiftEnd = true;

        ScoreLabel.text = ShakeGiftManage.instance.ShakeScore + "";

        int availabelCount = ShakeGiftManage.instance.AvailabelCount;
        TimeSpan span = DateTime.Now - ShakeGiftManage.instance.LastShakeTime;
        int milSeconds = (int) span.TotalMilliseconds;
        if (availabelCount > 0)
        {
            ShakeBtn.isEnabled = true;
            BtnName.gameObject.SetActive(false);
            LabStart.gameObject.SetActive(true);
            clickFlag = btnClickType.Start;
            startElapse = false;
            TipsBottom.text = "快来摇出你们的礼物吧！";
        }
        else
        {
            // With no tries left and a full cycle already past since the last shake, three tries
            // are restored without showing a countdown.
            if (milSeconds > CycleTime)
            {
                ShakeBtn.isEnabled = true;
                BtnName.gameObject.SetActive(false);
                LabStart.gameObject.SetActive(true);
                clickFlag = btnClickType.Start;
                startElapse = false;
                ShakeGiftManage.instance.AvailabelCount = 3;
                TipsBottom.text = "快来摇出你们的礼物吧！";
            }
            else
            {
                ShakeBtn.isEnabled = false;
                // The countdown runs from the stored last shake time, so reopening the panel
                // continues rather than restarting it.
                beginTime = ShakeGiftManage.instance.LastShakeTime;
                startElapse = true;
                TipsBottom.text = "圣诞老人累了,过会再来看看吧！";
            }
        }
    }

    private void timeCount()
    {
        TimeSpan span = DateTime.Now - beginTime;
        int milSeconds = (int) span.TotalMilliseconds;

        // A negative elapsed time or one past the cycle moves the reference to now for later
        // frames; this frame still uses the value just computed.
        if (milSeconds < 0 || milSeconds > CycleTime)
        {
            beginTime = DateTime.Now;
        }

        remainTime = CycleTime - milSeconds;
        if (remainTime > 0)
        {
            // For 65000 ms elapsed, remainTime is 235000, giving 55 seconds and 3 minutes, shown
            // as 00:03:55; hours are always 0.
            int sec = remainTime/1000%60;
            int min = remainTime/1000/60%60;
            int hour = 0;

            LabStart.gameObject.SetActive(false);
            BtnName.gameObject.SetActive(true);
            BtnName.text = hour.ToString("D2") + ":" + min.ToString("D2") + ":" + sec.ToString("D2");
        }
        else
        {
            startElapse = false;
            // Cooldown over: the last shake time moves to now and three tries return, so a
            // reopened panel sees tries available.
            remainTime = CycleTime;
            ShakeGiftManage.instance.LastShakeTime = DateTime.Now;
            ShakeGiftManage.instance.AvailabelCount = 3;

            clickFlag = btnClickType.Start;
            BtnName.gameObject.SetActive(false);
            LabStart.gameObject.SetActive(true);
            ShakeIcon.gameObject.SetActive(false);
            ShakeBtn.isEnabled = true;
            TipsBottom.text = "快来摇出你们的礼物吧！";
        }
    }


    private void showGift()
    {
        ShakeGiftConfig config = ShakeGiftManage.instance.GetShakeGift();
        // Score and tries change right after Show returns, before the player closes the gift, so
        // showCallback sees the new values.
        UIShowGiftPanel.Show(config, showCallback);

        ShakeGiftManage.instance.ShakeScore += 1;
        ShakeGiftManage.instance.AvailabelCount -= 1;
    }

    private void showCallback(bool result)
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "摇礼物界面", "摇礼物成功", "");
        showGiftEnd = true;
        ScoreLabel.text = ShakeGiftManage.instance.ShakeScore + "";
        // When the last try is used the cooldown begins from now.
        if (ShakeGiftManage.instance.AvailabelCount <= 0)
        {
            ShakeGiftManage.instance.LastShakeTime = DateTime.Now;
            ShakeIcon.gameObject.SetActive(false);
            ShakeBtn.isEnabled = false;
            beginTime = DateTime.Now;
            startElapse = true;
            TipsBottom.text = "圣诞老人累了,过会再来看看吧！";
        }
        else
        {
            // Tries remain, so shaking re-arms immediately without another start press.
            isStart = true;

            LabStart.gameObject.SetActive(false);
            BtnName.gameObject.SetActive(true);
            BtnName.text = "剩余次数(" + ShakeGiftManage.instance.AvailabelCount + ")";
            ShakeBtn.isEnabled = true;
            startElapse = false;


            ShakeIcon.ResetToBeginning();
            ShakeIcon.gameObject.SetActive(true);
            TipsBottom.text = "快来摇出你们的礼物吧！";
        }
    }

    IEnumerator playSound()
    {
        while (true)
        {
            MusicManager.instance.PlayChristmasSound();
            yield return new WaitForSeconds(soundInterval);
        }
    }

    public void OnClose()
    {
        MusicManager.instance.StopChrismasSound();
        StopCoroutine("playSound");
        ShakeIcon.gameObject.SetActive(false);
        Hide();
    }

    public void OnOpenExchange()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "摇礼物界面", "积分兑换按钮", "");
        // Shaking pauses while the exchange panel is open.
        isStart = false;
        UIExchangeScorePanel.Show(closeExchange, 150);
    }

    private void closeExchange()
    {
        // Resumes only when shaking had been armed and tries remain, so a panel still waiting for
        // start stays idle.
        if (ShakeGiftManage.instance.AvailabelCount > 0 && clickFlag == btnClickType.None)
        {
            isStart = true;
        }
        ScoreLabel.text = ShakeGiftManage.instance.ShakeScore + "";
    }

    public void OnStartClick()
    {
        switch (clickFlag)
        {
            case btnClickType.Start:
                ShakeIcon.ResetToBeginning();
                ShakeIcon.gameObject.SetActive(true);
                LabStart.gameObject.SetActive(false);
                BtnName.gameObject.SetActive(true);
                BtnName.text = "剩余次数(" + ShakeGiftManage.instance.AvailabelCount + ")";
                // Leaves Start, so later presses do nothing until the cooldown ends and timeCount
                // sets Start again.
                clickFlag = btnClickType.None;
                isStart = true;
                break;
            case btnClickType.None:
                break;
        }
    }
}
