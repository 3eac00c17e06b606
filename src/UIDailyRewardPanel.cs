/*
 * Shows the end-of-round daily kill reward page: it reads the stored daily kill total, adds this
 * round's kills to it, and animates the progress bar and counters from the old total to the new
 * one. Milestone chests unlock as the bar passes them. Show sets the round data and calls
 * initPage, which runs initData, createChests and initAnis in that order, since the chest states
 * and the animated chest both depend on openChestIndex. Public handlers such as OnTitleAniEnd,
 * StartNumAnis and OnMoveIconEnd move the sequence forward: StartNumAnis sets sliderPercent and
 * starts changeNums, and Update eases the bar toward it. Each chest that opens adds one random
 * item to rewardsList, which OpenChest hands to UIDailyShowRewardPanel.
 */
#region 模块
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

#region 类

/// <summary>
/// 每日奖励界面
/// </summary>
public class UIDailyRewardPanel : MonoBehaviour
{

    #region 配置变量

    /// <summary>
    /// Panel name passed to UIManager to show and hide this page.
    /// </summary>
    private const string Name = "UIDailyRewardPanel";

    /// <summary>
    /// Kill count that fills the bar; every percentage on the page is a count divided by this, e.g.
    /// 65 kills of 100 gives 0.65.
    /// </summary>
    [UniName("杀敌总数")]
    public int TotalCount = 100; //杀敌总数
    /// <summary>
    /// Seconds between counter ticks for rounds of up to 70 kills; larger rounds use half or a
    /// quarter of it (see initAnis).
    /// </summary>
    public float NumChangeSpeed = 0.1f; //数字刷新速度

    #endregion

    #region 组件变量

    /// <summary>
    /// Set in Awake; the static Show reaches the page only through it.
    /// </summary>
    public static UIDailyRewardPanel instance; //单例

    public UILabel KillCountLbl; //当前获得杀敌数

    public UIProgressBar KillProgress; //杀敌数进度

    public GameObject MoveIcon; //移动的杀敌图标

    public GameObject DailyChset; //宝箱预设
    public GameObject BottomText1; //底部文字一
    public GameObject BottomText2; //底部文字二
    public TweenScale TsCurveLbl1; //一的动画
    public TweenScale TsCurveLbl2; //二的动画
    public TweenColor TcCurveA; //二的颜色动画
    public TweenColor TcCurveB; //二的颜色动画

    /// <summary>
    /// ChestContainers, CountTips, TargetCount, RewardsItemStr and TargetPos are read with the same
    /// chest index, and chestModels holds one chest per container in the same order.
    /// </summary>
    public Transform[] ChestContainers; //容器
    public UILabel[] CountTips; //里程碑杀敌数
    public int[] TargetCount; //里程碑杀敌数集合
    public string[] RewardsItemStr; //奖励集合
    public Vector3[] TargetPos; //杀敌图标移动过去的目标位置
    public TweenScale TsCurveTitleLbl; //恭喜获得 动画
    public TweenRotation TrCurveTitleLbl; //恭喜获得 动画
    public TweenScale TsCurveCurcount; //杀敌数动画
    public GameObject StarsEffect; //星星特效
    public UILabel TodayCountLbl; //累计杀怪数

    #endregion

    #region 私有变量

    /// <summary>
    /// Holds one random item per chest opened during this showing; initData clears it and
    /// showRewardPanel displays it.
    /// </summary>
    private List<Item> rewardsList = new List<Item>(); //可能拿到的奖励

    private int curKillCount; //本局获得杀怪数
    /// <summary>
    /// Value the bar eases toward in Update; the bar counts as settled only when KillProgress.value
    /// equals it exactly, which gates OpenChest, PreviewRewards and onChestScaleEnd.
    /// </summary>
    private float sliderPercent; //进度条目标百分比
    /// <summary>
    /// Each TargetCount entry divided by TotalCount, rounded to three decimals so it compares with
    /// the rounded bar value in checkAvailableChest.
    /// </summary>
    private float[] targetPercent; //目标百分比

