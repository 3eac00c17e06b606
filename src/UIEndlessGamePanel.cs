/*
 * Runs the in-run HUD for endless mode. In boss mode, Update calls updateBossDistance each frame
 * to ease a distance slider toward the next boss. Once the remaining share drops to
 * TipsShowPercent, the target tips play. OnBossDie, reached through the KillELBossEvent listener
 * added in OnEnable, advances curBossIndex and queues refreshNextBoss. A kill drop enters through
 * GenerateChest or GenerateChestByUIPos, OnBossChestAniEnd moves it in two phases keyed on
 * chestAniEnd, and a click hands off to UIEndlessRewardPanel. In collect mode RefreshCollectPart
 * counts three materials that Hide banks, and Show must run first because initPage sets the
 * manager references and the mode.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UIEndlessGamePanel : MonoBehaviour
{
#region Variables
    private const string Name = "UIEndlessGamePanel";
    /// <summary>
    /// Set in Awake; the static Show and Hide reach the panel only through it, so the panel's Awake
    /// must have run before either is called.
    /// </summary>
    public static UIEndlessGamePanel instance;

    [UniName("Boss驯服提示时间")]
    public float PetTipsTime = 2f;
    [UniName("宝箱中间停留时间")]
    public float ChestStayTime = 2f;
    [UniName("Boss提示持续时间")]
    public float TargetShowTime = 3f;
    [UniName("Boss提示时进度条百分比(0-1)")]
    public float TipsShowPercent = 0.15f;
    public GameObject BossTips;
    public UISprite BossIconTips;
    public UILabel BossNameTips;
    public UIProgressBar BossDistanceSlider;
    public UISprite BossIconSlider;
    public UILabel BossName;
    public Transform RewardPos;
    public UISprite PetIcon;
    public GameObject PetBg;
    public GameObject BossHealthObj;
    public UISprite BossHealthIcon;
    public UILabel BossHealthLbl;
    public UISlider BossHealthSlider;
    public GameObject ChestPos;
    public GameObject ChestPrefab;
    public TweenPosition TpCurveRewardPos;
    [UniName("宝箱中间位置特效")]
    public GameObject ChestCenterEffect;
    [UniName("宝箱中间时缩放大小")]
    public Vector3 ChestScale;
    public Vector3 ChestCenterPos;
    public Vector3 ChestLeftPos;
    public GameObject LeftSlider;
    public GameObject CollectPart;
    public UILabel MatCountA;
    public UILabel MatCountB;
    public UILabel MatCountC;
    public GameObject MatPrefab;
    public GameObject LeftTargetTween;
    public GameObject RightTargetTween;
    public GameObject UpTargetTween;
    public GameObject DownTargetTween;

    private TweenPosition[] upTweens;
    private TweenPosition[] downTweens;
    private TweenPosition[] leftTween;
    private TweenPosition[] rightTween;

    private TweenAlpha[] bossIconTween;

    public GameObject TipsContainer;
    public GameObject TipsPrefab;

    /// <summary>
    /// Denominator for the slider share: the distance still to go when the current boss became the
    /// target. initPage and refreshNextBoss overwrite this starting value.
    /// </summary>
    private float bossDistance = 1000f;

    /// <summary>
    /// Pool of damage popups. ShowBossHurtInfo reuses the first available entry and only adds one
    /// when none is free, so the pool grows to the most popups shown at once.
    /// </summary>
    private List<BossHurtTipsEls> HurtTips = new List<BossHurtTipsEls>();
    /// <summary>
    /// Scale from screen pixels to a UI space 1280 units tall, taken from Screen.height when the
    /// component is created. On a 720-pixel screen it is 1.78, so screen y 360 maps to 360 × 1.78 −
    /// 640 = 0, the center.
    /// </summary>
    private float screenXScale = 1280f / Screen.height;

    private EndlessManager eMgr;
    private EndlessBossConfig eBossCfg;
    private UIInterface uiInf;

    [HideInInspector]
    public bool GetReward = true;
    [HideInInspector]
    public int LastBossId = -1;
    private int curBossId;
    private bool checkBoss;
    private bool bossAppear;
    private bool bossTipsAniPlaying;
    /// <summary>
    /// Index used with EndlessManager's boss distances. initPage sets it to 0, each kill adds one,
    /// and reaching GetBossCount stops further bosses.
    /// </summary>
    private int curBossIndex = 0;
    /// <summary>
    /// Whether OnRewardPosMoveOut removes the chest and hides RewardPos; MoveRewardPos stores it
    /// before each slide.
    /// </summary>
    private bool deleteFlag = false;
    /// <summary>
    /// False while the chest flies in. OnBossChestAniEnd uses it to tell its first call (park at
    /// center) from later ones (rock).
    /// </summary>
    private bool chestAniEnd = false;

    private TweenPosition tpCurvePetBg; 
    private TweenRotation trCurvePetIcon;
    private float bossHealthPercent;
    private GameObject tempChest;

    /// <summary>
    /// Per-run material counts: reset in initPage, read by GetCurRoundMaterialNums and added to the
    /// inventory by Hide.
    /// </summary>
    private int tempNumA = 0;
    private int tempNumB = 0;
    private int tempNumC = 0;

    /// <summary>
    /// Run distances at the moment the last boss's slider reached zero and at its kill. Their
    /// difference, the distance run during the fight, pushes the next boss target further out.
    /// </summary>
    private float BossAppearDis;
    private float BossDieDis = 0;

    /// <summary>
    /// RewardPos slide endpoints. MoveRewardPos goes from Rpos to Lpos when moving left (x 0 to
    /// −176) and the other way otherwise.
    /// </summary>
    private Vector3 Lpos = new Vector3(-176, 0, 200);
    private Vector3 Rpos = new Vector3(0, 0, 200);

    /// <summary>
    /// Mode captured in initPage; RefreshCollectPart's label update checks this copy rather than
    /// the live mode.
    /// </summary>
    private EndlessType eType;
#endregion

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Only set in boss mode, and cleared by updateBossDistance once the tips fire.
        if (checkBoss)
        {
            updateBossDistance();
        }

        if (bossAppear)
        {
            if (BossDistanceSlider.value > 0)
            {
                // Lerp by Time.deltaTime closes a frame-sized share of the gap, so the slider
                // eases out and would never reach zero, hence the 0.01 snap. Reaching zero marks
                // the boss as arrived and records BossAppearDis.
                BossDistanceSlider.value = Mathf.Lerp(BossDistanceSlider.value, 0f, Time.deltaTime);

                if (BossDistanceSlider.value <= 0.01f)
                {
                    BossDistanceSlider.value = 0f;

                    bossAppear = false;
                    BossAppearDis = DynamicData.RunDistance;
                }
            }
        }

        // Eases the health bar toward the target set by UpdateBossHealth, snapping once within
        // 0.02 so the inequality test stops firing.
        if (BossHealthSlider.value != bossHealthPercent)
        {
            BossHealthSlider.value = Mathf.Lerp(BossHealthSlider.value, bossHealthPercent, Time.deltaTime);
            if (Mathf.Abs(BossHealthSlider.value - bossHealthPercent) < 0.02f)
                BossHealthSlider.value = bossHealthPercent;
        }
    }
    /// <summary>
    /// Counts one material pickup and launches its flying icon. Only the three material types raise
    /// a count; any other type leaves the counts and the icon name unchanged.
    /// </summary>
    public void RefreshCollectPart(PickUpTypeExtend pType, int pNum)
    {
        if (LTUIInterface.instance.CurEndlessType != EndlessType.CollectMode) return;
        string icon = "";
        switch (pType)
        {
            case PickUpTypeExtend.重建材料A:
                tempNumA++;
                icon = "guangzhiguo-qietu_01";
                break;
            case PickUpTypeExtend.重建材料B:
                tempNumB++;
                icon = "guangzhiguo-qietu_02";
                break;
            case PickUpTypeExtend.重建材料C:
                tempNumC++;
                icon = "guangzhiguo-qietu_03";
                break;
        }
        if (eType == EndlessType.CollectMode)
        {
            showMatsAni(icon);
            MatCountA.text = "×" + tempNumA;
            MatCountB.text = "×" + tempNumB;
            MatCountC.text = "×" + tempNumC;
        }
    }

    /// <summary>
    /// Spawns a new MatPrefab child per pickup and plays its TweenPosition from the start, so
    /// several can be in flight at once; OnMatAniEnd destroys whatever object it is given.
    /// </summary>
    private void showMatsAni(string iconName)
    {
        GameObject tips = NGUITools.AddChild(this.gameObject, MatPrefab);
        UISprite icon = tips.GetComponent<UISprite>();
        icon.spriteName = iconName;
        icon.MakePixelPerfect();
        TweenPosition move = tips.GetComponent<TweenPosition>();
        move.ResetToBeginning();
        tips.SetActive(true);
        move.PlayForward();
    }
    //飞行动画完成
    public void OnMatAniEnd(GameObject destroyObj)
    {
        Destroy(destroyObj);
    }

    /// <summary>
    /// Shows the panel through UIManager, then resets it with initPage, which reads the current
    /// endless type and the next boss.
    /// </summary>
    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    void OnEnable()
    {
        // Subscribed only while the panel is enabled, so a kill while it is disabled does not
        // reach OnBossDie.
        GameEventDispatcher.addListener(EventTypeEnum.KillELBossEvent.ToString(), OnBossDie);
    }

    void OnDisable()
    {
        GameEventDispatcher.removeListener(EventTypeEnum.KillELBossEvent.ToString(), OnBossDie);
    }

    /// <summary>
    /// Handles a boss kill. It records the killed id, announces it, advances curBossIndex and
    /// stamps BossDieDis. With no next boss (event id −1 or index at GetBossCount) the slider locks
    /// at full with a placeholder name and icon; otherwise refreshNextBoss runs 0.1 s later via
    /// Invoke, which depends on the method name staying as written.
    /// </summary>
    private void OnBossDie(object sender, GameEvent evt)
    {
        LastBossId = curBossId;
        KillELBossEvent bEvt = (KillELBossEvent)evt;
        // The config looked up is for curBossId, not for the event's BossId.
        EndlessBossConfig tempCfg = eMgr.GetBossCfgById(LastBossId);
        UIManager.instance.showAlertTip("恭喜捕获" + tempCfg.BossName + "！");
        curBossIndex++;

        BossDieDis = DynamicData.RunDistance;

        if (bEvt.BossId == -1 || curBossIndex >= eMgr.GetBossCount())
        {
            Debug.Log("不再出现Boss");
            bossAppear = false;
            checkBoss = false;
            BossDistanceSlider.value = 1f;
            BossName.text = "首领";
            BossIconSlider.spriteName = "petui_suo";
        }
        else
        {
            Invoke("refreshNextBoss", 0.1f);
        }
        // Rewinds and stops the PetBg tween and hides the health bar before the next boss or
        // chest.
        tpCurvePetBg = PetBg.GetComponent<TweenPosition>();
        tpCurvePetBg.ResetToBeginning();
        tpCurvePetBg.enabled = false;
        BossHealthObj.SetActive(false);
    }

    /// <summary>
    /// Banks all three collected material counts into the inventory before hiding. In boss mode the
    /// counts stay at zero.
    /// </summary>
    public static void Hide()
    {
        ItemManager.instance.AddItem((int)ItemId.重置材料A, instance.tempNumA);
        ItemManager.instance.AddItem((int)ItemId.重置材料B, instance.tempNumB);
        ItemManager.instance.AddItem((int)ItemId.重置材料C, instance.tempNumC);
        UIManager.instance.HidePanel(Name, false);
    }

    /// <summary>
    /// Resets all per-run state. When a next boss exists, its icon and name fill the slider and
    /// bossDistance becomes the first distance, with both fight distances zeroed. Otherwise
    /// curBossId is −1, which updateBossDistance treats as nothing to track.
    /// </summary>
    void initPage()
    {
        eMgr = EndlessManager.instance;
        uiInf = LTUIInterface.instance.mInf;
        if (uiInf.GetNextBossId() != -1)
        {
            curBossId = uiInf.GetNextBossId();
            eBossCfg = eMgr.GetBossCfgById(curBossId);

            BossIconSlider.spriteName = eBossCfg.BossIcon;
            BossName.text = eBossCfg.BossName;

            curBossIndex = 0;
            bossDistance = eMgr.GetBossDistance(curBossIndex);
            BossAppearDis = 0;
            BossDieDis = 0;
            Debug.Log("Boss数量：" + eMgr.GetBossCount());
        }
        else
        {
            curBossId = -1;
        }
        BossDistanceSlider.value = 1f;
        bossAppear = false;

        // initBossTipsAni must run before resetBossTipsAni, which indexes the arrays it fills.
        initBossTipsAni();
        resetBossTipsAni();
        BossTips.SetActive(false);
        bossTipsAniPlaying = false;

        RewardPos.gameObject.SetActive(false);
        BossHealthObj.SetActive(false);

        ChestPos.transform.ResetTransform();

        eType = LTUIInterface.instance.CurEndlessType;
        // Only boss mode enables distance checking and the left slider; any other mode shows the
        // collect counters instead.
        bool isBoss = eType == EndlessType.BossMode;
        checkBoss = isBoss;
        LeftSlider.SetActive(isBoss);
        CollectPart.SetActive(!isBoss);
        tempNumA = 0;
        tempNumB = 0;
        tempNumC = 0;
        if (eType == EndlessType.CollectMode)
        {
            MatCountA.text = "×" + 0;
            MatCountB.text = "×" + 0;
            MatCountC.text = "×" + 0;
        }
    }

    public void OnPetIconMoveEnd()
    {
        trCurvePetIcon = PetIcon.GetComponent<TweenRotation>();
        trCurvePetIcon.ResetToBeginning();
        trCurvePetIcon.PlayForward();
    }

    /// <summary>
    /// Remaining distance is the target for curBossIndex minus the run distance, plus the distance
    /// run during the last fight. Example: target 2000, fight from 900 to 1100, run 1900 gives 2000
    /// − 1900 + 200 = 300. With bossDistance 1100 the share is 0.27, still above 0.15, so the
    /// slider eases toward it.
    /// </summary>
    private void updateBossDistance()
    {
        if (curBossId == -1) return;
        if (LTUIInterface.instance.CurEndlessType == EndlessType.CollectMode) return;

        float tempDis = eMgr.GetBossDistance(curBossIndex) - DynamicData.RunDistance + (BossDieDis - BossAppearDis);
        float percent = tempDis / bossDistance;

        if (percent > TipsShowPercent)
        {
            BossDistanceSlider.value = Mathf.Lerp(BossDistanceSlider.value, percent, Time.deltaTime);
        }
        else
        {
            checkBoss = false;
            bossAppear = true;
            bossTipsAniPlaying = true;
            BossTips.SetActive(true);
            BossIconTips.spriteName = eBossCfg.BossIcon;
            BossNameTips.text = eBossCfg.BossName + "即将出现";

            resetBossTipsAni();
            PlayTargetAnim1();
            MoveRewardPos(true, true);
        }
    }

    /// <summary>
    /// Sets up the next target. bossDistance is the distance still to go at this moment, so the
    /// share starts at 1. Example: with target 2000, a fight from 900 to 1100 and a run of 1100, it
    /// is 2000 + 200 − 1100 = 1100.
    /// </summary>
    private void refreshNextBoss()
    {
        curBossId = uiInf.GetNextBossId();
        // A −1 id leaves checkBoss false, so no further boss is tracked.
        if (curBossId == -1) return;

        eBossCfg = eMgr.GetBossCfgById(curBossId);
        BossDistanceSlider.value = 1f;
        bossDistance = eMgr.GetBossDistance(curBossIndex) + (BossDieDis - BossAppearDis) - DynamicData.RunDistance;
        Debug.Log("距离Boss " + curBossId + " : " + bossDistance);
        BossIconSlider.spriteName = eBossCfg.BossIcon;
        BossName.text = eBossCfg.BossName;

        checkBoss = true;
        bossTipsAniPlaying = false;
    }
#region Boss提示伤害值
    /// <summary>
    /// Converts the world position to UI space the same way GenerateChest does, then shows the
    /// damage number on a pooled popup.
    /// </summary>
    public void ShowBossHurtInfo(BossHurtInfo hurtInfo)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(hurtInfo.ShowWorldPos);
        Vector3 pos = new Vector3((screenPos.x - (Screen.width * 0.5f)) * screenXScale, screenPos.y * screenXScale - 640f, 0);
        foreach (var hurtTips in HurtTips)
        {
            if (hurtTips.IsAvailable)
            {
                hurtTips.Show(hurtInfo.HurtNum, pos);
                return;
            }
        }
        GameObject temp = NGUITools.AddChild(TipsContainer, TipsPrefab);
        BossHurtTipsEls tips = temp.GetComponent<BossHurtTipsEls>();
        tips.Show(hurtInfo.HurtNum, pos);
        HurtTips.Add(tips);
    }
#endregion

    /// <summary>
    /// Starts a chest at the kill point. It shows RewardPos with its slide tween stopped and
    /// replaces any earlier chest. ChestPos then flies from the converted position to
    /// ChestCenterPos while scaling up to ChestScale. Resetting chestAniEnd makes the next
    /// OnBossChestAniEnd take its first phase.
    /// </summary>
    public void GenerateChest(Vector3 worldPos)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
        Vector3 pos = new Vector3((screenPos.x - (Screen.width * 0.5f)) * screenXScale, screenPos.y * screenXScale - 640f, 0);

        GetReward = true;
        RewardPos.gameObject.SetActive(true);
        TpCurveRewardPos.ResetToBeginning();
        TpCurveRewardPos.enabled = false;

        if (tempChest)
        {
            tempChest = null;
            ChestPos.transform.DeleteAllChild();
        }

        //创建新宝箱
        tempChest = NGUITools.AddChild(ChestPos, ChestPrefab);
        tempChest.transform.ResetTransform();
        ChestCenterEffect.SetActive(false);

        // The first TweenPosition on ChestPos is the fly-in and fly-out tween, and moveChest
        // drives the second, so the component order on ChestPos matters.
        TweenPosition tpChest = ((GameObject)ChestPos).GetComponents<TweenPosition>()[0];
        tpChest.from = pos;
        tpChest.to = ChestCenterPos;
        tpChest.delay = 0f;
        chestAniEnd = false;
        tpChest.ResetToBeginning();
        tpChest.PlayForward();

        TweenScale tsChest = ((GameObject)ChestPos).GetComponent<TweenScale>();
        tsChest.from = Vector3.one;
        tsChest.to = ChestScale;
        tsChest.delay = 0f;
        tsChest.ResetToBeginning();
        tsChest.PlayForward();
    }

    /// <summary>
    /// First call: after ChestStayTime at center, the chest moves to ChestLeftPos and shrinks back
    /// to normal scale, and the PetBg tween plays with the same delay so they move together. Later
    /// calls switch the center effect off and rock the chest if one exists.
    /// </summary>
    public void OnBossChestAniEnd()
    {
        if (!chestAniEnd)
        {//宝箱移动
            chestAniEnd = true;
            ChestCenterEffect.SetActive(true);
            TweenPosition tpChest = ((GameObject)ChestPos).GetComponents<TweenPosition>()[0];
            tpChest.from = ChestCenterPos;
            tpChest.to = ChestLeftPos;
            tpChest.delay = ChestStayTime;
            tpChest.ResetToBeginning();
            tpChest.PlayForward();

            tpCurvePetBg = PetBg.GetComponent<TweenPosition>();
            tpCurvePetBg.delay = ChestStayTime;
            tpCurvePetBg.ResetToBeginning();
            tpCurvePetBg.PlayForward();

            TweenScale tsChest = ((GameObject)ChestPos).GetComponent<TweenScale>();
            tsChest.from = ChestScale;
            tsChest.to = Vector3.one;
            tsChest.delay = ChestStayTime;
            tsChest.ResetToBeginning();
            tsChest.PlayForward();
        }
        else
        {//抖动
            ChestCenterEffect.SetActive(false);
            if(tempChest != null)
                ((BossChestAniCtr)tempChest.GetComponent(typeof(BossChestAniCtr))).PlayChestRock();
        }
    }
#region 目标提示动画
    /// <summary>
    /// Caches the tweens on each target piece. Index 0 is the show tween and index 1 the hide
    /// tween, which depends on the component order on each object.
    /// </summary>
    void initBossTipsAni()
    {
        leftTween = LeftTargetTween.GetComponents<TweenPosition>();
        rightTween = RightTargetTween.GetComponents<TweenPosition>();
        upTweens = UpTargetTween.GetComponents<TweenPosition>();
        downTweens = DownTargetTween.GetComponents<TweenPosition>();
        bossIconTween = BossIconTips.GetComponents<TweenAlpha>();
    }

    /// <summary>
    /// Rewinds the show tweens and disables them, so none plays before PlayTargetAnim1.
    /// </summary>
    void resetBossTipsAni()
    {
        upTweens[0].ResetToBeginning();
        upTweens[0].enabled = false;

        downTweens[0].ResetToBeginning();
        downTweens[0].enabled = false;

        leftTween[0].ResetToBeginning();
        leftTween[0].enabled = false;

        rightTween[0].ResetToBeginning();
        rightTween[0].enabled = false;

        bossIconTween[0].ResetToBeginning();
        bossIconTween[0].enabled = false;
    }

    void PlayTargetAnim1()
    {
        leftTween[0].PlayForward();
        rightTween[0].PlayForward();
        upTweens[0].PlayForward();
        downTweens[0].PlayForward();
        bossIconTween[0].PlayForward();
    }

    /// <summary>
    /// Starts the hide sequence by name, so the string must match the coroutine method's name.
    /// </summary>
    public void PlayTargetAnim2()
    {
        StartCoroutine("HideTargetContent");
    }

    IEnumerator HideTargetContent()
    {
        // The tips stay up for TargetShowTime seconds of scaled time before the hide tweens start.
        yield return new WaitForSeconds(TargetShowTime);

        leftTween[1].ResetToBeginning();
        leftTween[1].PlayForward();

        rightTween[1].ResetToBeginning();
        rightTween[1].PlayForward();

        upTweens[1].ResetToBeginning();
        upTweens[1].PlayForward();

        downTweens[1].ResetToBeginning();
        downTweens[1].PlayForward();

        bossIconTween[1].ResetToBeginning();
        bossIconTween[1].PlayForward();
        // BossTips is deactivated only when the icon's hide fade finishes.
        EventDelegate.Add(bossIconTween[1].onFinished, () =>
        {
            BossTips.SetActive(false);
        });
    }

#endregion

    /// <summary>
    /// Ignored once the run is over. Otherwise it logs the click, pauses the game, opens the reward
    /// panel for LastBossId and starts moving the chest to center.
    /// </summary>
    public void OnClickPetIcon()
    {
        if (GameRunUI.instance.GameIsOver())
            return;
        AldeniaManager.instance.logSender.SendPageLog(false,"无尽模式运行界面","点击打开宝箱","");
        LTUIInterface.instance.PauseGame();
        UIEndlessRewardPanel.Show(LastBossId);
        moveChest();
    }

    /// <summary>
    /// With a chest present, this plays the second TweenPosition on ChestPos and scales up to
    /// ChestScale. Its finish calls OnChestMoveToCenter, which opens the chest; OnChestOpenEnd can
    /// then remove it.
    /// </summary>
    private void moveChest()
    {
        if (tempChest)
        {
            UIEndlessRewardPanel.instance.InitBg();
            TweenPosition[] tws = ChestPos.GetComponents<TweenPosition>();
            tws[1].ResetToBeginning();
            tws[1].PlayForward();

            TweenScale chestScale = ChestPos.GetComponent<TweenScale>();
            chestScale.from = Vector3.one;
            chestScale.to = ChestScale;
            chestScale.delay = 0f;
            chestScale.ResetToBeginning();
            chestScale.PlayForward();

            tws[1].AddOnFinished(OnChestMoveToCenter);
        }
    }
#region "隐藏面板

    /// <summary>
    /// Drops the chest and its children, hides RewardPos and resets ChestPos's transform for the
    /// next chest.
    /// </summary>
    public void HidePetTipsIcon()
    {
        tempChest = null;
        ChestPos.transform.DeleteAllChild();

        RewardPos.gameObject.SetActive(false);
        ChestPos.transform.ResetTransform();
    }

    /// <summary>
    /// Shows the health bar and sets its target share, using eBossCfg, so a boss must have been set
    /// up. Negative health is clamped to 0 first, so neither the label nor the bar goes below zero.
    /// Example: 250 of 1000 gives 0.25, which Update eases the slider toward.
    /// </summary>
    public void UpdateBossHealth(float curHealth, float maxHealth)
    {
        BossHealthObj.SetActive(true);
        BossHealthIcon.spriteName = eBossCfg.BossIcon;

        if (curHealth < 0)
            curHealth = 0;
        BossHealthLbl.text = curHealth + " / " + maxHealth;

        bossHealthPercent = curHealth / maxHealth;
    }
    /// <summary>
    /// 显示战利品后
    /// </summary>
    public void OnShowRewardEnd()
    {
        // Grants the reward item for the last killed boss and counts the kill.
        Item tempItem = EndlessManager.instance.GetBossReward(LastBossId);
        ItemManager.instance.AddItem(tempItem.itemId, tempItem.Count);

        EndlessManager.instance.UpdateKillBossCount(LastBossId);
    }

    /// <summary>
    /// 动画回调-宝箱移动到中央了
    /// </summary>
    public void OnChestMoveToCenter()
    {
        // Reached from the tween finish added in moveChest; with no chest, nothing opens.
        if (tempChest)
        {
            tempChest.GetComponent<BossChestAniCtr>().PlayChestOpen();
        }
    }
    /// <summary>
    /// 宝箱打开动画完成时，删除宝箱
    /// </summary>
    public void OnChestOpenEnd()
    {
        if (tempChest)
        {
            tempChest = null;
            ChestPos.transform.DeleteAllChild();
        }
    }
    
    /// <summary>
    /// 移动宝箱
    /// </summary>
    /// <param name="moveLeft">移动方向 true-向左移动</param>
    /// <param name="deleteChest">是否删除宝箱 true-移动完成后删除宝箱</param>
    public void MoveRewardPos(bool moveLeft, bool deleteChest)
    {
        // Does nothing while RewardPos is hidden, so deleteFlag keeps its previous value.
        if (RewardPos.gameObject.activeSelf)
        {
            deleteFlag = deleteChest;
            TpCurveRewardPos.from = moveLeft ? Rpos : Lpos;
            TpCurveRewardPos.to = moveLeft ? Lpos : Rpos;
            TpCurveRewardPos.ResetToBeginning();
            TpCurveRewardPos.PlayForward();
        }
    }

    public void OnRewardPosMoveOut()
    {
        // Cleans up only when the last MoveRewardPos asked for deletion; otherwise the chest stays
        // where the slide left it.
        if (deleteFlag)
        {
            if (tempChest)
            {
                tempChest = null;
                ChestPos.transform.DeleteAllChild();
            }
            RewardPos.gameObject.SetActive(false);
        }
    }

    public void ShowRewardPos(bool visible)
    {
        RewardPos.gameObject.SetActive(visible);
    }

    public bool IsRewardPosVisible()
    {
        return RewardPos.gameObject.activeSelf;
    }

    /// <summary>
    /// Returns copies for A, B and C in that order with this run's counts. Unlike Hide, it does not
    /// add them to the inventory.
    /// </summary>
    public List<Item> GetCurRoundMaterialNums()
    {
        List<Item> list = new List<Item>();
        Item item=ItemManager.instance.CloneItem((int)ItemId.重置材料A, tempNumA);
        list.Add(item);
         item=ItemManager.instance.CloneItem((int)ItemId.重置材料B, tempNumB);
        list.Add(item);
         item=ItemManager.instance.CloneItem((int)ItemId.重置材料C, tempNumC);
        list.Add(item);
        return list;
    }
#endregion
    /// <summary>
    /// Pauses the run through GameRunUI when one exists.
    /// </summary>
    void OnClose()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.OnPause();
        }
    }

    [ContextMenu("重置Boss击杀次数")]
    public void ResetData()
    {
        EndlessManager.instance.ResetKillBossCount(1);
        int monsterCount = ItemManager.instance.GetItem((int)ItemId.追踪药剂).Count;//测试使用
        int randNum = Random.Range(1, monsterCount + 1);//测试使用
        ItemManager.instance.UseItem((int)ItemId.追踪药剂, randNum);//测试使用
    }


    /// <summary>
    /// 根据UI坐标生成宝箱
    /// </summary>
    public void GenerateChestByUIPos(Vector3 UIPos)
    {
        GetReward = true;
        RewardPos.gameObject.SetActive(true);
        TpCurveRewardPos.ResetToBeginning();
        TpCurveRewardPos.enabled = false;

        if (tempChest)
        {
            tempChest = null;
            ChestPos.transform.DeleteAllChild();
        }

        //创建新宝箱
        tempChest = NGUITools.AddChild(ChestPos, ChestPrefab);
        tempChest.transform.ResetTransform();
        ChestCenterEffect.SetActive(false);

        TweenPosition tpChest = ((GameObject)ChestPos).GetComponents<TweenPosition>()[0];
        tpChest.from = UIPos;
        tpChest.to = ChestCenterPos;
        tpChest.delay = 0f;
        chestAniEnd = false;
        tpChest.ResetToBeginning();
        tpChest.PlayForward();

        TweenScale tsChest = ((GameObject)ChestPos).GetComponent<TweenScale>();
        tsChest.from = Vector3.one;
        tsChest.to = ChestScale;
        tsChest.delay = 0f;
        tsChest.ResetToBeginning();
        tsChest.PlayForward();
    }
} 
