/*
 * Drives the in-battle HUD of a timed player-versus-AI fight. It is a pooled panel with a static
 * instance: Show resets the sub-UIs and plays the VS intro, which starts a frame-by-frame
 * countdown, and Hide compares health ratios to show a win or a loss. Directional and confirm
 * input is forwarded to LTUIInterface movement, skill and attack calls. After a level,
 * ShowLevelEndPush decides whether to pause and show a purchase offer, and reports back through a
 * stored one-shot callback. Prop buttons are unlocked by a rewarded video. Enemy strength
 * coefficients are parsed from a network parameter and stored per level through PlayerUtils.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


/// <summary>
/// The static helpers Show, Hide and initBufferPool all dereference instance, so this panel must
/// have woken up at least once before any of them is called.
/// </summary>
public class PKGameRunPanel : IptvPanel
{
    /// <summary>
    /// Assigned in Awake, and each new Awake replaces it.
    /// </summary>
    public static PKGameRunPanel instance;
    public const string c_name = "PKGameRunPanel";
    public static int s_pushItemID = -1;

    /// <summary>
    /// Hidden by init, then scaled in by CountDown once the timer reaches zero.
    /// </summary>
    public Transform timeOutImage;
    /// <summary>
    /// Holds the roll cooldown values last given to SetRollCDTime; the getters return these cached
    /// copies rather than reading rollButton.
    /// </summary>
    public float rollCDTime;
    public float rollCDMaxTime;
    /// <summary>
    /// 开始游戏停留时间
    /// </summary>
    public float fightSoundTime = .5f;

    /// <summary>
    /// VS-2s
    /// </summary>
    public float VSShowTime = 2;
    /// <summary>
    /// VS-1s
    /// </summary>
    public float VSHideTime = 1;
    /// <summary>
    /// 游戏结束时间
    /// </summary>
    public float gameoverTime = .5f;
    /// <summary>
    /// The first wait in ShowWinOrFailed, before the end music plays.
    /// </summary>
    public float koSoundTime = 1.5f;

    /// <summary>
    /// Shown and hidden by ShowVSSprite; winImage and failedImage are switched by ShowWinOrFailed.
    /// </summary>
    public Image VSImage;
    public Image failedImage;
    public Image winImage;
    /// <summary>
    /// How long the time-out image stays at full size before the panel is returned to the pool and
    /// the result panel opens.
    /// </summary>
    [HowinInspectorLabel("时间到持续时间")]
    public float timeOut = 1;
    /// <summary>
    /// Switched off at the start of ShowWinOrFailed so the battle HUD disappears before the result
    /// images appear.
    /// </summary>
    public GameObject root;

    /// <summary>
    /// 骰子
    /// </summary>
    public PKSkillRoll rollButton;

    /// <summary>
    /// 远程怪玩家获得的金币
    /// </summary>
    public GameObject m_objectCoin;

    /// <summary>
    /// Reset to startTime by init and decreased by Time.deltaTime in CountDown, clamped so it never
    /// goes below 0.
    /// </summary>
    public float currentTime;
    /// <summary>
    /// Both blood fields are overwritten as a side effect of each GameWinStatus call.
    /// </summary>
    public float currentPlayerBlood;
    public float currentAIBlood;
    #region 计时器
    public Text countTimeText;
    /// <summary>
    /// The round length in seconds; init copies it into currentTime.
    /// </summary>
    public float startTime = 120;

    /// <summary>
    /// 倒计时放大时间
    /// </summary>
    [HowinInspectorLabel("倒计时放大时间")]
    public float countTextEnlargeTime = .4f;

    /// <summary>
    /// 倒计时缩小时间
    /// </summary>
    [HowinInspectorLabel("倒计时缩小时间")]
    public float countTextShrinkTime = .4f;

    /// <summary>
    /// 倒计时最大大小
    /// </summary>
    [HowinInspectorLabel("倒计时最大大小")]
    public Vector3 countTimeMaxSize = new Vector3(1.2f, 1.2f, 1.2f);

    /// <summary>
    /// 倒计时最终大小
    /// </summary>
    [HowinInspectorLabel("倒计时最终大小")]
    public Vector3 countTimeFinalSize = Vector3.one;

    //最后10秒声效开始执行的时间
    public float aniTime = 11;
    /// <summary>
    /// Captured in Awake because ShowCountSound decrements aniTime during a round; init copies this
    /// value back so every round starts the warning seconds from the same point.
    /// </summary>
    private float m_aniTimeStart;
    #endregion

    #region 战斗力
    /// <summary>
    /// Filled once in Awake. The generic GetComponentsInChildren call skips inactive objects, so
    /// buttons that are inactive at that moment are never polled by OnPressedConfirm.
    /// </summary>
    private PKGameRunSkillButton[] skillButtons;
    #endregion
    #region Buff
    public BuffAdd m_buffAttack;
    /// <summary>
    /// The two buff slot positions are taken from the editor layout in Awake; RefreshBuffPosition
    /// moves a lone active buff into slot 1.
    /// </summary>
    Vector3 m_vec3Buff1;
    public BuffAdd m_buffDefense;
    Vector3 m_vec3Buff2;

    public enum TypeBuff
    {
        Attack,
        Defense
    }
    #endregion
    #region 目标项
    /// <summary>
    /// Set by ShowTargetPanel and cleared by init.
    /// </summary>
    bool m_isTarget = false;
    #endregion
    #region 局外UI 装备、鱼、tip
    public GameRunEquipmentUI m_equipmentUI;
    public GameRunFishUI m_fishUI;
    public GameRunTipsUI m_tipsUI;
    public GameRunPropUI m_propUI;
    public PKGameRunSkillUI m_skillUI;
    public GameRunBossUI m_bossUI;
    public PKEnemyUI m_enemyUI;
    #endregion
    #region 打击感
    public PKGameRunEnergyUI m_energyUI;

    /// <summary>
    /// 翅膀
    /// </summary>
    public GameObject m_objectUI;

    public Image m_iamgeCoin;

    public GameObject m_Score;
    public GameObject m_ScoreContainer;
    #endregion
    #region Combo

    public ComBo m_Combo;

    #endregion
    #region 无尽目标小怪
    public GameObject m_drgaImage;
    /// <summary>
    /// land层血条统一UI
    /// </summary>
    public PKRoleUI m_playeBlood;

    public UINumber m_number;

    public string m_monsterStr;
    public string m_bossStr;
    public string m_countDownStr;

    #endregion
    #region AOTP
    /// <summary>
    /// Read from game data in initSelf each time the panel is reset; getType returns it.
    /// </summary>
    private GameModel m_type;
    #endregion

    private int m = 0;

    /// <summary>
    /// 当前的攻击技能释放完毕后，释放技能的时间间隔（释放技能开始到释放技能结束）
    /// </summary>
    public float delayAttackTime { get { return fightSoundTime + VSShowTime + VSHideTime; } }
    /// <summary>
    /// Not cached: each access asks ModelLevelManager again, so the push rules and the per-level
    /// coefficient keys always use the current level.
    /// </summary>
    public static ModelLevelMessage s_levelMessage { get { return ModelLevelManager.instance.getModelLevelMessage(); } }



    /// <summary>
    /// Runs before Show can call init. It publishes instance first, then records the resting
    /// positions of the buff and prop buttons before any tween or animation moves them, so later
    /// layouts can snap back to these positions.
    /// </summary>
    public void Awake()
    {
        instance = this;
        m_aniTimeStart = aniTime;
        m_vec3Buff1 = m_buffAttack.transform.localPosition;
        m_vec3Buff2 = m_buffDefense.transform.localPosition;
        m_vec3Prop1 = attackPropInfo.button.transform.localPosition;
        m_vec3Prop2 = defendPropInfo.button.transform.localPosition;
        skillButtons = GetComponentsInChildren<PKGameRunSkillButton>();
    }
    /// <summary>
    /// Takes the panel from the UI pool, which activates it and wakes it if needed, then resets it
    /// through init. The order matters because init relies on Awake having filled the captured
    /// fields.
    /// </summary>
    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.init();
    }

    /// <summary>
    /// Does not hide at once. It starts the result sequence on the instance, so the panel must
    /// still be active or Unity will refuse to run the coroutine.
    /// </summary>
    public static void Hide()
    {
        instance.StartCoroutine(instance.ShowWinOrFailed());
    }
    /// <summary>
    /// Result sequence: hide the HUD root, wait koSoundTime, play the end music, wait gameoverTime,
    /// choose an image with GameWinStatus, then wait one more second and return the panel to the
    /// pool. With the defaults this takes 1.5 + 0.5 + 1 = 3 seconds.
    /// </summary>
    IEnumerator ShowWinOrFailed()
    {
        root.SetActive(false);
        yield return new WaitForSeconds(koSoundTime);
        MusicManager.instance.PKend();
        yield return new WaitForSeconds(gameoverTime);
        if (GameWinStatus())
        {
            winImage.gameObject.SetActive(true);
            failedImage.gameObject.SetActive(false);
            MusicManager.instance.PKWinner();
        }
        else
        {
            winImage.gameObject.SetActive(false);
            failedImage.gameObject.SetActive(true);
            MusicManager.instance.PKLose();
        }
        yield return new WaitForSeconds(1f);
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }

    float m_runDistance { get { return DynamicData.RunDistance; } }
    /// <summary>
    /// Looked up again on each access from the stored role ID, so a role change takes effect
    /// without any refresh.
    /// </summary>
    RoleAttr m_roleAttr { get { return RoleManager.instance.getRoleAttr((int)GameDataManager.getVali(G_DataType.update_property_roleId)); } }

    /// <summary>
    /// True while the role's current wing has not reached its maximum level.
    /// </summary>
    public bool isPushWing()
    {
        RoleAttr roleAttr = m_roleAttr;
        WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(roleAttr.wingID);
        return !GameHelper.isMaxLevelTrue(wingConfig);
    }
    public bool isPushEquipment()
    {
        RoleAttr roleAttr = m_roleAttr;
        EquipmentConfig equipmentConfig = EquipmentManage.instance.getEquipmentByItemID(m_roleAttr.weaponID);
        return !GameHelper.isMaxLevelTrue(equipmentConfig);
    }

    public RoleAttr getRoleAttr()
    {
        return m_roleAttr;
    }


    /// <summary>
    /// Found by object name on first use and cached in a static field. Because Unity's overloaded
    /// == treats a destroyed camera as null, a scene reload makes the next access search again.
    /// </summary>
    public static Camera UICamera
    {
        get
        {
            if (_UICamera == null)
            {
                _UICamera = GameObject.Find("UICamera").GetComponent<Camera>();
            }
            return _UICamera;
        }
    }
    private static Camera _UICamera;

    #region 目标
    public void ShowTargetPanel(bool isShow)
    {
        if (isShow)
        {
            m_isTarget = true;
        }
        else
        {
            m_isTarget = false;
        }
    }
    #endregion


    /// <summary>
    /// Both crit getters look up the value for the current role at the level GameHelper reports for
    /// it.
    /// </summary>
    public float getCrit()
    {
        return m_roleAttr.getCritDataByLevel(GameHelper.getLevel(m_roleAttr));
    }
    public float getCritMultiple()
    {
        return m_roleAttr.getCritMutipleByLevel(GameHelper.getLevel(m_roleAttr));
    }
    public GameModel getType()
    {
        return m_type;
    }

    /// <summary>
    /// True only when the stored consecutive-use item ID is -1 and the current level ID is 31.
    /// </summary>
    private bool m_isRunEndless { get { return (int)GameDataManager.getVali(G_DataType.mode_endless_consecutiveUse_currentItemId, false) == -1 && ModelLevelManager.instance.CurLevelID == 31; } }
    /// <summary>
    /// Setting true stores 0 and reading 0 gives true, so a missing key counts as the first run.
    /// </summary>
    private bool m_isFirst
    {
        get { return PlayerUtils.GetInt("game_run_ui_isfirestrunendless", 0) == 0; }
        set { PlayerUtils.Save("game_run_ui_isfirestrunendless", value == true ? 0 : 1); }
    }

    /// <summary>
    /// The wing UI and the moving-role object are always shown or hidden together.
    /// </summary>
    void setObjectUI(bool isActive)
    {
        m_objectUI.SetActive(isActive);
        m_objectMoveRole.SetActive(isActive);
    }


    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    #region 置于对象池中
    /// <summary>
    /// Prepares pools before a battle, and does nothing outside a game. It shows the panel so that
    /// instance exists, hides it again, and gathers the skill types of the role's skills plus one
    /// pet skill for initCacheSkill. It then prewarms 50 score bubbles, 50 of each coin effect and
    /// 20 crit labels.
    /// </summary>
    public static void initBufferPool()
    {
        if (!GameHelper.isGame) return;
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.gameObject.SetActive(false);
        List<int> listIDs = new List<int>();
        //技能
        RoleAttr _roleAttr = RoleManager.instance.getRoleAttr((int)GameDataManager.getVali(G_DataType.update_property_roleId));
        for (int i = 0; i < _roleAttr.skillInfoIds.Count; i++)
        {
            int skillID = SkillManager.instance.getSkillAttrsBySkillID(_roleAttr.skillInfoIds[i]).skillType;
            listIDs.Add(skillID);
        }
        int modeEndlessIndex = (int)GameDataManager.getVali(G_DataType.mode_endless_currentPetIndex);
        // An index of -1 means the role's push pet supplies the extra skill. Otherwise the pet
        // item ID is the index plus 31, so index 2 looks up pet 33.
        if (modeEndlessIndex == -1)
        {
            int pushPetID = _roleAttr.getPushPetID();
            PetAnimalConfigs petAnimalConfigs = PetManger.instance.getPetAttrsByItemID(pushPetID);
            SkillConfig skillConfig = SkillManager.instance.getSkillAttrsBySkillID(petAnimalConfigs.skillID);
            listIDs.Add(skillConfig.skillType);
        }
        else
        {
            PetAnimalConfigs petAnimalConfigs = PetManger.instance.getPetAttrsByItemID(modeEndlessIndex + 31);
            SkillConfig skillConfig = SkillManager.instance.getSkillAttrsBySkillID(petAnimalConfigs.skillID);
            listIDs.Add(skillConfig.skillType);
        }
        LTUIInterface.instance.mInf.initCacheSkill(listIDs);
        GameHelper.initPoor(instance.m_Score, 50);
        //金币出现
        GameHelper.initPoor(instance.m_tipsUI.m_runCoinEffect.gameObject, 50);
        GameHelper.initPoor(instance.m_tipsUI.m_runCoin.gameObject, 50);
        GameHelper.initPoor(instance.m_tipsUI.m_crit.gameObject, 20);
    }

    /// <summary>
    /// True for the first challenge, when PKGameTimes is 0 or 1 (or lower).
    /// </summary>
    public bool IsTutorialChallenge()
    {
        if (ChallengeManager.PKGameTimes <= 1) return true;
        return false;
    }
    #endregion


    /// <summary>
    /// Passes progress and add to the matching buff widget; each enum value has its own case.
    /// </summary>
    public void ShowBuff(TypeBuff type, float progress, float add)
    {
        switch (type)
        {
            case TypeBuff.Attack:
                m_buffAttack.init(progress, add);
                break;
            case TypeBuff.Defense:
                m_buffDefense.init(progress, add);
                break;
        }
    }

    /// <summary>
    /// With both buffs active they take their original slots. With exactly one active, that buff
    /// moves to slot 1 so there is no gap. With neither active, nothing moves.
    /// </summary>
    void RefreshBuffPosition()
    {
        if (m_buffAttack.isActiveAndEnabled && m_buffDefense.isActiveAndEnabled)
        {
            m_buffAttack.transform.localPosition = m_vec3Buff1;
            m_buffDefense.transform.localPosition = m_vec3Buff2;
        }
        else if (m_buffAttack.isActiveAndEnabled != m_buffDefense.isActiveAndEnabled)
        {
            if (m_buffDefense.isActiveAndEnabled)
            {
                m_buffDefense.transform.localPosition = m_vec3Buff1;
            }
            else
            {
                m_buffAttack.transform.localPosition = m_vec3Buff1;
            }
        }
    }

    /// <summary>
    /// Plays the fight music, waits VSShowTime, shows the VS image for VSHideTime, then starts
    /// CountDown. With the defaults the timer starts 2 + 1 = 3 seconds after init.
    /// </summary>
    IEnumerator ShowVSSprite()//startGame
    {
        MusicManager.instance.PKFighting();
        yield return new WaitForSeconds(VSShowTime);
        VSImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(VSHideTime);
        VSImage.gameObject.SetActive(false);
        StartCoroutine(CountDown());
    }

    /// <summary>
    /// initSelf resets the sub-UIs first. ShowVSSprite returns at its first wait, so the timer
    /// fields set below are ready long before CountDown reads them.
    /// </summary>
    public void init()
    {
        initSelf();
        StartCoroutine(ShowVSSprite());
        currentTime = startTime;
        aniTime = m_aniTimeStart;
        m_isTarget = false;
        // Left blank until CountDown writes the first whole second.
        countTimeText.text = "";
        countTimeText.gameObject.SetActive(true);
        timeOutImage.gameObject.SetActive(false);
        Refresh();
        m_enemyUI.UpdateAIBlood(false);

    }
    /// <summary>
    /// isChange is passed to the energy UI: true from init, false from initExceptTarget. Stopping
    /// the switch coroutine by its string name works because SwitchPropButtons starts it by name.
    /// </summary>
    void initSelf(bool isChange = true)
    {
        m_type = (GameModel)GameDataManager.getVali(G_DataType.update_property_gameModel);
        m_buffAttack.gameObject.SetActive(false);
        m_buffDefense.gameObject.SetActive(false);
        m_teachUI.init();
        setObjectUI(true);
        m_skillUI.init();
        m_enemyUI.init();
        m_energyUI.init(isChange);
        m_Combo.gameObject.SetActive(false);
        m_pushUI.init();
        StopCoroutine("SwitchPropButtonsCoroutine");
        propButtons.SetActive(false);
        // Allows exactly one prop switch per round, and ResetPropInfo makes every prop usable
        // again.
        isSwitchProp = true;
        ResetPropInfo();
    }
    /// <summary>
    /// Resets the sub-UIs and health bars without touching the timer, the VS intro or the target
    /// flag.
    /// </summary>
    public void initExceptTarget()
    {
        initSelf(false);
        Refresh();
    }

    public void Refresh()
    {
        RefreshBloods(0);
    }
    /// <summary>
    /// Re-inits the player bar with the current role's small logo and the challenge nickname.
    /// number &gt; 0 is passed to UpdateBlood, so Refresh, which passes 0, always sends false.
    /// </summary>
    void RefreshBloods(int number = 0)
    {
        RoleAttr _roleAttr = RoleManager.instance.getRoleAttr((int)GameDataManager.getVali(G_DataType.update_property_roleId));
        m_playeBlood.InitGame(_roleAttr.smallLogo, ChallengeManager.NickName);
        m_playeBlood.UpdateBlood(number > 0);
    }

    /// <summary>
    /// The active state of the pause object gates both OnClose and Pause.
    /// </summary>
    public void SetStatePause(bool isCouldPause)
    {
        m_objectPause.SetActive(isCouldPause);
    }
    #region 结算推送
    /// <summary>
    /// Encouragement levels always push. Otherwise the current level ID must exactly match an entry
    /// of the comma-separated server list; for example "3,7,12" pushes on level 7. An empty or null
    /// list never pushes, and the match is a string match, so "07" would not match level 7.
    /// </summary>
    [HideInInspector]
    public bool m_isPushItem
    {
        get
        {
            ModelLevelMessage levelMessage = s_levelMessage;
            if (levelMessage.isEncouragement)//第一次通过的激励关卡 必须弹
                return true;
            string strLevelsID = DataController.instance.GameEndPush();
            if (string.IsNullOrEmpty(strLevelsID))
                return false;
            string[] strLevelIDs = strLevelsID.Split(',');
            for (int i = 0; i < strLevelIDs.Length; i++)
            {
                if (strLevelIDs[i] == levelMessage.levelID.ToString())
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Resumes the game, then reports true to the stored callback once and clears it, so a second
    /// close does nothing.
    /// </summary>
    void callback_endPush(bool isOK)
    {
        LTUIInterface.instance.ResumeGame();
        if (m_callbackEndPush != null)
        {
            m_callbackEndPush(true);
            m_callbackEndPush = null;
        }
    }

    /// <summary>
    /// Stores the callback for callback_endPush. When a push applies, a preset
    /// GameRunUI.s_pushItemID selects the local offer and -1 selects the randomized server offer.
    /// When no push applies, the callback is answered false at once.
    /// </summary>
    public void ShowLevelEndPush(CallBack_Void_B callback)
    {
        m_callbackEndPush = callback;
        HowinLog.Error("m_isPushItem", m_isPushItem);
        if (m_isPushItem)
        {
            if (GameRunUI.s_pushItemID != -1)
            {
                PushLocal();
            }
            else
            {
                PushServer();
            }
        }
        else
        {
            if (m_callbackEndPush != null)
            {
                m_callbackEndPush(false);
                m_callbackEndPush = null;
            }
        }
    }
    /// <summary>
    /// Builds two pools: upgradeable data offers (role, equipment, wing, pet and gold skin) and
    /// package windows for items 120 to 123 that are not owned. It then shows one random entry
    /// after pausing the game.
    /// </summary>
    void PushServer()//服务器推送
    {
        List<IPayData> listDatas = new List<IPayData>();
        RoleAttr roleInfo = m_roleAttr;
        if (!GameHelper.isMaxLevelTrue(roleInfo))
        {
            listDatas.Add(roleInfo);
        }

        //equip
        int tempLevel = (roleInfo.getCurWeaponItemID() - roleInfo.weaponID) < 2 ? roleInfo.getCurWeaponItemID() - roleInfo.weaponID + 1 : 3;
        // The weapon step offered depends on d, the current weapon ID minus the base weaponID: if
        // d < 2, tempLevel is d + 1, otherwise 3, and the ID offered is weaponID + tempLevel - 1.
        // For base 100 and current 101 the offer is 101; for current 105 it is 102.
        EquipmentConfig equipmentConfig = EquipmentManage.instance.getEquipmentByItemID(roleInfo.weaponID + tempLevel - 1);
        if (!GameHelper.isMaxLevelTrue(equipmentConfig))
        {
            listDatas.Add(equipmentConfig);
        }

        //wing
        WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(roleInfo.wingID);
        if (!GameHelper.isMaxLevelTrue(wingConfig))
        {
            listDatas.Add(wingConfig);
        }

        //pet
        IPayData petConfig = GameHelper.getDataCurrent(PetManger.instance);
        // With no current pet, every pet available to unlock is offered; a current pet is offered
        // while it is not owned or not at maximum level.
        if (petConfig == null)
        {
            listDatas.AddRange(GameHelper.getListAvailableUnlock(PetManger.instance));
        }
        else if (!petConfig.isGet() || !GameHelper.isMaxLevelTrue(petConfig))
        {
            listDatas.Add(petConfig);
        }

        //skin
        GoldenSkinConfig goldenSkinConfig = GoldenSkinManger.instance.getSkinbyShowIndex(roleInfo.showIndex);
        // The skin is offered only when the global gold-skin flag is on.
        if (!GameHelper.isMaxLevelTrue(goldenSkinConfig) && GoldenSkinManger.s_isShowGoldSkin)
        {
            listDatas.Add(goldenSkinConfig);
        }


        #region 特殊item推送
        // Each closure opens a package window that reports back through callback_endPush.
        List<CallBack_Void> listCallbacks = new List<CallBack_Void>();

        if (!GameHelper.getDataByItemID(PackageManager.instance, 120).isGet())
        {
            listCallbacks.Add(() => {
                UIPackageRole.Show(PayPosCustom.NULL, callback_endPush);
            });
        }
        if (!GameHelper.getDataByItemID(PackageManager.instance, 121).isGet())
        {
            listCallbacks.Add(() => {
                UIPackageWing.Show(PayPosCustom.NULL, callback_endPush);
            });
        }
        if (!GameHelper.getDataByItemID(PackageManager.instance, 122).isGet())
        {
            listCallbacks.Add(() => {
                UIPackagePet.Show(PayPosCustom.NULL, callback_endPush);
            });
        }
        if (!GameHelper.getDataByItemID(PackageManager.instance, 123).isGet())
        {
            listCallbacks.Add(() => {
                UIPackageCompanion.Show(PayPosCustom.NULL, callback_endPush);
            });
        }
        #endregion



        // A coin flip sets the priority: this branch prefers data offers and falls back to
        // packages, and the else branch does the reverse. Random.Range with int arguments excludes
        // the maximum, so each index is valid. Nothing shows if both pools are empty or if
        // PauseGame returns false.
        if (Random.Range(0f, 1f) < 0.5f)
        {
            if (listDatas.Count > 0)
            {
                if (LTUIInterface.instance.PauseGame())
                {
                    UIGameEndBuy.Show(listDatas[Random.Range(0, listDatas.Count)], callback_endPush);
                }
            }
            else if (listCallbacks.Count > 0)
            {
                if (LTUIInterface.instance.PauseGame())
                {
                    listCallbacks[Random.Range(0, listCallbacks.Count)]();
                }
            }
        }
        else
        {
            if (listCallbacks.Count > 0)
            {
                if (LTUIInterface.instance.PauseGame())
                {
                    listCallbacks[Random.Range(0, listCallbacks.Count)]();
                }
            }
            else if (listDatas.Count > 0)
            {
                if (LTUIInterface.instance.PauseGame())
                {
                    UIGameEndBuy.Show(listDatas[Random.Range(0, listDatas.Count)], callback_endPush);
                }
            }
        }
    }
    /// <summary>
    /// Maps the preset item's tag (role, pet, wing or equipment) to the manager that returns its
    /// pay data, then shows a single buy window once the game pauses.
    /// </summary>
    void PushLocal()//本地推送
    {
        Item newItem = ItemManager.instance.GetItem(GameRunUI.s_pushItemID);
        IPayData payData = null;
        switch (newItem.tag)
        {
            case "role":
                payData = RoleManager.instance.getRoleAttr(GameRunUI.s_pushItemID);
                break;
            case "pet":
                payData = PetManger.instance.getPetAttrsByItemID(GameRunUI.s_pushItemID);
                break;
            case "wing":
                payData = WingManger.instance.getWingAttrsByItemID(GameRunUI.s_pushItemID);
                break;
            case "equipment":
                payData = EquipmentManage.instance.getEquipmentByItemID(GameRunUI.s_pushItemID);
                break;

        }
        if (LTUIInterface.instance.PauseGame())
        {
            UIGameEndBuy.Show(payData, callback_endPush);
        }
    }
    #endregion

    /// <summary>
    /// Cancel is routed to OnClose, which opens the pause menu only when the pause button is active
    /// in the hierarchy and PauseGame succeeds.
    /// </summary>
    public override void Cancel()
    {
        OnClose();
    }
    public void OnClose()
    {
        if (!m_objectPause.activeInHierarchy) return;
        if (LTUIInterface.instance.PauseGame())
        {
            PauseUI.Show();
        }
    }
    /// <summary>
    /// Checks activeSelf and not activeInHierarchy. It hides the pause button before the callback
    /// runs, so pausing cannot be triggered again until the button is shown.
    /// </summary>
    public void Pause(CallBack_Void callback)
    {
        if (m_objectPause.activeSelf)
        {
            if (LTUIInterface.instance.PauseGame())
            {
                SetStatePause(false);
                callback();
            }
        }
    }
    #region GameAction
    /// <summary>
    /// This four-argument overload only writes a log line; the int overload below drives the combo
    /// widget.
    /// </summary>
    public void ShowCombo(ComboType type, RewardType rewardType, int comboTime, int num)
    {
        HowinLog.Error("GameRunUI   ComboType:" + type + " RewardType: " + rewardType + " comboTime: " + comboTime + "num: " + num);
    }
    #endregion




    #region COMBO
    public void ShowCombo(int comboTime)
    {
        m_Combo.init(comboTime);
    }
    /// <summary>
    /// Reports the longest duration the combo widget can run.
    /// </summary>
    public float getComboTime()
    {
        return m_Combo.getDurationMax();
    }
    #endregion


    /// <summary>
    /// Logs the hit and re-inits the player bar; a positive life makes RefreshBloods pass true.
    /// </summary>
    public void OnPlayerHurt(int tcurLife)
    {
        HowinLog.Log("OnPlayerHurt  curlife: " + tcurLife);
        RefreshBloods(tcurLife);
    }

    #region 新加场景上道具

    public void HideProp(bool hdie = true)
    {
        HowinLog.Log("HideProp hide " + hdie);
    }
    public void CreateClick(Vector3 createPosition, int id, float time)
    {
        HowinLog.Log("CreateClick ");
    }

    public void ClickTheItem(int id)
    {
        HowinLog.Log("ClickTheItem");
    }
    #endregion
    #region 无尽流模式
    public void showEndlessTargetRed(int num)
    {
        HowinLog.Log("showEndlessTargetRed");
    }

    public void syncEndlessRed()
    {
        HowinLog.Log("syncEndlessRed");
    }

    public void ShowUsePetSkill()
    {
        HowinLog.Log("ShowUsePetSkill");

    }

    public void showUIPoint(int point)
    {
        HowinLog.Log("showUIPoint");
    }

    public void showEndlessTargetCalls(int num)
    {
        HowinLog.Log("showEndlessTargetCalls " + num);
    }
    public void ShowEndlessTarget()
    {
        HowinLog.Log("ShowEndlessTarget");
    }

    #endregion
    #region 新UI
    public void ShowBrokenSmoke(Vector3 objPosition)
    {
        HowinLog.Log("ShowBrokenSmoke");
    }
    public void SetSkillBtnvisiable(bool visiable)
    {
        HowinLog.Log("SetSkillBtnvisiable");
    }

    public void SetBufferBtnVisiable(bool visiable)
    {
        HowinLog.Log("SetBufferBtnVisiable");

    }

    public void PlayBoxAni()
    {
        HowinLog.Error("PlayBoxAni");

    }

    /// <summary>
    /// Hides the combo widget without resetting it; ShowCombo re-inits it.
    /// </summary>
    public void HideCombo()
    {
        m_Combo.gameObject.SetActive(false);
    }

    public static int getPassiveSkillID()
    {
        return -1;
    }

    /// <summary>
    /// Below a stored index of 70 (default 2), returns nine values (two 3s, two 2s, five 1s) mixed
    /// by five random pair swaps, where a swap may pick the same index twice. At 70 or more it
    /// returns null, which callers must handle.
    /// </summary>
    public int[] fromUI_getDropCalls()
    {
        int[] listID;
        int count = GameDataManager.getVali(G_DataType.mode_endless_consecutiveUse_index, 2);
        if (count < 70)
        {
            listID = new int[] { 3, 3, 2, 2, 1, 1, 1, 1, 1, };
            for (int i = 0; i < 5; i++)
            {
                int index1 = UnityEngine.Random.Range(0, listID.Length);
                int index2 = UnityEngine.Random.Range(0, listID.Length);
                int temp = listID[index1];
                listID[index1] = listID[index2];
                listID[index2] = temp;
            }
        }
        else
        {
            listID = null;
        }
        return listID;
    }

    /// <summary>
    /// Spawns a score bubble that drifts toward the role: move is +1 when the monster is to the
    /// right of the role, otherwise -1. monsterPos is converted as a screen point through
    /// GameRunUI.UICamera, and the bubble returns itself to the m_Score pool when its animation
    /// ends.
    /// </summary>
    public void MonsterFlyToBlood(Vector3 monsterPos, int value, Vector3 rolePos)
    {
        GameObject go = GameHelper.InstantiateObject(m_Score);
        go.transform.SetParent(m_ScoreContainer.transform);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        int move = monsterPos.x > rolePos.x ? 1 : -1;

        Vector3 vec3 = GameRunUI.UICamera.ScreenToWorldPoint(monsterPos);
        go.transform.position = vec3;
        Bubble b = go.transform.GetComponent<Bubble>();
        b.SetNumber(value.ToString(), Color.white, vec3, move, () => { GameHelper.DestroyObject(go, m_Score); });
    }
    #endregion



    public void ShowMisssionSucessTip(CallBack_Void callBack)
    {
    }

    /// <summary>
    /// Runs the finish callback once and clears it, so repeated calls do nothing.
    /// </summary>
    public void ivoke_missionSuccess()
    {
        if (m_callBackFinish != null)
        {
            m_callBackFinish();
            m_callBackFinish = null;
        }
    }

    /// <summary>
    /// Plays the hurt sound and updates the bar with an alive flag. The red screen flash appears
    /// only when the life passed in is above 100.
    /// </summary>
    public void OnPlayerDropBlood(int tcurLife)
    {
        MusicManager.instance.PlayHurt();
        m_playeBlood.UpdateBlood(tcurLife > 0);
        if (tcurLife > 100)
        {
            m_tipsUI.ShowRedImage();
        }
    }
    /// <summary>
    /// Same as the player version but for the AI bar, without a red flash.
    /// </summary>
    public void OnAIDropBlood(int _curLife)
    {
        MusicManager.instance.PlayHurt();
        m_enemyUI.UpdateAIBlood(_curLife > 0);
    }

    /// <summary>
    /// Shows the number widget and sets its text. At exactly 30 the number shows without its
    /// DOTween animation; from 29 down to 1 the animation restarts on each call; at 0 or below the
    /// widget is hidden.
    /// </summary>
    public void ShowCountDown(int time)
    {
        HowinLog.Log("time", time);
        if (!m_number.gameObject.activeSelf)
        {
            m_number.gameObject.SetActive(true);
        }
        m_number.init(time.ToString(), null);
        if (time == 30)
        {
        }
        else if (time <= 30 && time > 0)
        {
            m_number.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
        }
        else if (time <= 0)
        {
            m_number.gameObject.SetActive(false);
        }
    }

    public void PauseCountDown()
    {
        isCountDown = false;
    }
    public void ContinueCountDown()
    {
        isCountDown = true;
    }
    /// <summary>
    /// A bool starts false and init does not set it, so after the VS intro the timer waits until
    /// ContinueCountDown is called.
    /// </summary>
    bool isCountDown;
    /// <summary>
    /// Subtracts deltaTime once per frame while isCountDown is true; while paused it yields frame
    /// by frame without using up time. When the time reaches zero it swaps the text for the
    /// time-out image and runs a tween chain, then returns the panel to the pool and opens the
    /// result panel.
    /// </summary>
    IEnumerator CountDown()
    {
        while (currentTime > 0)
        {
            while (!isCountDown)
            {
                // Yielding any non-YieldInstruction value resumes the coroutine on the next frame.
                yield return 1;
            }
            currentTime -= Time.deltaTime;
            if (currentTime < 0)
            {
                currentTime = 0;
            }
            // The cast truncates, so 9.7 seconds shows as "9".
            countTimeText.text = ((int)currentTime).ToString();
            ShowCountSound(currentTime);
            yield return 1;
        }
        countTimeText.text = "时间到!";
        countTimeText.gameObject.SetActive(false);
        timeOutImage.gameObject.SetActive(true);
        timeOutImage.localScale = Vector3.zero;
        // The image scales 0 to 1.2 in 0.2 s, then back to 1 in 0.2 s. The third tween keeps scale
        // 1 and only serves as a timeOut-second delay before closing.
        timeOutImage.DOScale(new Vector3(1.2f, 1.2f, 1.2f), .2f).OnComplete(() =>
        {
            timeOutImage.DOScale(Vector3.one, .2f).OnComplete(() =>
            {
                timeOutImage.DOScale(Vector3.one, timeOut).OnComplete(() =>
                {
                    GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
                    PKResultPanel.Show();

                });
            });
        });
    }

    /// <summary>
    /// Fires once the time is at or below aniTime, then lowers aniTime by one, so each last whole
    /// second triggers once. With aniTime 11, a time of 10.98 fires and sets 10, and the next
    /// trigger comes at about 10.0. Once aniTime drops below 0 the effect stops.
    /// </summary>
    void ShowCountSound(float _time)
    {
        if (_time - aniTime < .0001f)
        {
            aniTime--;
            if (aniTime < 0)
                return;
            // The text is turned red and pulses up to countTimeMaxSize and back to
            // countTimeFinalSize, with the time-end sound.
            countTimeText.GetComponent<Gradient>().topColor = Color.red;
            countTimeText.transform.DOScale(countTimeMaxSize, countTextEnlargeTime).OnComplete(() =>
            {
                countTimeText.transform.DOScale(countTimeFinalSize, countTextShrinkTime);
            });
            MusicManager.instance.PKTimeEnd();
        }
    }

    /// <summary>
    /// Compares remaining health as fractions of each side's maximum, and ties count as a loss. For
    /// example, a player at 40/100 = 0.4 against an AI at 80/200 = 0.4 loses. The current bloods
    /// are also stored in the public fields.
    /// </summary>
    public bool GameWinStatus()
    {
        currentPlayerBlood = GameDataManager.getVali(G_DataType.mode_pk_playerCurHP);
        float playerMaxBlood = GameDataManager.getVali(G_DataType.mode_pk_playerMaxHP);
        currentAIBlood = DataSaveManger.instance.GetVal(GameData_Type.PK_AIBlood);
        float aiMaxBlood = DataSaveManger.instance.GetVal(GameData_Type.PK_AIMaxBlood);
        float playerBlood = currentPlayerBlood * 1.0f / playerMaxBlood;
        float aiBlood = currentAIBlood * 1.0f / aiMaxBlood;
        if (aiBlood >= playerBlood)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Caches both values for the getters and pushes them into the roll button, with the maximum as
    /// its cooldown length and the current value as its timer.
    /// </summary>
    public void SetRollCDTime(float _currentCdTime, float _maxCDTime)
    {
        rollCDTime = _currentCdTime;
        rollCDMaxTime = _maxCDTime;
        rollButton.CDTime = _maxCDTime;
        rollButton.m_time = _currentCdTime;
    }

    public float GetRollCDTime()
    {
        return rollCDTime;
    }

    public float GetRollMaxCDTime()
    {
        return rollCDMaxTime;
    }

    #region 道具
    /// <summary>
    /// {0} is filled with the prop type, "+" and its amount; for example, an attack prop of 10
    /// gives "Attack+10". The health prop adds "%".
    /// </summary>
    public string videoText = "观看视频即可获得{0}效果\n是否观看视频";
    /// <summary>
    /// 道具按钮
    /// </summary>
    public GameObject propButtons;
    /// <summary>
    /// 攻击道具
    /// </summary>
    public UIPropInfo attackPropInfo;
    /// <summary>
    /// 防御道具
    /// </summary>
    public UIPropInfo defendPropInfo;
    /// <summary>
    /// 血包道具
    /// </summary>
    public UIPropInfo hpPropInfo;
    /// <summary>
    /// 道具切换动画组件
    /// </summary>
    private Animation propsAni;
    /// <summary>
    /// 道具切换动画状态
    /// </summary>
    private AnimationState propsAniState;
    /// <summary>
    /// Set true by initSelf and cleared by the first SwitchPropButtons call, so the buttons switch
    /// at most once per round.
    /// </summary>
    private bool isSwitchProp;
    //道具按钮运动记录位置
    Vector3 m_vec3Prop1;
    /// <summary>
    /// The slot positions are captured from the attack and defend buttons in Awake and reused by
    /// both layouts.
    /// </summary>
    Vector3 m_vec3Prop2;

    /// <summary>
    /// Remembers which prop the pending video is for, so OnVideoSuccess applies the right one.
    /// </summary>
    UIPropInfo curPropInfo;
    /// <summary>
    /// Caches the Animation and the state of its default clip on first use, then plays the clip
    /// forward from the start. The first layout puts attack in slot 1 and defend in slot 2, with
    /// health hidden.
    /// </summary>
    public void ShowPropButtons()
    {
        propButtons.SetActive(true);
        if (propsAni == null)
        {
            propsAni = propButtons.GetComponent<Animation>();
            propsAniState = propsAni[propsAni.clip.name];
        }
        propsAniState.speed = 1;
        propsAni[propsAniState.name].time = 0;
        propsAni.Play(propsAniState.name);

        attackPropInfo.button.SetActive(true);
        attackPropInfo.button.transform.localPosition = m_vec3Prop1;
        defendPropInfo.button.SetActive(true);
        defendPropInfo.button.transform.localPosition = m_vec3Prop2;
        hpPropInfo.button.SetActive(false);
    }

    /// <summary>
    /// 切换道具按钮显示
    /// </summary>
    public void SwitchPropButtons()
    {
        // Rewinds the show animation by playing it backward from its end (speed -1). After that
        // length, the coroutine plays it forward again with the second layout. It is started by
        // name so initSelf can stop it.
        if (propsAni != null && isSwitchProp)
        {
            isSwitchProp = false;
            //退回动画初始状态
            propsAniState.speed = -1;
            propsAni[propsAniState.name].time = propsAniState.length;
            propsAni.Play(propsAniState.name);

            StartCoroutine("SwitchPropButtonsCoroutine", propsAniState.length);
        }

    }

    /// <summary>
    /// Second layout: health takes slot 1, attack takes slot 2 unless it has been used, and defend
    /// is hidden.
    /// </summary>
    IEnumerator SwitchPropButtonsCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        propsAniState.speed = 1;
        propsAni[propsAniState.name].time = 0;
        propsAni.Play(propsAniState.name);

        hpPropInfo.button.SetActive(true);
        hpPropInfo.button.transform.localPosition=m_vec3Prop1;
        if (!attackPropInfo.isUsed)
        {
            attackPropInfo.button.SetActive(true);
            attackPropInfo.button.transform.localPosition = m_vec3Prop2;
        }
        else
        {
            attackPropInfo.button.SetActive(false);
        }
        defendPropInfo.button.SetActive(false);
    }
    /// <summary>
    /// 点击攻击道具
    /// </summary>
    public void OnClickPropAttack()
    {
        // Clicks are ignored before ShowPropButtons has cached the animation and while it is
        // playing, so a prop cannot be picked mid-switch.
        if (propsAni != null && !propsAni.isPlaying)
        {
            if (!attackPropInfo.isUsed)
            {
                curPropInfo = attackPropInfo;
                UIVideoProp.Show(string.Format(videoText, curPropInfo.type.ToString() + "+" + curPropInfo.num), OnVideoSuccess);
            }
            else
            {
                UIManager.instance.showAlertTip("道具已使用");
            }

        }
    }
    /// <summary>
    /// 点击防御道具
    /// </summary>
    public void OnClickPropDefend()
    {
        if (propsAni != null && !propsAni.isPlaying)
        {
            if (!defendPropInfo.isUsed)
            {
                curPropInfo = defendPropInfo;
                UIVideoProp.Show(string.Format(videoText, curPropInfo.type.ToString() + "+" + curPropInfo.num), OnVideoSuccess);
            }
            else
            {
                UIManager.instance.showAlertTip("道具已使用");
            }
        }
    }
    /// <summary>
    /// 点击血包道具
    /// </summary>
    public void OnClickPropHp()
    {
        if (propsAni != null && !propsAni.isPlaying)
        {
            if (!hpPropInfo.isUsed)
            {
                curPropInfo = hpPropInfo;
                UIVideoProp.Show(string.Format(videoText, curPropInfo.type.ToString() + "+" + curPropInfo.num + "%"), OnVideoSuccess);
            }
            else
            {
                UIManager.instance.showAlertTip("道具已使用");
            }
        }
    }
    /// <summary>
    /// Marks the chosen prop used before applying it, so the button reports it as used from then
    /// on.
    /// </summary>
    void OnVideoSuccess()
    {
        curPropInfo.isUsed = true;
        LTUIInterface.instance.mInf.UseProp(curPropInfo);
    }

    /// <summary>
    /// Called from initSelf so each round starts with every prop available.
    /// </summary>
    void ResetPropInfo()
    {
        attackPropInfo.isUsed = false;
        defendPropInfo.isUsed = false;
        hpPropInfo.isUsed = false;
    }
    #endregion


    /// <summary>
    /// Subscribes to upgrade events while enabled; OnDisable removes the same handler, so the
    /// subscription never outlives the active panel.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevel);
        s_isRunFirst = true;
    }

    /// <summary>
    /// Persisted through PlayerUtils, with true stored as 1; OnEnable sets it true each time the
    /// panel is enabled.
    /// </summary>
    public static bool s_isRunFirst
    {
        get { return PlayerUtils.GetInt("Game_run_ui_first", 0) == 1; }
        set { PlayerUtils.Save("Game_run_ui_first", value == false ? 0 : 1); }
    }


    public void OnDestroy()
    {
    }



    public override void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevel);
    }


    /// <summary>
    /// Press and hold both move the player; returning true marks the press as handled.
    /// </summary>
    public override bool OnPressedLeft()
    {
        LTUIInterface.instance.MoveToLeft();
        return true;
    }

    public override void OnHoldLeft()
    {
        LTUIInterface.instance.MoveToLeft();
    }

    public override bool OnPressedRight()
    {
        LTUIInterface.instance.MoveToRight();
        return true;
    }

    public override void OnHoldRight()
    {
        LTUIInterface.instance.MoveToRight();
    }

    /// <summary>
    /// Confirm goes first to the energy UI, then to the first skill button that accepts it. If
    /// neither handles it, a basic attack is released. The method always reports the press as
    /// handled.
    /// </summary>
    public override bool OnPressedConfirm()
    {
        if (m_energyUI.OnIptvEnergy())
            return true;
        int i = 0;
        for (; i < skillButtons.Length; i++)
            if (skillButtons[i].OnIptvSkill())
                break;
        if (i == skillButtons.Length) LTUIInterface.instance.ReleaseAttackSkill();
        return true;
    }

    public override void OnHoldConfirm()
    {
        LTUIInterface.instance.ReleaseAttackSkill();
    }

    /// <summary>
    /// Acts only while the UI pool is in the "GAME" state. An upgrade of the current role refreshes
    /// the bars. Wing, equipment and skin upgrades save and broadcast a data change; a pet upgrade
    /// counts only for the pushed pet, which becomes current and gets a pet-level event. Other tags
    /// are ignored.
    /// </summary>
    public void onLevel(object sender, GameEvent evt)
    {
        if (!GameHelper.isPoorState(UIManager.instance, "GAME")) return;
        ItemUpgradeEvent gameEvent = (ItemUpgradeEvent)evt;
        Item item = ItemManager.instance.GetItem(gameEvent.itemId);
        if (item.itemId == m_roleAttr.itemID) RefreshBloods();

        HowinLog.Error("item.tag", item.tag);
        switch (item.tag)
        {
            case "wing":
                DataController.instance.SaveGameData(false);
                GameEventDispatcher.dispatcherEvent(this, new GameDataChangeEvent());
                return;
            case "equipment":
                DataController.instance.SaveGameData(false);
                GameEventDispatcher.dispatcherEvent(this, new GameDataChangeEvent());
                return;
            case "pet":
                if (m_pushUI.getPushPet().Iitem.itemId != item.itemId) return;
                PetManger.instance.setCurPetItemID(item.itemId);
                DataController.instance.SaveGameData(false);
                GameEventDispatcher.dispatcherEvent(this, new PetLevelUpEvent());
                return;
            case "role":
                // Role upgrades go through only for the active role and fall through to the shared
                // save and broadcast after the switch.
                if (RoleManager.instance.curRoleID != item.itemId) return;//这一段代码是当前角色时 不会出现推送有问题
                break;
            case "skin":
                DataController.instance.SaveGameData(false);
                GameEventDispatcher.dispatcherEvent(this, new GameDataChangeEvent());
                return;
            default:
                return;
        }

        DataController.instance.SaveGameData(false);
        GameEventDispatcher.dispatcherEvent(this, new GameDataChangeEvent());
    }


    #region 宠物

    #region 宠物接力
    /// <summary>
    /// Its active state decides whether OnClose and Pause may pause the game.
    /// </summary>
    public GameObject m_objectPause;
    public List<GameObject> m_listObjectOther;
    public Animator m_animatorPet;
    public GameObject m_moveImage;
    public PKGameRunTeachingUI m_teachUI;
    public GameRunPush m_pushUI;
    CallBack_Void m_callBackFinish;
    public GameObject m_objectMoveRole;
    CallBack_Void_B m_callbackEndPush;
    /// <summary>
    /// Stored by game_showPetRelay and invoked by callback_petRelay without being cleared, so each
    /// call runs it again.
    /// </summary>
    CallBack_Void m_callback;

    /// <summary>
    /// Activates the pet animator and restarts it; callback_petRelay runs the stored callback and
    /// callback_petRelay1 hides the animator.
    /// </summary>
    public void game_showPetRelay(CallBack_Void callback)
    {
        m_callback = callback;
        m_animatorPet.gameObject.SetActive(true);
        m_animatorPet.Play(0);
    }
    public void callback_petRelay()
    {
        if (m_callback != null)
            m_callback();
    }
    public void callback_petRelay1()
    {
        m_animatorPet.gameObject.SetActive(false);
    }

    /// <summary>
    /// Helpers that take the target object as a parameter, so a UI or animation setup can pass one
    /// object to toggle.
    /// </summary>
    public void objectShow(GameObject obj)
    {
        obj.SetActive(true);
    }
    public void objectHide(GameObject obj)
    {
        obj.SetActive(false);
    }

    #endregion

    #endregion
    /// <summary>
    /// Runs from the inspector's context menu and calls the last-wave tip on GameRunUI's instance.
    /// </summary>
    [ContextMenu("test")]
    public void test()
    {
        GameRunUI.instance.m_tipsUI.ShowLastWave();
    }

    /// <summary>
    /// Refreshes the stored coefficients from the network parameter, then returns the value saved
    /// for the current level.
    /// </summary>
    public static float getCoefficientEnemyBlood()
    {
        initEnemyFromNet();
        return s_coefficientBlood;
    }

    /// <summary>
    /// Outside the editor with no internet, the stored values are kept. Otherwise the parameter is
    /// a comma list of level_blood_attack entries; entries with fewer than three parts are skipped.
    /// The first entry whose level matches sets both values, and a field that fails to parse
    /// becomes 1. If the parameter is empty or no entry matches, both reset to 1.
    /// </summary>
    static void initEnemyFromNet()
    {
        if (!Application.isEditor && !PaymentManager.instance.paymentSdk.isHaveInternet) return;
        string strCoefficient = GameHelper.GetStringParamNet("level_model_enemy_coefficient", "");
        if (string.IsNullOrEmpty(strCoefficient))
        {
            s_coefficientAttack = s_coefficientBlood = 1.0f;
            return;
        }
        string[] coefficients = strCoefficient.Split(',');
        for (int i = 0; i < coefficients.Length; i++)
        {
            string[] str1 = coefficients[i].Split('_');
            if (str1.Length < 3) continue;
            // For "5_1.2_0.8,6_1.5_1" on level 6, blood becomes 1.5 and attack becomes 1.
            if (str1[0] == s_levelMessage.levelID.ToString())
            {
                float _va = 0;
                if (float.TryParse(str1[1], out _va))
                {
                    s_coefficientBlood = _va;
                }
                else
                {
                    s_coefficientBlood = 1.0f;
                }
                if (float.TryParse(str1[2], out _va))
                {
                    s_coefficientAttack = _va;
                }
                else
                {
                    s_coefficientAttack = 1.0f;
                }
                return;
            }
        }
        s_coefficientAttack = s_coefficientBlood = 1.0f;
    }

    public static float getCoefficientEnemyAttack()
    {
        initEnemyFromNet();
        return s_coefficientAttack;
    }

    /// <summary>
    /// Each coefficient is saved under a key that includes the level ID, and reads default to 1
    /// when no value has been saved.
    /// </summary>
    static float s_coefficientBlood { get { return PlayerUtils.GetFloat("coefficient_blood_" + s_levelMessage.levelID, 1); } set { PlayerUtils.Save("coefficient_blood_" + s_levelMessage.levelID, value); } }
    static float s_coefficientAttack { get { return PlayerUtils.GetFloat("coefficient_attack_" + s_levelMessage.levelID, 1); } set { PlayerUtils.Save("coefficient_attack_" + s_levelMessage.levelID, value); } }
}