    private List<GameObject> chestModels = new List<GameObject>(); //宝箱模型列表
    /// <summary>
    /// Highest chest index already reached; -1 means none.
    /// </summary>
    private int openChestIndex = -1; //宝箱索引

    /// <summary>
    /// Candidate items per chest index, parsed from RewardsItemStr.
    /// </summary>
    private Dictionary<int, List<Item>> tempListDic = new Dictionary<int, List<Item>>(); //储存宝箱对应的奖励信息

    private OpenDailyRewardFrom from; //从哪里打开的界面
    /// <summary>
    /// Guards OnScaleAniEnd and OnScaleAniEnd2 so the shrink-back tween starts once per
    /// showTextAni.
    /// </summary>
    private bool tipsAniEnd = false; //奖励展示动画是否执行完毕
    private TweenPosition tpCurveMoveIcon;
    private TweenScale tsCurveMoveIcon;
    private TweenRotation trCurveMoveIcon;
    private GameObject aniChest;
    private TweenScale tsCurveChest;
    /// <summary>
    /// Set when checkAvailableChest has run from onChestScaleEnd, or by stopAnis, so later chest
    /// pulses don't check again.
    /// </summary>
    private bool hasOpen = false;

    private float tempNumSpeed; //临时数字转动速度
    /// <summary>
    /// tempChangeNum is the part of this round's kills still to be counted, tempTodayNum the new
    /// daily total and tempIncreNum the step per tick; while tempChangeNum is above zero the
    /// counter counts as running.
    /// </summary>
    private int tempChangeNum; //临时数字
    private int tempTodayNum;
    private int tempIncreNum;
    private bool restart = false; //是否续玩

    /// <summary>
    /// Set by checkAvailableChest when a new chest opens; reset in initAnis when an animated chest
    /// is prepared.
    /// </summary>
    private bool availableReward = false; //是否有可打开的奖励
    /// <summary>
    /// Set false in initPage while this round is going to reach the next milestone, and true again
    /// by showTextAni.
    /// </summary>
    private bool previewFlag = true; //奖励预览是否可用

    #endregion

