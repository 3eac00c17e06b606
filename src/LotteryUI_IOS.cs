/*
 * Runs a ten-sector prize wheel that costs one item 1047 per spin. OnClickStartBtn checks the
 * 20-per-day limit and spends the item. OnStart then counts the spin, and StartLottery fixes the
 * prize in targetAward before the needle moves. While startRot is set, Update spins the needle
 * along a speed curve. When the speed falls below 5, AdjustNeedle takes over: it eases the needle
 * into the chosen sector, grants the prize and clears the flags. The flags startRot, isAdjust and
 * _isRotating block new spins and closing while the wheel moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LotteryUI_IOS : IptvPanel
{
    //能否开始转动
    bool startRot = false;
    //是否正在减速矫正
    bool isAdjust = false;

    //指针
    public GameObject objNeedle;
    //奖励列表
    string[] iosAwards = new string[] {  "1_1000", "2_5000","1_100", "1_10",
        "2_1000", "1_1","5_1", "20_1", "3_1", "8_1" };
    //IOS转盘各奖励概率(对应iosAwards)
    float[] iosProbabilities = new float[] {  0f,0f,  0f, 4f, 16f, 16f,
        16f,16f, 16f, 16f };
    //IOS的按钮
    public Button[] iosButtons;
    //IOS的钻石显示UI
    public Image iosCostImage;
    public Text iosCostText;


    public GameObject niddleButton; //指针按钮
    public GameObject probabilityButton; //奖品概率按钮
    public GameObject probabilityPanel; //奖品概率详细信息

    /// <summary>
    /// 今天幸运转盘的次数
    /// </summary>
    public Text TimesLimit;

    /// <summary>
    /// 转盘币数量
    /// </summary>
    public Text textLotteryTicket;

    /// <summary>
    /// 目标奖励
    /// </summary>
    private int targetAward;
    /// <summary>
    /// 是否正在转动
    /// </summary>
    bool _isRotating = false;

    int rot = 0;

    void Awake()
    {
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        // Updates the counter only when the changed item is 1047, the item spent on each spin.
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem((int)e.itemId);
        if (item.itemId == 1047)
        {
            textLotteryTicket.text = item.Count.ToString();
        }
    }

    public static new void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/LotteryUI_IOS", UIManager.instance.GetTopPanelZ() + 1000);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        startRot = false;

        Refresh();

        textLotteryTicket.text = ItemManager.instance.GetItem(1047).Count.ToString();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {

        if (LoginManager.instance.m_TodayLottertTimes < 20)
        {
            TimesLimit.text = "今天使用次数 " + LoginManager.instance.m_TodayLottertTimes + "/20";
        }
        else
        {
            TimesLimit.text = "今天使用次数已用完";
        }
    }

    //慢速下写0.5s之前
    //速度改的比较慢  指针移动感觉走了个加速或变速  此改为cos_0.5*pi 过1s再sin  0.5pi
    float speed = 5;
    float rotTime = 0;
    void Update()
    {
        if (startRot)
        {
            // Speed is in degrees per frame, while the curve runs on seconds. Up to 0.5 s the
            // speed is 25·sin(rotTime), reaching about 12. After that it is 25·cos(rotTime/2 −
            // 0.5), which jumps to about 24 and drops below 5 once rotTime passes about 3.74 s.
            rotTime += Time.deltaTime;

            if (rotTime > 0.5f)
            {
                speed = 25 * Mathf.Cos(Mathf.Min(rotTime * 0.5f - 0.5f, Mathf.PI / 2));
                if (speed < 5)
                {
                    EndRotate();
                    // startRot is cleared before the adjust coroutine starts, so this branch runs
                    // once per spin.
                    StartCoroutine("AdjustNeedle");//缓慢转动缓慢停止
                }
            }
            else
            {
                speed = 25 * Mathf.Sin(Mathf.Min(Mathf.PI / 2, rotTime));
            }
            objNeedle.transform.RotateAround(objNeedle.transform.position, objNeedle.transform.forward, -speed);
        }

    }

    /// <summary>
    /// 转动渐停
    /// </summary>
    /// <returns></returns>
    IEnumerator AdjustNeedle()
    {
        isAdjust = true;
        float currentAngle = objNeedle.transform.localRotation.eulerAngles.z;
        // Each prize covers 36 degrees. The target is the sector start plus a random offset from
        // −15 to +15, because Range(0, 31) yields 0–30. For example, targetAward 5 gives 144 ± 15,
        // which is 129 to 159.
        float targetAngle = (targetAward - 1) * 36 + UnityEngine.Random.Range(0, 31) - 15; // 正顺时针，负逆时针
        float needleSpeed = Mathf.Abs(objNeedle.transform.localRotation.eulerAngles.z - targetAngle) / 5;

        while (Mathf.Abs(objNeedle.transform.localRotation.eulerAngles.z - targetAngle) % 360 > 1)
        {
            // Each frame's step is one fifth of the remaining angle, clamped to 1–5 degrees. The
            // needle therefore slows as it nears the target and stops once it is within 1 degree.
            needleSpeed = Mathf.Abs(objNeedle.transform.localRotation.eulerAngles.z - targetAngle) % 360 / 5;
            objNeedle.transform.RotateAround(objNeedle.transform.position, objNeedle.transform.forward, -Mathf.Clamp(needleSpeed, 1f, 5f));
            yield return 1;
        }
        // Rotate was started by name in StartLottery, so stopping it by name here works.
        StopCoroutine("Rotate");
        IOSGetAward(targetAward - 1);
        SetIOSButtonEnable(true);
        isAdjust = false;
        _isRotating = false;
        yield return 0;
    }

    public void OnStart()
    {
        MusicManager.instance.PlayButtonClick();
        if (!startRot && !isAdjust)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "幸运大转盘界面", "开始按钮", "");
            LogSender.SaveIntentPayInfo(PayReason.ENTER_LOTTERYUI, 2, -1, -1, PayPos.ENTER_POS_LOTTERYUI, "");

            _isRotating = true;

            LoginManager.instance.m_TodayLottertTimes++;

            if (LoginManager.instance.m_TodayLottertTimes < 20)
            {
                TimesLimit.text = "今天使用次数 " + LoginManager.instance.m_TodayLottertTimes + "/20";
            }
            else
            {
                TimesLimit.text = "今天使用次数已用完";
            }

            StartLottery();
        }
    }

    public void OnClickShowProbabilityPanel()
    {
        probabilityPanel.SetActive(true);
    }
    public void OnClickHideProbabilityPanel()
    {
        probabilityPanel.SetActive(false);
    }

    /// <summary>
    /// 设置IOS按钮的能否点击
    /// </summary>
    /// <param name="_enable"></param>
    void SetIOSButtonEnable(bool _enable)
    {
        if (iosButtons.Length > 0)
        {
            for (int i = 0; i < iosButtons.Length; i++)
            {
                iosButtons[i].enabled = _enable;
                if (iosButtons[i].GetComponent<ButtonAnim>() != null)
                    iosButtons[i].GetComponent<ButtonAnim>().enabled = _enable;
            }
        }

    }

    private void StartLottery()
    {
        IOSCalculateAward();
        StartCoroutine("Rotate");
    }

    IEnumerator Rotate()
    {
        rotTime = 0;
        startRot = true;
        while (startRot || isAdjust)
        {
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0.1f);
        }
        yield return 0;
    }

    void EndRotate()
    {
        startRot = false;
    }

    public void OnClose()
    {
        if (!startRot && !isAdjust)
        {
            GameHelper.HidePanelCustom(UIManager.instance, "currentUI/LotteryUI_IOS", true);
            probabilityPanel.SetActive(false);
            MusicManager.instance.PlayButtonClick();
        }
    }

    /// <summary>
    /// IOS计算奖励
    /// </summary>
    private void IOSCalculateAward()
    {
        // LotteryCount values 1 to 4 force fixed sectors (4, 5, 6 and 6). Any other value draws
        // from iosProbabilities.
        switch (CommonDefine.LotteryCount)
        {
            case 1:
                targetAward = 4;
                break;
            case 2:
                targetAward = 5;
                break;
            case 3:
                targetAward = 6;
                break;
            case 4:
                targetAward = 6;
                break;
            default:
                GetTargetAwardIndex();
                break;
        }
    }

    /// <summary>
    /// 随机出奖品
    /// </summary>
    private void GetTargetAwardIndex()
    {
        // Int Random.Range gives 0–99. The running totals are 0,0,0,4,20,36,52,68,84,100, and the
        // loop stops at the first i whose earlier total exceeds rand. So rand 0–3 gives
        // targetAward 4 (iosAwards[3]) and 4–19 gives 5. Rand 84–99 runs off the end and gives 10.
        float rand = UnityEngine.Random.Range(0, 100);
        float len = 0;

        int i = 0;

        for (i = 0; i < iosProbabilities.Length; i++)
        {
            if (rand < len)
            {
                break;
            }
            len += iosProbabilities[i];
        }

        targetAward = i;
    }
    /// <summary>
    /// IOS
    /// </summary>
    /// <param name="index"></param>
    private void IOSGetAward(int index)
    {
        int i = index;
        // awards[0] is the item id and awards[1] the count. The item is fetched after it is added
        // so its display name can be read.
        string[] awards = iosAwards[i].Split('_');
        //IOS物品
        int num = int.Parse(awards[1]);
        ItemManager.instance.AddItem(int.Parse(awards[0]), num);
        //IOS弹窗
        Item award = ItemManager.instance.GetItem(int.Parse(awards[0]));
        UIManager.instance.showAlertTip("恭喜获得:" + award.name + "x" + num);

    }

    /// <summary>
    /// IOS专用
    /// 点击开始
    /// </summary>
    public void OnClickStartBtn()
    {

        // The daily limit is checked before any ticket is spent. Nothing happens while _isRotating
        // is set, and if UseItem fails the purchase panel opens instead.
        if (LoginManager.instance.m_TodayLottertTimes < 20)
        {
            if (!_isRotating)
            {
                if (ItemManager.instance.UseItem(1047, 1))
                {
                    OnStart();
                }
                else
                {
                    IosBuyLotteryTicketUI.Show();
                }
            }
        }
        else
        {
            UIManager.instance.showAlertTip("今日次数已经用完，请明天再来");
        }

    }

    public void OnClickBuyLotteryTicket()
    {//打开购买转盘币
        IosBuyLotteryTicketUI.Show();
    }

}
