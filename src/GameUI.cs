/*
 * Drives the in-run HUD for a single panel instance that the static Show opens and then refreshes.
 * In normal runs, Update polls BearUIManager's mInf every frame for coins, score, life and
 * distance, then feeds pet-box timing, the pet egg or distance rewards, and challenge rival
 * tracking. In WorldCup mode the layout swaps to shot chances and a goal target, and
 * RoleShootChance and ShowTheShootResult decide the outcome. Prop buttons and confirm go through
 * PropManager, and ItemCountChangeEvent keeps their counts current. Coroutine tweens for boxes,
 * snowmen and balls are guarded by "can play" flags that OnEnable resets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class GameUI : IptvPanel {
    /// <summary>
    /// Assigned in Awake. The static Show reaches the panel only through this field after opening
    /// it, so it refers to the GameUI that woke most recently.
    /// </summary>
    public static GameUI instnce;

    public Text textGetCoinNum;
    public Text textScoreNum;

    /// <summary>
    /// Life icons in display order. RefreshRoleBlood activates the first N of them, where N is the
    /// current life.
    /// </summary>
    public GameObject[] m_RoleBlood;
    [HowinInspectorLabel("水壶")]
    public GameObject objWater;
    [HowinInspectorLabel("化肥")]
    public GameObject objFertilize;

    public Text textBoxCount;
    public GameObject objBox;
    /// <summary>
    /// Also the start point for the water and fertilizer tweens in PlantingTreeItemMove, which
    /// reuse m_BoxMoveTime as well.
    /// </summary>
    public Vector3 m_BoxStartPos;
    public float m_BoxMoveTime = 2f;
    public Vector3 m_BoxEndPos;
    public DOTweenAnimation m_BoxImageScaleAnim;

    public Text textDouble;
    public Text textShield;
    public Text textMagnet;
    public DOTweenAnimation m_ScoreScleAnim;

    public Slider m_MagnetProgress;
    public Slider m_ShieldProgress;
    public Slider m_DoubleProgress;
    public GameObject objMagnetProgress;
    public GameObject objShieldProgress;
    public GameObject objDoubleProgress;

    public GameObject objPushStartFly;
    /// <summary>
    /// While true, Update only advances the prompt timer and skips every HUD update. OnClickPause
    /// and OnApplicationPause do not pause the game during this window.
    /// </summary>
    public bool is_PushStartFly = false;
    private float m_PushStartFlyTime = 3f;
    /// <summary>
    /// Added to each frame by Update and compared with m_PushStartFlyTime, so the start-fly prompt
    /// closes after 3 seconds of scaled time.
    /// </summary>
    private float i_PushStartFlyTime = 0f;

    private bool is_PetSkillStartFly = false;
    private bool is_RoleSkillStartFly = false;
    /// <summary>
    /// Set by CheckPetSkill when the current pet has the shield skill.
    /// </summary>
    public bool is_PetSkillShield = false;

    /// <summary>
    /// Shared by PlayBoxAnim and MoveToBoxSprite so that only one box tween runs at a time. Boxes
    /// that arrive during a tween are counted without animation.
    /// </summary>
    private bool is_CanPlayBoxAnim = true;
    private bool is_PetSkillGetBox = false;
    private float m_GetBoxMinCDTime = 20f;
    private float m_GetBoxCDTime = 0f;
    /// <summary>
    /// Scaled time accumulated toward m_GetBoxCDTime. It returns to zero after each pet-skill box.
    /// </summary>
    private float i_GetBoxTime = 0f;

    /// <summary>
    /// The egg is granted when the floored run distance reaches one less than this value (see
    /// UpdateGetPetEgg).
    /// </summary>
    public const int m_GetPetDistance = 2800; //领取距离
    public GameObject objPetEgg;
    public Text textPetEggDistance;
    private int m_CurPlayerDistance = 0;
    /// <summary>
    /// Used both as the item id whose count decides whether the egg appears and as the pet id
    /// passed to GetPetAttribute when the egg is granted.
    /// </summary>
    private const int m_PetEggId = 31;
    private bool is_ShowPetEgg = false;
    public Vector3 m_PetEggEndPos;
    public float m_PetEggMoveTime = 1f;
    public GameObject objPetEggTexts;
    public Transform transPetEggModel;

    /// <summary>
    /// These three fields describe the pending distance reward. SetNextReward rolls them, and
    /// GetNextReward pays them once the run distance reaches m_RunAwardDistance.
    /// </summary>
    public RunAwardType m_RunAwardType = RunAwardType.宠物;
    public int m_RunAwardCount = 0;
    public int m_RunAwardDistance = 0;

    private RoleAttr cur_RoleAttr;
    private Item m_DoubleItem;
    private Item m_ShieldItem;
    private Item m_MagnetItem;

    // 血量
    private int cur_RoleBlood = 0;
    /// <summary>
    /// Life read from mInf this frame. It is compared against cur_RoleBlood so the icons redraw
    /// only when life changes.
    /// </summary>
    private int i_RoleBlood = 0;

    // World Cup
    public Text m_shootTime;
    public Text m_requireNum;
    public GameObject objRequireNum;
    public GameObject[] m_RoleShootBall;
    /// <summary> 当前已经射门机会 </summary>
    public int[] cur_RoleShootTimes;
    // 当前射门成功次数
    private int m_ShootIn_Times = 0;
    // 通关需要射门成功次数
    public int[] require_ShootIn;
    /// <summary>
    /// Power meter toggled by ShowEnergyProgress and ShowGuideEnergyProgress. GetEnergyRatio reads
    /// its value.
    /// </summary>
    public UIPowerMeter m_powerMeter;

    /// <summary>
    /// Read from RoleUI in Awake. OnEnable, Refresh, Update and UpdateShootTimes all branch on
    /// whether it is WorldCup.
    /// </summary>
    public GAME_TYPE cur_Game_type;

    #region 世界杯界面板
    public GameObject objProps;
    public GameObject objInf;
    public GameObject objBottom1;
    public GameObject objRoleLife;
    public GameObject objRoleChance;
    public GameObject objBottom2;
    #endregion

    /// <summary>
    /// Stored by ShowGuideEnergyProgress and cleared when the panel is enabled in WorldCup mode.
    /// </summary>
    public CallBack_Void _callBackGuide;

    /// <summary>
    /// Publishes the instance and fixes the game mode once per panel object. OnDestroy removes the
    /// same handler, so a destroyed panel receives no item events.
    /// </summary>
    void Awake() {
        instnce = this;
        cur_Game_type = RoleUI.instance.CurrentModel;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy() {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    public void ShowEnergyProgress(bool isShow) {
        m_powerMeter.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Guide variant of ShowEnergyProgress: it also puts the meter in guide mode and keeps the
    /// callback.
    /// </summary>
    public void ShowGuideEnergyProgress(CallBack_Void _callback) {
        m_powerMeter.gameObject.SetActive(true);
        m_powerMeter.isGuide = true;
        _callBackGuide = _callback;
    }

    public float GetEnergyRatio() {
        return m_powerMeter.Ratio();
    }

    /// <summary>
    /// Hides any box or snowman left mid-flight and re-allows the box tween. The snowman tween is
    /// allowed only while its counter is visible, which is the state CheckIsShowWinterParty left
    /// behind.
    /// </summary>
    public override void OnEnable() {
        base.OnEnable();
        objBox.SetActive(false);
        objSnowMan.SetActive(false);
        is_CanPlayBoxAnim = true;
        is_CanPlaySnowManAnim = objSnowManCount.activeSelf;
        imgHurt.gameObject.SetActive(false);
        RefreshBoxNum();
        RefreshSnowManNum();
        // WorldCup uses a reduced layout with the shot-chance row instead of the life row, and
        // starts with a fresh title and chance display.
        if (cur_Game_type == GAME_TYPE.WorldCup) {
            objProps.SetActive(false);
            objInf.SetActive(false);
            objBottom1.SetActive(false);
            objPetEgg.SetActive(false);
            objBottom2.SetActive(false);
            objRoleLife.SetActive(false);
            objRoleChance.SetActive(true);
            Debug.LogError("world enable");
            RefreshTitle();
            UpdateShootTimes();
            _callBackGuide = null;
        }
        else {
            objRoleLife.SetActive(true);
            objRoleChance.SetActive(false);
        }
    }

    /// <summary>
    /// Refresh and CheckIsShowWinterParty run through instnce, so Awake must already have run on
    /// the opened panel.
    /// </summary>
    public static void Show() {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/GameUI");
        instnce.Refresh();
        instnce.CheckIsShowWinterParty();
    }

    private void Refresh() {
        if (cur_Game_type == GAME_TYPE.WorldCup) {
            // In WorldCup only the challenge group is hidden. None of the pet, prop or life setup
            // below runs.
            objChallengeGroup.SetActive(false);
        }
        else {
            imgGetShoesTip.gameObject.SetActive(false);
            imgHurt.gameObject.SetActive(false);
            textBoxCount.text = "0";
            textCompetitionCountDown.gameObject.SetActive(false);
            // The role item's Level doubles as the starting life. It is stored in cur_RoleBlood
            // after drawing, so Update redraws only on later changes.
            cur_RoleAttr = RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId);
            // CheckPetSkill must run first, because SetPetSkillGetBoxCDTime and
            // CheckIsPushStartFly read the pet-skill flags it sets.
            CheckPetSkill();
            SetPetSkillGetBoxCDTime();
            RefreshPropDouble();
            RefreshPropShield();
            RefreshPropMagnet();
            RefreshRoleBlood(cur_RoleAttr.Iitem.Level);
            cur_RoleBlood = cur_RoleAttr.Iitem.Level;
            // When no prompt is needed the fly starts right away, unless the guide is running.
            // CheckIsPushStartFly may already have spent one item 8 to get here.
            is_PushStartFly = CheckIsPushStartFly();
            if (is_PushStartFly) {
                objPushStartFly.SetActive(true);
            }
            else {
                if (!is_Guide) {
                    PropManager.instance.OnStartFly();
                }
            }
            CheckIsShowPetEgg();
            // All three prop progress bars stay hidden until a prop is actually used.
            IsShowPropProgress(PropType.Magnet, false);
            IsShowPropProgress(PropType.Shield, false);
            IsShowPropProgress(PropType.DoubleCoin, false);
            InitChallegeGroup();
        }
    }

    /// <summary>
    /// Slides the goal-count label to local (430, -10) over one second. SetTheBallFalse calls it
    /// after each spent ball.
    /// </summary>
    void StartGoalAnim() {
        objRequireNum.transform.DOLocalMove(new Vector3(430, -10, 0), 1);
    }

    /// <summary>
    /// Item 4 backs the double-coin counter. OnItemCountChange calls this again whenever that item
    /// changes.
    /// </summary>
    private void RefreshPropDouble() {
        m_DoubleItem = ItemManager.instance.GetItem(4);
        textDouble.text = m_DoubleItem.Count.ToString();
    }

    private void RefreshPropShield() {
        m_ShieldItem = ItemManager.instance.GetItem(3);
        textShield.text = m_ShieldItem.Count.ToString();
    }
    private void RefreshPropMagnet() {
        m_MagnetItem = ItemManager.instance.GetItem(20);
        textMagnet.text = m_MagnetItem.Count.ToString();
    }

    /// <summary>
    /// Shows the balls for the remaining chances minus one and flies the rest away. For example,
    /// with 5 balls and _value 3, balls 0 and 1 stay active while balls 2 to 4 tween out and are
    /// hidden.
    /// </summary>
    private void RefreshShootBall(int _value) {
        int tempValue = _value - 1;
        int length = m_RoleShootBall.Length;
        for (int i = 0; i < length; i++) {
            if (i < tempValue) {
                m_RoleShootBall[i].SetActive(true);
            }
            else {
                // Each ball past the remaining count tweens to local (230, -730) over 1 s, and a
                // coroutine hides it once the 1.3 s wait has passed.
                m_RoleShootBall[i].transform.DOLocalMove(new Vector2(230, -730), 1f);
                StartCoroutine(SetTheBallFalse(m_RoleShootBall[i].transform));
            }
        }
    }

    /// <summary>
    /// The timer advances only while the game is not paused, so a pause stretches the 1.3 s wait.
    /// Afterwards it plays the goal label tween, hides the ball, sets the game back to Running and
    /// plays the shoot sound.
    /// </summary>
    IEnumerator SetTheBallFalse(Transform _ball) {
        float timer = 0;
        while (timer < 1.3f) {
            if (Master.gameState != GameState.Pause) {
                timer += Time.deltaTime;
            }
            yield return null;
        }
        StartGoalAnim();
        _ball.gameObject.SetActive(false);
        Master.gameState = GameState.Running;
        MusicManager.instance.PlayStartShootBall();
    }

    void SetBallFalse() {

    }

    /// <summary>
    /// Both the goal target and the shot counts are indexed by the current WorldCupPromotionLevel,
    /// so require_ShootIn and cur_RoleShootTimes must be long enough for that level.
    /// </summary>
    public void RefreshTitle() {
        m_requireNum.text = "目标进球数：" + m_ShootIn_Times + " / " + require_ShootIn[DataController.instance.WorldCupPromotionLevel];
    }

    /// <summary>
    /// Activates icons with index below _value and hides the rest. For example, with 3 icons and
    /// life 2, icons 0 and 1 show and icon 2 is hidden. A negative value hides all of them.
    /// </summary>
    private void RefreshRoleBlood(int _value) {
        int length = m_RoleBlood.Length;
        for (int i = 0; i < length; i++) {
            if (i < _value) {
                m_RoleBlood[i].SetActive(true);
            }
            else {
                m_RoleBlood[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called every frame from Update outside the start-fly window. The score is floored before
    /// display, and life icons redraw only when the life value differs from the last one drawn.
    /// </summary>
    private void UpdateCoinAndScore() {
        textGetCoinNum.text = BearUIManager.getInstance().mInf.GetPlayCoin().ToString();
        textScoreNum.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()).ToString();
        i_RoleBlood = BearUIManager.getInstance().mInf.GetLife();
        if (cur_RoleBlood != i_RoleBlood) {
            RefreshRoleBlood(i_RoleBlood);
            cur_RoleBlood = i_RoleBlood;
        }
    }

    /// <summary>
    /// The stored count is displayed minus one as the chances left. For example, a count of 4 draws
    /// three balls and reports 3 chances.
    /// </summary>
    public void UpdateShootTimes() {
        if (cur_Game_type == GAME_TYPE.WorldCup) {
            RefreshShootBall(cur_RoleShootTimes[DataController.instance.WorldCupPromotionLevel]);
            UIManager.instance.showAlertTip("还有" + (cur_RoleShootTimes[DataController.instance.WorldCupPromotionLevel] - 1) + "次机会！");
            m_shootTime.text = "还有" + (cur_RoleShootTimes[DataController.instance.WorldCupPromotionLevel] - 1) + "次机会";
        }
    }

    /// <summary>
    /// Spends one chance at the current level, then reports whether shooting continues. It returns
    /// true only when chances remain and the goal target is not yet met.
    /// </summary>
    public bool RoleShootChance(bool isShootIn) {
        cur_RoleShootTimes[DataController.instance.WorldCupPromotionLevel]--;
        if (cur_RoleShootTimes[DataController.instance.WorldCupPromotionLevel] > 0) {
            if (isShootIn) {
                m_ShootIn_Times++;
            }
            // For example, with 2 goals needed and 5 chances: a scoring shot brings the chances to
            // 4 and the goals to 1, so it returns true. A second scoring shot makes the goals 2
            // and it returns false even though chances remain.
            if (m_ShootIn_Times >= require_ShootIn[DataController.instance.WorldCupPromotionLevel]) {
                return false;
            }
            else
                return true;
        }
        else {
            // On the shot that brings the chances to 0 or below, a goal still counts toward the
            // result, but shooting always ends.
            if (isShootIn) {
                m_ShootIn_Times++;
            }
            return false;
        }
    }

    /// <summary>
    /// Leaves the match: it turns off the game camera, sends mInf back to the menu and shows the
    /// WorldCup result screens. The result is a win when goals meet or exceed the current level's
    /// target.
    /// </summary>
    public void ShowTheShootResult() {
        DataController.instance.m_MainCamera.gameObject.SetActive(false);
        BearUIManager.getInstance().mInf.OnMenu();
        DataController.instance.BackTOUI();
        DemoSceneManager.Instance.CameraMoveFar();
        WorldCupUI.Show();
        WorldCupResultUI.Show();

        WorldCupResultUI.instance.ShowTheResultScore(m_ShootIn_Times, require_ShootIn[DataController.instance.WorldCupPromotionLevel]);
        if (m_ShootIn_Times >= require_ShootIn[DataController.instance.WorldCupPromotionLevel]) {
            WorldCupResultUI.instance.WinResultUI();
        }
        else {
            WorldCupResultUI.instance.LoseResultUI();
        }
    }
    /// <summary>
    /// Random.Range(0, 2) on ints yields 0 or 1, so each of the two rewards has an even chance.
    /// </summary>
    public void Endless_ShowWorldCupWin() {
        var _random = UnityEngine.Random.Range(0, 2);
        if (_random > 0) {
            ItemManager.instance.AddItem(2, 500);
            UIManager.instance.showAlertTip("恭喜获得500金币");
        }
        else {
            ItemManager.instance.AddItem(1048, 1);
            UIManager.instance.showAlertTip("恭喜获得世界杯门票一张");
        }
    }

    /// <summary>
    /// The start-fly prompt takes priority. Until it times out, no coin, score, pet or challenge
    /// updates happen. WorldCup runs skip the pet box, egg and challenge updates.
    /// </summary>
    void Update() {
        if (is_PushStartFly) {
            i_PushStartFlyTime += Time.deltaTime;
            if (i_PushStartFlyTime >= m_PushStartFlyTime) {
                objPushStartFly.SetActive(false);
                is_PushStartFly = false;
            }
        }
        else {
            UpdateCoinAndScore();
            if (cur_Game_type != GAME_TYPE.WorldCup) {
                UpdatePetSkillGetBox();
                UpdateGetPetEgg();

                if(ChallengeManager.instance.m_ChallengeType != ChallengeType.无) {
                    UpdateChallengeScore();
                }
            }
        }
    }

    /// <summary>
    /// Cached copy of the saved "isGuide" value. -1 means not yet loaded, so the first read of
    /// is_Guide fetches it from PlayerUtils.
    /// </summary>
    private static int m_GetGuideState = -1;
    /// <summary>
    /// Reports that the guide is active when the stored value is 0, which is also the default when
    /// nothing is stored.
    /// </summary>
    public static bool is_Guide {
        get {
            if (m_GetGuideState == -1) {
                m_GetGuideState = PlayerUtils.GetInt("isGuide", 0);
            }
            return m_GetGuideState == 0;
        }
        set {
            // Only assigning false has an effect: it saves 1 and drops the cache so the next read
            // fetches the value again. Assigning true is ignored.
            if (!value) {
                m_GetGuideState = -1;
                PlayerUtils.Save("isGuide", 1);
            }
        }
    }

    /// <summary>
    /// Plain static flag with no persistence. OnClickPause and OnApplicationPause ignore pauses
    /// while it is set.
    /// </summary>
    private static bool is_Swim_Guide = false;
    public static bool Is_Swim_Guide {
        get {
            return is_Swim_Guide;
        }
        set {
            is_Swim_Guide = value;
        }
    }
    /// <summary>
    /// Ignored during either guide, while the guide panel waits for a press gesture, or whenever
    /// the game is not Running.
    /// </summary>
    public void OnClickPause() {
        if (is_Guide) return;
        if (Is_Swim_Guide) return;
        if (GuideUI.instance != null
            && GuideUI.instance.gameObject.activeSelf
            && GuideUI.instance.currentGuideGuide == Gesture.Press) return;
        if (Master.gameState != GameState.Running) return;
        MusicManager.instance.PlayButtonClick();
        if (!is_PushStartFly) {
            if (Master.gameState == GameState.Running) {
                // Hides this panel, pauses the music and the game state, then opens PauseUI. The
                // inner Running check is already guaranteed by the guard above.
                GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GameUI", false);
                MusicManager.self.PauseBackMusic();
                Master.gameState = GameState.Pause;
                PauseUI.Show();
            }
        }
        // StopAllCoroutines also ends box, snowman and challenge animations that are midway. Their
        // "can play" flags may be left false until OnEnable resets them.
        StopAllCoroutines();
        IosFreeVideoManager.PlayVideo((IosVideoType)2);
        GMGSDKAssist.AndroidPlayVideo(2);
    }

    /// <summary>
    /// Each directional press forwards its gesture to mInf.PlayerMove and returns true.
    /// </summary>
    public override bool OnPressedLeft() {
        BearUIManager.getInstance().mInf.PlayerMove(Gesture.left);
        return true;
    }
    public override bool OnPressedRight() {
        BearUIManager.getInstance().mInf.PlayerMove(Gesture.right);
        return true;
    }
    public override bool OnPressedUp() {
        BearUIManager.getInstance().mInf.PlayerMove(Gesture.up);
        return true;
    }
    public override bool OnPressedDown() {
        BearUIManager.getInstance().mInf.PlayerMove(Gesture.down);
        return true;
    }

    #region 宠物技能

    /// <summary> 检查宠物技能 </summary>
    private void CheckPetSkill() {
        // With no pet selected, none of the pet-skill flags are touched.
        if (PetManager.instance.cur_PetId <= 0) {
            return;
        }
        int tempCount = 0;
        PetAttr tempPetAttr = PetManager.instance.GetPetAttribute(PetManager.instance.cur_PetId);
        if (tempPetAttr != null) {
            List<int> tempSkillList = tempPetAttr.GetPetCanUseSkillIdList();
            if (tempSkillList != null && tempSkillList.Count > 0) {
                tempCount = tempSkillList.Count;
                for (int i = 0; i < tempCount; i++) {
                    // Each usable skill id is cast to SkillType. Ids outside the three handled
                    // cases are ignored.
                    switch ((SkillType)tempSkillList[i]) {
                        case SkillType.开场飞行:
                            is_PetSkillStartFly = true;
                            break;
                        case SkillType.宝箱掉落:
                            is_PetSkillGetBox = true;
                            break;
                        case SkillType.护盾:
                            is_PetSkillShield = true;
                            // Marking the shield as in use, and as free, in PropManager also makes
                            // UseShield and OnClickShield refuse to start a paid shield while it
                            // holds.
                            PropManager.instance.m_PropUseState.isShield = true;
                            PropManager.instance.m_PropUseState.isFreeShield = true;
                            break;
                    }
                }
            }
        }
    }
    #endregion

    #region 按钮事件和道具使用业务
    /// <summary> 使用双倍金币 </summary>
    /// <returns></returns>
    private bool UseDoubleCoin() {
        // Acts only while Running and while no double coin is active. The page log is sent only
        // after PropManager accepts the use.
        if (Master.gameState == GameState.Running) {
            if (!PropManager.instance.m_PropUseState.isDoubleCoin) {
                if (PropManager.instance.UseDoubleCoin(false, false)) {
                    IsShowPropProgress(PropType.DoubleCoin, true);
                    AldeniaManager.instance.logSender.SendPageLog(false, "游戏界面", "双倍金币按钮", string.Empty);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary> 使用护盾 </summary>
    /// <returns></returns>
    private bool UseShield() {
        if (Master.gameState == GameState.Running) {
            if (!PropManager.instance.m_PropUseState.isShield) {
                if (PropManager.instance.UseShield(false, false)) {
                    IsShowPropProgress(PropType.Shield, true);
                    AldeniaManager.instance.logSender.SendPageLog(false, "游戏界面", "护盾按钮", string.Empty);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary> 使用吸铁石 </summary>
    /// <returns></returns>
    private bool UseMagnet() {
        if (Master.gameState == GameState.Running) {
            if (!PropManager.instance.m_PropUseState.isMagent) {
                if (PropManager.instance.UseMagnet(false, false)) {
                    IsShowPropProgress(PropType.Magnet, true);
                    AldeniaManager.instance.logSender.SendPageLog(false, "游戏界面", "吸铁石按钮", string.Empty);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Confirm uses the first prop PropManager accepts, in the order double coin, shield, magnet.
    /// At most one prop is used per press.
    /// </summary>
    public override bool OnPressedConfirm() {
        if (!UseDoubleCoin()) {
            if (!UseShield()) {
                UseMagnet();
            }
        }
        return true;
    }

    /// <summary> 点击事件 </summary>
    public void OnClickDoubleCoin() {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "游戏界面", "双倍金币按钮", string.Empty);
        if (Master.gameState == GameState.Running) {
            if (!PropManager.instance.m_PropUseState.isDoubleCoin) {
                if (PropManager.instance.UseDoubleCoin(false, true)) {
                    IsShowPropProgress(PropType.DoubleCoin, true);
                }
            }
        }

    }
    public void OnClickShield() {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "游戏界面", "护盾按钮", string.Empty);
        if (Master.gameState == GameState.Running) {
            if (!PropManager.instance.m_PropUseState.isShield) {
                // The shield click passes is_Guide as the first argument, while the double-coin
                // and magnet paths pass false.
                if (PropManager.instance.UseShield(GameUI.is_Guide, true)) {
                    IsShowPropProgress(PropType.Shield, true);
                }
            }
        }
    }

    /// <summary> 点击事件 </summary>
    public void OnClickMagnet() {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "游戏界面", "吸铁石按钮", string.Empty);
        if (Master.gameState == GameState.Running) {
            if (!PropManager.instance.m_PropUseState.isMagent) {
                if (PropManager.instance.UseMagnet(false, true)) {
                    IsShowPropProgress(PropType.Magnet, true);
                }
            }
        }
    }

    /// <summary>
    /// Sets the matching progress slider. Types other than the three props are ignored.
    /// </summary>
    public void SetPropProgress(PropType _type, float _value)
    {
        switch (_type)
        {
            case PropType.Magnet:
                m_MagnetProgress.value = _value;
                break;
            case PropType.Shield:
                m_ShieldProgress.value = _value;
                break;
            case PropType.DoubleCoin:
                m_DoubleProgress.value = _value;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Each progress object is null-checked before toggling, so a panel without one of the bars
    /// skips it silently.
    /// </summary>
    public void IsShowPropProgress(PropType _type, bool _isShow)
    {
        switch (_type)
        {
            case PropType.Magnet:
                if (objMagnetProgress != null)
                {
                    objMagnetProgress.gameObject.SetActive(_isShow);
                }
                break;
            case PropType.Shield:
                if (objShieldProgress != null)
                {
                    objShieldProgress.gameObject.SetActive(_isShow);
                }
                break;
            case PropType.DoubleCoin:
                if (objDoubleProgress != null)
                {
                    objDoubleProgress.gameObject.SetActive(_isShow);
                }
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary> 显示水龙头坐位置 </summary>
    private bool CheckIsPushStartFly()
    {
        // 如果引导期间 永远不出水龙头
        if (is_Guide)
        {
            return false;
        }
        // 技能开场飞行
        RoleAttr tempRAttr = RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId);
        // Role skill 1 or a pet start-fly skill means no prompt, and Refresh then starts the fly
        // itself.
        is_RoleSkillStartFly = tempRAttr.skillId == 1;
        if (is_RoleSkillStartFly || is_PetSkillStartFly)
        {
            return false;
        }
        else
        {
            // Otherwise one item 8 is spent here to start the fly. The 3-second prompt appears
            // only when none is held.
            if (ItemManager.instance.GetItem(8).Count > 0)
            {
                ItemManager.instance.AddItem(8, -1);
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    /// <summary>
    /// Spends item 8 to start the fly when one is held. Otherwise it saves the current state,
    /// pauses, and opens the shop with a resume callback.
    /// </summary>
    public void OnClickPushStartFlyBtn()
    {
        MusicManager.instance.PlayButtonClick();
        Item tempStartFly = ItemManager.instance.GetItem(8);
        if (tempStartFly.Count > 0)
        {
            ItemManager.instance.AddItem(8, -1);
            PropManager.instance.OnStartFly();
        }
        else
        {
            Master.preGameState = Master.gameState;
            Master.gameState = GameState.Pause;
            ShopUI.Show(OpenShopUICallBack);
        }
    }

    /// <summary>
    /// Resumes after the shop closes. The mode is restored from preGameMode only when that mode was
    /// BossFly.
    /// </summary>
    private void OpenShopUICallBack()
    {
        Master.gameState = GameState.Running;
        if (Master.preGameMode == GameMode.BossFly)
        {
            Master.gameMode = Master.preGameMode;
        }
        MusicManager.self.ContinueBackMusic();
    }

    #region 宝箱下方的数字
    /// <summary> 刷新宝箱数量 </summary>
    private void RefreshBoxNum()
    {
        // An empty label is shown instead of 0 when no boxes are held.
        int tempBoxCount = ItemDropMgr.GetBoxCount();
        textBoxCount.text = tempBoxCount > 0 ? tempBoxCount.ToString() : "";
    }
    #endregion

    #region 宝箱下方的动画以及处理
    /// <summary> 播放宝箱动画 </summary>
    public void PlayBoxAnim()
    {
        // During a running tween the box is counted and the label updated at once. Otherwise
        // MoveToBoxSprite animates it and counts it.
        if (is_CanPlayBoxAnim)
        {
            StopCoroutine(MoveToBoxSprite());
            StartCoroutine(MoveToBoxSprite());
        }
        else
        {
            ItemDropMgr.AddBox();
            RefreshBoxNum();
        }
    }

    /// <summary>
    /// Flies the box icon to the counter and adds the box when the tween starts. The label refresh
    /// and scale pulse wait until the tween time has passed, and the guard is released only at the
    /// end.
    /// </summary>
    private IEnumerator MoveToBoxSprite()
    {
        is_CanPlayBoxAnim = false;
        objBox.transform.localPosition = m_BoxStartPos;
        objBox.SetActive(true);
        // The target is offset from objInf's local position by (-327, -80), so moving objInf moves
        // where boxes land.
        Vector3 offset = new Vector3(objInf.transform.localPosition.x - 327f, objInf.transform.localPosition.y - 80, objInf.transform.localPosition.z);
        objBox.transform.DOLocalMove(offset, m_BoxMoveTime);
        ItemDropMgr.AddBox();

        yield return new WaitForSeconds(m_BoxMoveTime);
        m_BoxImageScaleAnim.DORewind();
        m_BoxImageScaleAnim.DOPlay();
        objBox.SetActive(false);
        RefreshBoxNum();
        is_CanPlayBoxAnim = true;
    }
    #endregion

    #region 宠物魔力领取宝箱

    /// <summary> 设置宠物可以增加宝箱的CD时间 </summary>
    private void SetPetSkillGetBoxCDTime()
    {
        // A fresh interval is drawn after each drop. Without the pet skill, the interval is left
        // unchanged and never used.
        if (is_PetSkillGetBox)
        {
            m_GetBoxCDTime = m_GetBoxMinCDTime + UnityEngine.Random.Range(1, 60);
        }
    }

    /// <summary> 刷新宝箱CD 以及获得宝箱 </summary>
    private void UpdatePetSkillGetBox()
    {
        if (is_PetSkillGetBox)
        {
            i_GetBoxTime += Time.deltaTime;
            // The box timer compares against the drawn interval, so with the skill a box drops
            // every 21 to 79 seconds of real time.
            if (i_GetBoxTime >= m_GetBoxCDTime)
            {
                PlayBoxAnim();
                SetPetSkillGetBoxCDTime();
                i_GetBoxTime = 0;
            }
        }
    }
    #endregion

    #region 宠物蛋

    /// <summary> 检查是否显示宠物蛋 </summary>
    private void CheckIsShowPetEgg()
    {
        // The egg is offered only when the player holds none of item 31. Otherwise the run uses
        // rolled distance rewards instead.
        Item tempItem = ItemManager.instance.GetItem(m_PetEggId);
        if (tempItem.Count > 0)
        {
            is_ShowPetEgg = false;
        }else
        {
            is_ShowPetEgg = true;
        }
        if (is_ShowPetEgg)
        {
            objPetEgg.SetActive(true);
            objPetEggTexts.SetActive(true);
            m_CurPlayerDistance = 0;
            textPetEggDistance.text = m_GetPetDistance.ToString();
        }
        else
        {
            SetNextReward();
            objPetEgg.SetActive(false);
            objPetEggTexts.SetActive(false);
        }
    }

    /// <summary> 更新宠物蛋距离 </summary>
    private void UpdateGetPetEgg()
    {
        if (is_ShowPetEgg)
        {
            // The label shows the distance left to the egg. For example, at a distance of 1234.7
            // the floored value is 1234 and the label reads 1566.
            m_CurPlayerDistance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
            textPetEggDistance.text = (m_GetPetDistance - m_CurPlayerDistance).ToString();
            // The egg triggers at a floored distance of 2799, which is one short of the 2800 goal.
            if (m_CurPlayerDistance >= (m_GetPetDistance - 1))
            {
                GetPetEgg();
            }
        }else
        {
            m_CurPlayerDistance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
            // Fires once the floored distance reaches one less than the rolled target.
            // SetNextReward then rolls the next target beyond the current distance.
            if (m_CurPlayerDistance >= (m_RunAwardDistance - 1))
            {
                GetNextReward();
                SetNextReward();
            }
        }
    }

    /// <summary> 获得宠物蛋 </summary>
    private void GetPetEgg()
    {
        // Clearing the flag first makes the next frame follow the distance-reward branch instead
        // of the egg.
        is_ShowPetEgg = false;
        objPetEggTexts.gameObject.SetActive(false);
        UIManager.instance.showAlertTip("恭喜获得风翼白虎宠物蛋！");
        PetAttr tempAttr = PetManager.instance.GetPetAttribute(m_PetEggId);
        tempAttr.dealSuccess(DealReason.Gain, 1);
        // The egg model tweens to m_PetEggEndPos and the whole egg object hides when the tween
        // completes.
        transPetEggModel.DOLocalMove(m_PetEggEndPos, m_PetEggMoveTime).OnComplete(HidePetModel);
        // Tells ResultUI that this run produced the pet egg.
        ResultUI.is_ShowRunGetPetEgg = true;
    }

    private void HidePetModel()
    {
        objPetEgg.SetActive(false);
    }

    /// <summary>
    /// Rolls both the reward type and the next trigger distance.
    /// </summary>
    private void SetNextReward()
    {
        int tempType = UnityEngine.Random.Range(1, 5);
        int tempPro = UnityEngine.Random.Range(1, 101);
        // The next reward sits 800 to 999 units ahead. For example, at distance 1500 it triggers
        // between 1500 and 1699 units later, at 2300 to 2499.
        m_RunAwardDistance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) + UnityEngine.Random.Range(800, 1000);
        switch (tempType)
        {
            case 1:
                m_RunAwardType = RunAwardType.排行;
                m_RunAwardCount = 0;
                break;
            case 2:
                m_RunAwardType = RunAwardType.金币;
                m_RunAwardCount = UnityEngine.Random.Range(500, 1000);
                break;
            case 3:
                m_RunAwardType = RunAwardType.宝箱;
                m_RunAwardCount = 3;
                break;
            case 4:
                // Random.Range(1, 101) gives 1 to 100, so values above 70 give the first branch
                // about 30% of the time and the second branch about 70%.
                if (tempPro > 70)
                {
                    m_RunAwardType = RunAwardType.苹果;
                    m_RunAwardCount = 1;
                }else
                {
                    m_RunAwardType = RunAwardType.蜂蜜;
                    m_RunAwardCount = 1;
                }
                break;
            case 5:
                if (tempPro <= 50)
                {
                    m_RunAwardType = RunAwardType.开场飞行;
                }else if (tempPro <= 85)
                {
                    m_RunAwardType = RunAwardType.吸铁石;
                }else
                {
                    m_RunAwardType = RunAwardType.护盾;
                }
                m_RunAwardCount = 1;
                break;
        }
    }

    /// <summary>
    /// Pays the pending reward. Coins go to mInf, props go to ItemManager, and the 排行 type grants
    /// nothing here.
    /// </summary>
    private void GetNextReward()
    {
        switch (m_RunAwardType)
        {
            case RunAwardType.排行:
                break;
            case RunAwardType.金币:
                BearUIManager.getInstance().mInf.PlayerControlAddCoin(m_RunAwardCount);
                UIManager.instance.showAlertTip("恭喜获得金币 x" + m_RunAwardCount);
                break;
            case RunAwardType.开场飞行:
                ItemManager.instance.AddItem(8, m_RunAwardCount);
                UIManager.instance.showAlertTip("恭喜获得开场飞行 x" + m_RunAwardCount);
                break;
            case RunAwardType.护盾:
                ItemManager.instance.AddItem(3, m_RunAwardCount);
                UIManager.instance.showAlertTip("恭喜获得护盾 x" + m_RunAwardCount);
                // The label is refreshed directly here, and OnItemCountChange may refresh it again
                // when the item event arrives.
                RefreshPropShield();
                break;
            case RunAwardType.吸铁石:
                ItemManager.instance.AddItem(20, m_RunAwardCount);
                UIManager.instance.showAlertTip("恭喜获得吸铁石 x" + m_RunAwardCount);
                RefreshPropMagnet();
                break;
            case RunAwardType.苹果:
                ItemManager.instance.AddItem(9, m_RunAwardCount);
                UIManager.instance.showAlertTip("恭喜获得苹果 x" + m_RunAwardCount);
                break;
            case RunAwardType.蜂蜜:
                ItemManager.instance.AddItem(10, m_RunAwardCount);
                UIManager.instance.showAlertTip("恭喜获得蜂蜜 x" + m_RunAwardCount);
                break;
            case RunAwardType.宝箱:
                // The three boxes are added directly, without the box tween, and the label is
                // updated once afterwards.
                ItemDropMgr.AddBox();
                ItemDropMgr.AddBox();
                ItemDropMgr.AddBox();
                RefreshBoxNum();
                break;
        }
    }
    #endregion
    /// <summary>
    /// Assumes every event on this channel is an ItemCountChangeEvent. Only the three prop items
    /// trigger a label refresh.
    /// </summary>
    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent tempEvt = (ItemCountChangeEvent)evt;
        switch ((int)tempEvt.itemId)
        {
            case 3:
                RefreshPropShield();
                break;
            case 4:
                RefreshPropDouble();
                break;
            case 20:
                RefreshPropMagnet();
                break;
            default:
                break;
        }
    }

    /// <summary> 增加分数动画 </summary>
    public void PlayScoreAni()
    {
    }

    public GameObject objMagnetBtn;
    public GameObject objShieldBtn;
    /// <summary>
    /// Pulses the button from 0.9 to 1.2 scale in 0.5 s steps. Six yoyo loops give three
    /// grow-and-shrink cycles, 3 s in total.
    /// </summary>
    public void PlayMagnetAnim()
    {
        objMagnetBtn.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetLoops(6, LoopType.Yoyo).ChangeStartValue(Vector3.one * 0.9f);
    }
    public void PlayShieldAnim()
    {
        // The shield hint text stays visible until StopHelmetHint hides it.
        textShieldTips.gameObject.SetActive(true);
        objShieldBtn.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetLoops(6, LoopType.Yoyo).ChangeStartValue(Vector3.one * 0.9f);
    }

    public void StopHelmetHint()
    {
        textShieldTips.gameObject.SetActive(false);
    }

    #region 全民挑战
    public GameObject objChallengeGroup;
    public Text textTitle;
    public Text textEnemyName;
    public Text textChallengeScore;
    public Image imgEnemyIcon;
    public GameObject objDefeat;
    public DOTweenAnimation m_IconAnim;
    public Vector3 m_ChallengeGroupEndPos;
    public Vector3 m_ChallengeGroupStartPos;
    public Text textCompetitionCountDown;
    private int m_PlayerScore = 0;
    /// <summary>
    /// The other users sorted by ChallengeManager. nextTargetIndex walks this array, and indexes
    /// past its end mean every rival has been passed.
    /// </summary>
    private ChallengeUserInfo[] m_ChallengeUsersInfo = null;
    public ChallengeUserInfo nextTarget = null;
    public ChallengeUserInfo prePassTarget = null;
    private int nextTargetIndex = -1;
    /// <summary> 超越对手动画 </summary>
    IEnumerator PlayChallengeAni1() {
        // The new nextTarget is read after the one-second wait. The caller advances the target
        // right after starting this coroutine, so the icon shows the new rival.
        objChallengeGroup.transform.DOLocalMove(m_ChallengeGroupEndPos, 1);
        yield return new WaitForSeconds(1);
        // Rival icons are remembered under a key of the challenge type number followed by the user
        // id, for example "2" and "u1" give "2u1". An unstored icon gets a random index from 1 to
        // 6, which is recorded through AddUids.
        var tempHeadIcon = PlayerPrefs.GetInt(((int)ChallengeManager.instance.m_ChallengeType) + "" + nextTarget.userId, 0);
        if (tempHeadIcon == 0) {
            tempHeadIcon = UnityEngine.Random.Range(1, 7);
            ChallengeManager.instance.AddUids(nextTarget.userId, tempHeadIcon, ChallengeManager.instance.m_ChallengeType);
        }
        ImageUtil.SetSprite(imgEnemyIcon, "portrait" + tempHeadIcon);
        objChallengeGroup.transform.DOLocalMove(m_ChallengeGroupStartPos, 1.2f);
        yield return new WaitForSeconds(1.2f);
    }
    /// <summary> 超越对手动画,排行榜最后一名玩家 </summary>
    IEnumerator PlayChallengeAni2() {
        objChallengeGroup.transform.DOLocalMove(m_ChallengeGroupEndPos, 1);
        yield return new WaitForSeconds(1);
        ImageUtil.SetSprite(imgEnemyIcon, ChallengeManager.instance.m_PlayerIcon);
        objChallengeGroup.transform.DOLocalMove(m_ChallengeGroupStartPos, 1.2f);
        yield return new WaitForSeconds(1.2f);
    }

    /// <summary>
    /// Sets up the rival panel for three cases: no challenge, a single PK opponent, or a ranked
    /// list of rivals.
    /// </summary>
    void InitChallegeGroup() {
        objDefeat.SetActive(false);
        if (ChallengeManager.instance.m_ChallengeType == ChallengeType.无) {
            objChallengeGroup.SetActive(false);
        }else if (ChallengeManager.instance.IsSinglePK()) {
            textEnemyName.text = ChallengeManager.instance.singleEnemyPKInfo.nickName;
            ImageUtil.SetSprite(imgEnemyIcon, "portrait" + ChallengeManager.instance.singleEnemyPKInfo.imageIndex);
            textTitle.text = "你的对手";
            ChallengeManager.instance.virtualEnemyScore = 0;
            // The single-PK icon animation loops 4 times. The ranked mode below sets -1, which
            // DOTween treats as looping forever.
            m_IconAnim.loops = 4;
        } else {
            m_ChallengeUsersInfo = ChallengeManager.instance.GetSortedOtherChallengeUsersInfo();
            textTitle.text = "距离下个目标";
            nextTargetIndex = 0;
            getNextTarget();
            // Rivals scoring under 1000 are skipped. For example, with scores 300, 800 and 1500,
            // the first target is the third rival. The scores are strings parsed as ints.
            while(nextTarget != null && int.Parse(nextTarget.score) < 1000) {
                nextTargetIndex++;
                getNextTarget();
            }
            if (nextTarget != null) {
                var tempHeadIcon = PlayerPrefs.GetInt(((int)ChallengeManager.instance.m_ChallengeType) + "" + nextTarget.userId, 0);
                if (tempHeadIcon == 0) {
                    tempHeadIcon = UnityEngine.Random.Range(1, 7);
                    ChallengeManager.instance.AddUids(nextTarget.userId, tempHeadIcon, ChallengeManager.instance.m_ChallengeType);
                }
                ImageUtil.SetSprite(imgEnemyIcon, "portrait" + tempHeadIcon);
            }else {
                // With no rival at or above 1000, the panel shows the top-score title and the
                // player's own icon.
                textTitle.text = "达到最高分";
                ImageUtil.SetSprite(imgEnemyIcon, ChallengeManager.instance.m_PlayerIcon);
            }
            m_IconAnim.loops = -1;
        }
    }

    /// <summary>
    /// Copies the entry at nextTargetIndex into nextTarget. An index past the end sets it to null.
    /// A null or empty list, or a null entry, leaves the previous target in place.
    /// </summary>
    void getNextTarget() {
        if (m_ChallengeUsersInfo == null
            || m_ChallengeUsersInfo.Length == 0 ) {
            return;
        }
        if (nextTargetIndex > m_ChallengeUsersInfo.Length-1) {
            nextTarget = null;
            return;
        }
        if (m_ChallengeUsersInfo[nextTargetIndex] != null) {
            nextTarget = m_ChallengeUsersInfo[nextTargetIndex];
        }
    }

    void UpdateChallengeScore() {
        // The group is hidden during the guide and shown otherwise, and it is toggled only when
        // its state differs.
        if (is_Guide && objChallengeGroup.activeSelf) {
            objChallengeGroup.SetActive(false);
        }else if(!is_Guide && !objChallengeGroup.activeSelf) {
            objChallengeGroup.SetActive(true);
        }
        if (ChallengeManager.instance.IsSinglePK()) {
            m_PlayerScore = AdditionManager.instance.ScoreTotalCalculation();
            // The Win state is sticky: once the player's total beats the opponent's score, it is
            // never cleared here.
            if (ChallengeManager.instance.vsUIState != VSState.Win) {
                if (m_PlayerScore > ChallengeManager.instance.singleEnemyPKInfo.score) {
                    ChallengeManager.instance.vsUIState = VSState.Win;
                }
            }
            // The opponent's virtual score is shown until it reaches the final score. The panel
            // then shows that final score, switches to the "portraitl" icon and marks the defeat
            // overlay.
            if(ChallengeManager.instance.virtualEnemyScore < ChallengeManager.instance.singleEnemyPKInfo.score) {
                textChallengeScore.text = "" + ChallengeManager.instance.virtualEnemyScore;
            } else {
                textChallengeScore.text = "" + ChallengeManager.instance.singleEnemyPKInfo.score;
                ImageUtil.SetSprite(imgEnemyIcon, "portraitl" + ChallengeManager.instance.singleEnemyPKInfo.imageIndex);
                objDefeat.SetActive(true);
            }
        }else {
            m_PlayerScore = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore());
            // Without a rival list, or after every rival is passed, the panel shows the player's
            // own name and score.
            if (m_ChallengeUsersInfo == null) {
                textEnemyName.text = ChallengeManager.instance.m_PlayerNickName;
                textChallengeScore.text = m_PlayerScore + "分";
            }
            else if (nextTargetIndex > m_ChallengeUsersInfo.Length-1) {
                textEnemyName.text = ChallengeManager.instance.m_PlayerNickName;
                textChallengeScore.text = m_PlayerScore + "分";
            }
            else {  
                // Passing a rival plays the slide animation. It uses the ranked variant while more
                // rivals remain and the own-icon variant for the last one, then advances the
                // target.
                if (m_PlayerScore >= int.Parse(nextTarget.score)) {
                    if (nextTargetIndex < m_ChallengeUsersInfo.Length-1) {
                        StartCoroutine(PlayChallengeAni1());
                    }else {
                        StartCoroutine(PlayChallengeAni2());
                    }
                    prePassTarget = nextTarget;
                    nextTargetIndex++;
                    if (nextTargetIndex < m_ChallengeUsersInfo.Length) {
                        getNextTarget();
                        UIManager.instance.showAlertTip("超过一名玩家！");
                    } else {
                        UIManager.instance.showAlertTip("击败本组全民竞技场所有玩家！");
                        textTitle.text = "达到最高分";
                    }
                }  
                // Shows the gap to the target. On the frame the last rival is passed, nextTarget
                // is still that rival, and from the next frame the branch above takes over.
                textEnemyName.text = nextTarget.nickName;
                textChallengeScore.text = (int.Parse(nextTarget.score) - m_PlayerScore) + "分";
            }
        }
    }

    /// <summary>
    /// Formats seconds as minutes, seconds and hundredths. For example, 125.456 gives 2 minutes and
    /// a remainder of 5.456, which formats to "5.46", so the display reads 02:05:46.
    /// </summary>
    public void ShowCompetitionCountDown(float limitTime) {
        int minute = Mathf.FloorToInt(limitTime / 60f);
        limitTime %= 60f;
        int second = Mathf.FloorToInt(limitTime);
        // Invariant culture keeps '.' as the separator that the Split below depends on.
        string timeText = limitTime.ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
        int hundredth = int.Parse(timeText.Split('.')[1]);
        if (!textCompetitionCountDown.gameObject.activeInHierarchy) {
            textCompetitionCountDown.gameObject.SetActive(true);
        }
        textCompetitionCountDown.text = "结束倒计时" + minute.ToString("00") + ":" + second.ToString("00") + ":" + hundredth.ToString("00");
    }
    #endregion

    #region 冬日派对数据以及处理
    public float m_SnowManMoveTime = 2f;
    private bool is_CanPlaySnowManAnim = true;
    public bool isShowSnow = true;
    /// <summary> 检查显示冬日派对 </summary>
    private void CheckIsShowWinterParty() {
        // The snowman counter shows only when the winter party is open, no challenge is active,
        // the player has not joined a competition, and isShowSnow is set.
        if (DataController.instance.isOpenWinterParty
            && ChallengeManager.instance.m_ChallengeType == ChallengeType.无
            && !CompetitionUI.Is_JoinCompetition) {
            if (isShowSnow) {
                is_CanPlaySnowManAnim = true;
                objSnowManCount.SetActive(true);
            } else {
                is_CanPlaySnowManAnim = false;
                objSnowManCount.SetActive(false);
            }
        } else {
            is_CanPlaySnowManAnim = false;
            objSnowManCount.SetActive(false);
        }
    }

    #region 雪宝宝动画相关
    /// <summary> 玩家获得清水 清水动画显示 </summary>
    public void PlayerGetWater() {
        // Each pickup adds to the in-game counter on WinterPartyManager when it exists, then plays
        // the matching icon tween.
        if (WinterPartyManager.instance != null) {
            WinterPartyManager.instance.m_GetWaterCountInGame += 1;
            PlayWaterAnim();
        }
    }
    /// <summary> 玩家获得化肥 化肥动画显示 </summary>
    public void PlayerGetFertilize() {
        if (WinterPartyManager.instance != null) {
            WinterPartyManager.instance.m_GetFertilizeCountInGame += 1;
            PlayFertilizeAnim();
        }
    }
    /// <summary> 玩家获得雪宝宝 雪宝宝动画显示 </summary>
    public void PlayerGetSnowMan() {
        if (WinterPartyManager.instance != null) {
            WinterPartyManager.instance.m_GetSnowManCountInGame += 1;
            PlaySnowManAnim();
        }
    }
    #endregion

    #region 主引擎上的文本信息
    /// <summary>
    /// Reads the counter without checking that WinterPartyManager exists, and shows an empty label
    /// for zero.
    /// </summary>
    private void RefreshSnowManNum() {
        int tempSnowManCount = WinterPartyManager.instance.m_GetSnowManCountInGame;
        textSnowMan.text = tempSnowManCount > 0 ? tempSnowManCount.ToString() : "";
    }
    #endregion

    #region 获得物品效果

    /// <summary> 播放清水上面的动画 </summary>
    public void PlayWaterAnim() {
        PlantingTreeItemMove(objWater);
    }

    /// <summary> 播放化肥上面的动画 </summary>
    public void PlayFertilizeAnim() {
        PlantingTreeItemMove(objFertilize);
    }

    /// <summary>
    /// Reuses the box start point, move time and landing offset. The object hides itself when the
    /// tween completes, and overlapping calls restart the same object.
    /// </summary>
    private void PlantingTreeItemMove(GameObject obj) {
        obj.transform.localPosition = m_BoxStartPos;
        obj.SetActive(true);
        Vector3 offset = new Vector3(objInf.transform.localPosition.x - 327f, objInf.transform.localPosition.y - 80, objInf.transform.localPosition.z);
        obj.transform.DOLocalMove(offset, m_BoxMoveTime).OnComplete(() => {
            obj.SetActive(false);
        });
    }

    /// <summary> 播放雪宝宝上面的动画 </summary>
    public void PlaySnowManAnim() {
        // Unlike boxes, the snowman counter has already been increased by PlayerGetSnowMan. Either
        // branch only redraws the label, with or without the flying icon.
        if (is_CanPlaySnowManAnim) {
            StopCoroutine(MoveToSnowManprite());
            StartCoroutine(MoveToSnowManprite());
        } else {
            RefreshSnowManNum();
        }
    }
    /// <summary> 雪宝宝移动动画 </summary>
    private IEnumerator MoveToSnowManprite() {
        // Flies the snowman to the counter's local position. The label refresh and scale pulse
        // wait until the move time has passed, and the guard is released at the end.
        is_CanPlaySnowManAnim = false;
        objSnowMan.transform.localPosition = m_SnowManStartPos;
        objSnowMan.SetActive(true);
        objSnowMan.transform.DOLocalMove(objSnowManCount.transform.localPosition, m_SnowManMoveTime);

        yield return new WaitForSeconds(m_SnowManMoveTime);
        m_SnowManImageScaleAnim.DORewind();
        m_SnowManImageScaleAnim.DOPlay();
        objSnowMan.SetActive(false);
        RefreshSnowManNum();
        is_CanPlaySnowManAnim = true;
    }
    #region 雪宝宝动画相关参数
    public GameObject objSnowManCount;
    public Text textSnowMan;
    public GameObject objSnowMan;
    public Vector3 m_SnowManStartPos;
    public Vector3 m_SnowManEndPos;
    public DOTweenAnimation m_SnowManImageScaleAnim;
    public Image SnowManImage;
    public Sprite snowManSprite;
    #endregion
    #endregion
    #endregion

    #region 受伤道具
    public Text textShieldTips;
    public Image imgHurt;
    public GameObject ObjGoldBox;

    public void onHurt() {
        // Started by name, so StopAllCoroutines from OnClickPause also cancels the fade midway.
        StartCoroutine("doHurt");
    }

    IEnumerator doHurt() {
        imgHurt.gameObject.SetActive(true);
        imgHurt.enabled = true;
        Color fadeOut = imgHurt.color;
        fadeOut.a = 255;
        imgHurt.color = fadeOut;
        for (int i = 0; i < 30; i++) {
            // Alpha moves 20% of the way toward zero each frame for 30 frames, and then the image
            // is hidden.
            fadeOut.a += (0 - fadeOut.a) * 0.2f;
            imgHurt.color = fadeOut;
            yield return null;
        }
        imgHurt.gameObject.SetActive(false);
    }

    public GameObject imgGetShoesTip;
    public DOTweenAnimation m_GetShoesAnim;
    public void GetShoesShowTip() {
        imgGetShoesTip.gameObject.SetActive(true);
        // Rewinding first lets the tip animation replay from the start on every call.
        m_GetShoesAnim.DORewind();
        m_GetShoesAnim.DOPlay();
    }

    #endregion
    private float pauseDuration = 0f;
    /// <summary>
    /// Records the time when the app is suspended. On resume it applies the same guards as
    /// OnClickPause and opens the pause screen, but skips the coroutine stop and video calls.
    /// </summary>
    void OnApplicationPause(bool _isPause) {
        if (_isPause) {
            pauseDuration = Time.realtimeSinceStartup;
        }

        if (!_isPause) {
            // Resumes within half a second of suspending are ignored, so brief interruptions do
            // not pause the run.
            if (Time.realtimeSinceStartup - pauseDuration < 0.5f) {
                return;
            }
            if (is_Guide) return;
            if (Is_Swim_Guide) return;
            if (GuideUI.instance != null
                && GuideUI.instance.gameObject.activeSelf
                && GuideUI.instance.currentGuideGuide == Gesture.Press) return;
            if (!is_PushStartFly) {
                if (Master.gameState == GameState.Running) {
                    GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GameUI", false);
                    MusicManager.self.PauseBackMusic();
                    Master.gameState = GameState.Pause;
                    PauseUI.Show();
                }
            }
        }
    }
}