    #region 回调
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 展示
    /// </summary>
    /// <param name="openFrom">打开来源</param>
    /// <param name="killCount">当局击杀数</param>
    /// <param name="depth">层级</param>
    public static void Show(OpenDailyRewardFrom openFrom, int killCount, bool restart = false, int depth = 0)
    {
        // UIManager shows the panel first; the fields are then set on the instance captured in
        // Awake before initPage reads them.
        UIManager.instance.ShowPanel(Name, depth);
        instance.curKillCount = killCount;
        instance.restart = restart;
        instance.from = openFrom;
        instance.initPage();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    #endregion

    #region 私有方法

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void initPage()
    {
        initData(); //初始化数据
        // Read before this round's kills are added, so the labels and bar start at the old total.
        int todayCount = EndlessManager.instance.KillEnemyCount;
        TodayCountLbl.text = todayCount + ""; //累计杀怪数刷新
        KillCountLbl.text = curKillCount + "";
        // sliderPercent matches the bar here, so Update leaves it still until StartNumAnis sets a
        // new target.
        KillProgress.value = todayCount * 1f / TotalCount; //进度刷新
        sliderPercent = KillProgress.value; //更新进度条目标百分比
        // From here on the stored total includes this round; tempTodayNum in initAnis and
        // StartNumAnis both see the new value.
        EndlessManager.instance.KillEnemyCount = todayCount + curKillCount; //更新当天累计杀怪数

        // Runs after initData so chests up to openChestIndex are created in their opened state.
        createChests(); //创建宝箱模型
        tipsAniEnd = false;
        initAnis();
        BottomText1.SetActive(todayCount < TotalCount);
        BottomText2.SetActive(todayCount >= TotalCount);

        // Previewing is off while this round reaches the next milestone; e.g. old total 25, 40
        // kills and next target 30 gives 65 >= 30, so previewFlag is false.
        previewFlag = openChestIndex + 1 >= TargetCount.Length || ((todayCount + curKillCount) < TargetCount[openChestIndex + 1]);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void initData()
    {
        openChestIndex = -1; //初始化宝箱索引
        //转为目标百分比
        float nowPercent = EndlessManager.instance.KillEnemyCount * 1f / TotalCount;
        // Both sides are rounded the same way, so a total exactly at a target counts as reached.
        nowPercent = (float) Math.Round(nowPercent, 3);
        targetPercent = new float[TargetCount.Length];
        //预处理
        for (int i = 0; i < TargetCount.Length; i++)
        {
            targetPercent[i] = (float) Math.Round(TargetCount[i] * 1f / TotalCount, 3);
            if (nowPercent >= targetPercent[i])
            {
                // The loop runs upward, so this ends as the highest index whose target is reached;
                // e.g. targets 30, 60, 100 of 100 and a total of 65 leave openChestIndex at 1.
                openChestIndex = i;
                CountTips[i].text = "已获得";
            }
            else
            {
                CountTips[i].text = TargetCount[i] + "";
            }
        }

        // Both collections are cleared so a repeated Show carries nothing over; Dictionary.Add
        // throws on a key that is already present.
        rewardsList.Clear();
        tempListDic.Clear();
        for (int i = 0; i < RewardsItemStr.Length; i++)
        {
            //转换数据
            List<Item> itemLst = ConfigAnalyse.ChangeStringToItems(RewardsItemStr[i]);
            tempListDic.Add(i, itemLst);
        }
    }

    //进度动画
    void Update()
    {
        if (KillProgress.value != sliderPercent)
        {
            // Lerp with Time.deltaTime as the factor moves the bar by that fraction of the
            // remaining gap each frame, so it slows near the target; e.g. at 60 fps from 0.25
            // toward 0.65 the first frame adds about 0.0067.
            KillProgress.value = Mathf.Lerp(KillProgress.value, sliderPercent, Time.deltaTime);
            // Without this snap the bar would only approach sliderPercent, and the exact-equality
            // checks elsewhere would not pass.
            if (Mathf.Abs(KillProgress.value - sliderPercent) <= 0.005f)
            {
                KillProgress.value = sliderPercent;
            }
        }
    }

    /// <summary>
    /// 检验是否有可领取的宝箱
    /// </summary>
    private void checkAvailableChest()
    {
        // Rounded like targetPercent; every reached index above openChestIndex opens in one pass,
        // e.g. from -1 with the bar at 0.65 and targets 0.3 and 0.6, chests 0 and 1 both open and
        // two items are added.
        float curPercent = (float) Math.Round(KillProgress.value, 3);
        for (int i = 0; i < targetPercent.Length; i++)
        {
            if (curPercent >= targetPercent[i])
            {
                if (i > openChestIndex)
                {
                    // If the counter is still running it is stopped and both labels jump to their
                    // final values.
                    if (tempChangeNum > 0)
                    {
                        StopCoroutine("changeNums");
                        KillCountLbl.text = "0";
                        TodayCountLbl.text = EndlessManager.instance.KillEnemyCount + "";
                    }
                    openChestIndex = i; //更新索引
                    chestModels[i].GetComponent<DailyChestAniCtr>().PlayOpen(); //播放可开状态动画
                    availableReward = true; //可打开
                    //添加当前开启宝箱里的随机一个奖励
                    List<Item> itemLst = tempListDic[i];
                    // Random.Range with int arguments excludes the upper bound, so any item in the
                    // chest's list can be picked.
                    rewardsList.Add(itemLst[UnityEngine.Random.Range(0, itemLst.Count)]);
                }
            }
        }
    }

    /// <summary>
    /// 打开已激活的宝箱
    /// </summary>
    public void OpenChest()
    {
        // Opens only when the flag set by StartNumAnis is on, a chest was unlocked and the bar has
        // settled.
        if (EndlessManager.instance.ShowDailyReward && availableReward && KillProgress.value == sliderPercent)
        {
            // Clearing the flag before the delayed call also stops repeated taps from scheduling a
            // second panel.
            EndlessManager.instance.ShowDailyReward = false; //打开界面前关闭以便首页再调用显示
            //需要屏蔽点击否则会发生播放动画未结束的问题
            Invoke("showRewardPanel", .5f);
        }
    }

    /// <summary>
    /// 展示奖励
    /// </summary>
    private void showRewardPanel()
    {
        string str = "";
        foreach (Item item in rewardsList)
        {
            // Builds the log text as id_count pairs, e.g. items 5 with count 2 and 7 with count 1
            // give 5_2,7_1,
            str = str + item.itemId + "_" + item.Count + ",";
        }

        AldeniaManager.instance.logSender.SendPageLog(false, "每日杀怪奖励界面", "打开奖励宝箱",
            "开到第" + (openChestIndex + 1) + "个箱子获得" + str);

        // addItem true makes the reward panel put the items into the inventory; showTextAni runs
        // when that panel closes.
        UIDailyShowRewardPanel.Show(rewardsList, true, showTextAni);
    }

    /// <summary>
    /// 初始化底部提示文字动画
    /// </summary>
    private void initTextAni()
    {
        // Chooses the same label as showTextAni, but only resets and disables the tweens so the
        // label waits at its start scale.
        if (EndlessManager.instance.KillEnemyCount >= TotalCount)
        {
            BottomText1.SetActive(false);
            BottomText2.SetActive(true);
            TsCurveLbl2.from = Vector3.one;
            TsCurveLbl2.to = Vector3.one * 1.5f;
            TsCurveLbl2.ResetToBeginning();
            TsCurveLbl2.enabled = false;
            TcCurveA.ResetToBeginning();
            TcCurveA.enabled = false;
            TcCurveB.ResetToBeginning();
            TcCurveB.enabled = false;
        }
        else
        {
            BottomText2.SetActive(false);
            BottomText1.SetActive(true);
            TsCurveLbl1.from = Vector3.one * 0.8f;
            TsCurveLbl1.to = Vector3.one * 1.5f;
            TsCurveLbl1.ResetToBeginning();
            TsCurveLbl1.enabled = false;
        }
    }

    /// <summary>
    /// 底部提示文字动画
    /// </summary>
    private void showTextAni()
    {
        tipsAniEnd = false;
        // The daily total here already includes this round's kills, which initPage added.
        if (EndlessManager.instance.KillEnemyCount >= TotalCount)
        {
            BottomText1.SetActive(false);
            BottomText2.SetActive(true);
            TsCurveLbl2.from = Vector3.one;
            TsCurveLbl2.to = Vector3.one * 1.5f;
            TsCurveLbl2.ResetToBeginning();
            TsCurveLbl2.PlayForward();
            TcCurveA.ResetToBeginning();
            TcCurveA.PlayForward();
            TcCurveB.ResetToBeginning();
            TcCurveB.PlayForward();
        }
        else
        {
            BottomText2.SetActive(false);
            BottomText1.SetActive(true);
            TsCurveLbl1.from = Vector3.one * 0.8f;
            TsCurveLbl1.to = Vector3.one * 1.5f;
            TsCurveLbl1.ResetToBeginning();
            TsCurveLbl1.PlayForward();
        }


        // Marks every milestone up to the current openChestIndex as reached, including chests that
        // checkAvailableChest has just opened.
        for (int i = 0; i <= openChestIndex; i++)
        {
            CountTips[i].text = "已获得";
        }
        previewFlag = true; //刷新预览
    }


    /// <summary>
    /// 底部提示文字动画 - 播放结束
    /// </summary>
    public void OnScaleAniEnd()
    {
        // Only the first call after showTextAni plays the label back from 1.5 to 0.8; later calls
        // do nothing until showTextAni clears tipsAniEnd.
        if (!tipsAniEnd)
        {
            tipsAniEnd = true;
            TsCurveLbl1.from = Vector3.one * 1.5f;
            TsCurveLbl1.to = Vector3.one * 0.8f;
            TsCurveLbl1.ResetToBeginning();
            TsCurveLbl1.PlayForward();
        }
    }

    /// <summary>
    /// 底部提示文字动画 - 播放结束
    /// </summary>
    public void OnScaleAniEnd2()
    {
        // Same as OnScaleAniEnd for the second label, which returns to scale 1.
        if (!tipsAniEnd)
        {
            tipsAniEnd = true;
            TsCurveLbl2.from = Vector3.one * 1.5f;
            TsCurveLbl2.to = Vector3.one;
            TsCurveLbl2.ResetToBeginning();
            TsCurveLbl2.PlayForward();
        }
    }

    /// <summary>
    /// 创建宝箱模型
    /// </summary>
    private void createChests()
    {
        for (int i = 0; i < ChestContainers.Length; i++)
        {
            // One chest per container; chestModels keeps them in container order so the indices
            // line up, and OnClose destroys them.
            GameObject chest = Instantiate(DailyChset) as GameObject;
            chest.transform.parent = ChestContainers[i];
            chest.transform.ResetTransform();
            chestModels.Add(chest);
            DailyChestAniCtr ctr = chest.GetComponent<DailyChestAniCtr>();
            if (i <= openChestIndex)
            {
                ctr.SetOpenedState();
            }
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClose()
    {
        // A press while the bar or counter is still moving only skips to the end state and checks
        // for unlocked chests; the next press actually closes.
        if (KillProgress.value != sliderPercent || tempChangeNum > 0) //动画未播放完
        {
            //直接停止播放动画
            KillProgress.value = sliderPercent;
            stopAnis();
            checkAvailableChest();
        }
        else
        {
            Hide();
            for (int i = 0; i < chestModels.Count; i++)
            {
                Destroy(chestModels[i]);
            }
            chestModels.Clear();
            switch (from)
            {
                case OpenDailyRewardFrom.LevelMode:
                    // Returns to the menu scene and runs OnMenuLoaded once it is loaded.
                    LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
                    break;
                case OpenDailyRewardFrom.EndlessMode:
                    // With restart a new endless run starts with the current role; otherwise the
                    // menu scene loads and the object named Start receives ZoomIn.
                    if (restart)
                    {
                        MusicManager.instance.StopBGM();
                        RolesUI.instance.StartGameDontChangeRole(EnterLockRoleRrom.endless);
                    }
                    else
                    {
                        LTUIInterface.instance.GotoMenuScene(delegate { GameObject.Find("Start").SendMessage("ZoomIn"); });
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 显示首页
    /// </summary>
    private void showRebuidHomeUI()
    {
        UIHomelandPanel.Show();
        if (UIManager.instance.GetPanel("UISignInPanel"))
        {
            UISignInPanel.Hide();
        }
    }

    /// <summary>
    /// 场景加载完成
    /// </summary>
    private void OnMenuLoaded()
    {
        // Runs after the menu scene has loaded.
        UIManager.instance.HidePanel("GameOverPanel");
        GameObject.Find("Start").SendMessage("ShowRolesUIFromGame");//刷新用户数据
        LTUIInterface.instance.ShowPushXPanel();
    }

    /// <summary>
    /// 初始化动画
    /// </summary>
    void initAnis()
    {
        initTextAni(); //初始化提示文字动画
        StarsEffect.SetActive(false); //禁用星星特效

        TsCurveTitleLbl.ResetToBeginning();
        TsCurveTitleLbl.PlayForward();
        TrCurveTitleLbl.ResetToBeginning();
        TrCurveTitleLbl.PlayForward();

        // The move-icon tweens are stored so that stopAnis and OnMoveIconEnd can control them.
        tpCurveMoveIcon = MoveIcon.GetComponent<TweenPosition>();
        tsCurveMoveIcon = MoveIcon.GetComponent<TweenScale>();
        trCurveMoveIcon = MoveIcon.GetComponent<TweenRotation>();

        // The icon flies only when a next chest exists and this round had kills; e.g.
        // openChestIndex 0 with three chests targets chest 1.
        if (openChestIndex + 1 < chestModels.Count && curKillCount > 0) //还没到达最大杀敌数
        {
            aniChest = chestModels[openChestIndex + 1];
            tsCurveChest = aniChest.GetComponent<TweenScale>();
            // Delays the icon until the title and count-label scale tweens have had time to
            // finish.
            float delta = TsCurveTitleLbl.duration + TsCurveCurcount.duration;
            tpCurveMoveIcon.delay = delta;
            tsCurveMoveIcon.delay = delta;
            trCurveMoveIcon.delay = delta;

            tpCurveMoveIcon.to = TargetPos[openChestIndex + 1];
            tpCurveMoveIcon.ResetToBeginning();
            tpCurveMoveIcon.PlayForward();
            tsCurveMoveIcon.ResetToBeginning();
            tsCurveMoveIcon.PlayForward();
            trCurveMoveIcon.ResetToBeginning();
            trCurveMoveIcon.PlayForward();

            // onChestScaleEnd runs after each pulse of the next chest.
            tsCurveChest.AddOnFinished(onChestScaleEnd); //宝箱放大动画结束回调

            hasOpen = false;
            availableReward = false;
        }


        //杀怪数滚动
        if (curKillCount > 0)
        {
            tempChangeNum = curKillCount;
            tempTodayNum = EndlessManager.instance.KillEnemyCount;
            // Sets the counter pace by round size: up to 40 kills step 1 and up to 70 step 2 at
            // NumChangeSpeed; under 170 step 2 at half the interval; above that step 3 at a
            // quarter. E.g. 120 kills at 0.1 s takes 60 ticks of 0.05 s, about 3 s.
            if (curKillCount <= 70)
            {
                tempNumSpeed = NumChangeSpeed;
                tempIncreNum = curKillCount <= 40 ? 1 : 2;
            }
            //杀怪数过多，刷新过快，处理一番
            else if (curKillCount < 170)
            {
                tempNumSpeed = NumChangeSpeed * .5f;
                tempIncreNum = 2;
            }
            else
            {
                tempNumSpeed = NumChangeSpeed * .25f;
                tempIncreNum = 3;
            }
        }
    }

    /// <summary>
    /// 宝箱放大动画播放完毕
    /// </summary>
    void onChestScaleEnd()
    {
        // Runs the chest check once, and only after the bar has reached sliderPercent; earlier
        // pulses only play.
        if (KillProgress.value == sliderPercent && !hasOpen)
        {
            hasOpen = true;
            checkAvailableChest();
        }
    }

    /// <summary>
    /// 结束
    /// </summary>
    public void OnMoveIconEnd()
    {
        // While the bar still moves the icon flies again with no delay, so it keeps looping and
        // pulsing the chest until the bar settles.
        if (KillProgress.value != sliderPercent)
        {
            tpCurveMoveIcon.delay = 0;
            tsCurveMoveIcon.delay = 0;
            trCurveMoveIcon.delay = 0;
            tpCurveMoveIcon.ResetToBeginning();
            tpCurveMoveIcon.PlayForward();
            tsCurveMoveIcon.ResetToBeginning();
            tsCurveMoveIcon.PlayForward();
        }
        //放大动画
        tsCurveChest.ResetToBeginning();
        tsCurveChest.PlayForward();
    }

    /// <summary>
    /// 暂停动画的播放
    /// </summary>
    void stopAnis()
    {
        // Puts the icon back at its start and the counters at their final values; hasOpen true
        // keeps onChestScaleEnd from checking again, because OnClose checks directly.
        tpCurveMoveIcon.enabled = false;
        tsCurveMoveIcon.enabled = false;
        trCurveMoveIcon.enabled = false;
        MoveIcon.transform.ResetTransform();

        StopCoroutine("changeNums");
        tempChangeNum = 0;
        KillCountLbl.text = "0";
        TodayCountLbl.text = EndlessManager.instance.KillEnemyCount + "";
        TsCurveCurcount.ResetToBeginning();
        TsCurveCurcount.enabled = false;

        hasOpen = true;
    }

    public void OnTitleAniEnd()
    {
        // Plays the reward sound, shakes the page and shows the stars; the count-label tween
        // starts only if kills remain to count.
        MusicManager.instance.PlayStarReward();
        //播放ShakePosition动画
        iTween.ShakePosition(gameObject, new Vector3(0.1f, 0.1f, 0), 0.1f);
        StarsEffect.SetActive(true);
        if (tempChangeNum > 0)
        {
            TsCurveCurcount.ResetToBeginning();
            TsCurveCurcount.PlayForward();
        }

        showTextAni();
    }

    public void StartNumAnis()
    {
        int todayCount = EndlessManager.instance.KillEnemyCount;
        // Clamped so the bar stops at full past TotalCount; e.g. a total of 130 of 100 gives 1.0.
        sliderPercent = Mathf.Clamp(todayCount, 0, TotalCount) * 1f / TotalCount;
        EndlessManager.instance.ShowDailyReward = (KillProgress.value != sliderPercent); //未达到目标前弹出时设置打开宝箱方法可用
        StartCoroutine("changeNums");
    }

    /// <summary>
    /// 杀怪数滚动
    /// </summary>
    /// <returns></returns>
    IEnumerator changeNums()
    {
        while (true)
        {
            // Each tick lowers the remaining kills by the step and clamps at zero, so the round
            // label counts down while the daily label counts up: with a new total of 65 and 40
            // remaining it shows 25, then ends at 65.
            yield return new WaitForSeconds(tempNumSpeed);
            MusicManager.instance.PlayKillCountChange();
            tempChangeNum -= tempIncreNum;
            if (tempChangeNum < 0) tempChangeNum = 0;
            KillCountLbl.text = tempChangeNum + "";
            TodayCountLbl.text = (tempTodayNum - tempChangeNum) + "";
            if (tempChangeNum <= 0)
            {
                yield break;
            }
        }
    }

    /// <summary>
    /// 奖励预览
    /// </summary>
    /// <param name="chestObj"></param>
    public void PreviewRewards(GameObject chestObj)
    {
        // Previews only when this round opens no chest and the bar has settled.
        if (!previewFlag || KillProgress.value != sliderPercent) return;

        // Takes the chest object's name from character 6 on as a number and subtracts 2 for the
        // tempListDic key, so 2 maps to chest 0; a shorter name or a non-numeric tail throws.
        string name = chestObj.name.Substring(6);
        Int16 chestIndex = Int16.Parse(name);

        List<Item> itemLst = new List<Item>();
        itemLst = tempListDic[chestIndex - 2]; //index转为宝箱集合的定义
        // addItem false means the items are only shown, not granted.
        UIDailyShowRewardPanel.Show(itemLst, false);
    }

    #endregion

    /// <summary>
    /// Editor menu helper that adds 90 to the stored daily total.
    /// </summary>
    [ContextMenu("设置杀敌数")]
    public void SetKillCount()
    {
        EndlessManager.instance.KillEnemyCount += 90;
    }

    /// <summary>
    /// Editor menu helper that sets the stored daily total to 0.
    /// </summary>
    [ContextMenu("清空杀敌数")]
    public void ClearKillCount()
    {
        EndlessManager.instance.KillEnemyCount = 0;
    }
}

#endregion
