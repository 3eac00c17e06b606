/*
 * Drives one pet panel. RefreshItem reads the pet's attributes and hatch state from PetManager and
 * shows at most one of the locked, hatching, upgrading or max-level groups. The click handlers
 * move that state forward (buy, start hatching, skip the timed first stage with diamonds or a
 * video, feed honey, feed apples, equip) and then call RefreshItem again to redraw. Update runs
 * the first-stage countdown, which also lowers the skip price and advances the state when time
 * runs out. Feed and show animations clear the shared PetUI.Is_CanClick flag until they finish,
 * and every click handler except the three video ones returns early while that flag is false.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// One instance shows whichever pet was last passed to RefreshItem. cur_PetAttr stays null until
/// the first refresh that is not coming-soon, so the event handlers check it before use.
/// </summary>
public class PetUIItem : MonoBehaviour
{
    [Header("未得到宠物"), HideInInspector]
    public GameObject objDontGet;
    [Header("宠物孵化"), HideInInspector]
    public GameObject objHatch;
    [Header("宠物升级"), HideInInspector]
    public GameObject objUpgrade;
    [Header("宠物最高级"), HideInInspector]
    public GameObject objMaxLevel;
    [Header("宠物即将上线"), HideInInspector]
    public GameObject objComingSoon;

    [Header("宠物信息框"), HideInInspector]
    public GameObject objPetInfo;
    [Header("名字"), HideInInspector]
    public Text textName;
    [Header("等级"), HideInInspector]
    public Text textLevel;

    [Header("购买（解锁）按钮"), HideInInspector]
    public PayPriceHelper m_BuyPrice;

    // 宠物模型显示组件
    public UIModelHelper m_UIModelHelp;
    // 解锁时无模型隐藏脚本
    public GameObject objDontGetModel;

    public GameObject objEquipBtn;

    public GameObject objDontEquipBtn;

    public GameObject objBG;

    [Header("宠物获得条件"), HideInInspector]
    public GameObject objGetPetCondition;
    [Header("解锁次数Text"), HideInInspector]
    public Text textDontGetAttr;
    public Slider m_GetPetProgress;
    public Text textGetPetPropgress;
    public Text textGetPetCondition;

    [Header("小时进度显示条"), HideInInspector]
    public Slider m_HatchProgress;
    [Header("等待时间提示"), HideInInspector]
    public Text textHatchFirstTimeCount;
    public GameObject objOneKeyHatchFirstBtn;
    public Text textOnekeyHatchPrice;
    [Header("二阶段文本显示喂食次数"), HideInInspector]
    public Text textHatchSecondProgress;
    public GameObject objHatchSecondBtn;
    public GameObject objStartHatchBtn;
    public GameObject objEndHatchBtn;
    [Header("等级显示等级及属性"), HideInInspector]
    public Text textHatchAttr;

    [Header("升级进度条显示条"), HideInInspector]
    public Slider m_UpgradeProgress;
    [Header("升级进度条Text"), HideInInspector]
    public Text textUpgradeProgress;
    public PayPriceHelper m_OneKeyUpgradePrice;
    [Header("当前属性Text"), HideInInspector]
    public Text textCurLevelAttr;
    [Header("下级属性Text"), HideInInspector]
    public Text textNextLevelAttr;
    [Header("满级后属性"), HideInInspector]
    public Text textMaxLevelAttr;
    public GameObject objEffectStars;
    public GameObject objEffectFeed;
    public GameObject objEffectInfoUpgrade;

    /// <summary>
    /// Set by every refresh that is not coming-soon and read by all the click handlers, so a click
    /// acts on the pet that was last drawn.
    /// </summary>
    private PetAttr cur_PetAttr;
    /// <summary>
    /// Cached at refresh time. OnClickEndHatch branches on this cached value rather than re-reading
    /// PetManager, so it matches what the panel shows.
    /// </summary>
    private HatchState cur_PetHatchState;
    /// <summary>
    /// Its priceInFragment is used as the number of feedings needed, not as a price: honey for
    /// hatch stage two, apples for upgrades.
    /// </summary>
    private PayConfigItem m_FeedPayCfg;

    /// <summary>
    /// Shared by the honey and apple flows, so these two counts belong to whichever branch of
    /// RefreshItem or feed click ran last.
    /// </summary>
    private int m_FeedCount = 0;
    private int m_FeedAllCount = 0;

    // 是否开始孵化计时
    private bool Is_StartHatchFirstTimeCount = false;
    // 距法蛋结束时间
    private TimeSpan m_HatchFirstTimeCount;
    /// <summary>
    /// After a first-stage refresh this holds the stage's end time, which is the saved start plus
    /// hatchTime, rather than the start.
    /// </summary>
    private DateTime m_PetStartHatchTime;
    /// <summary>
    /// The full stage length, used as the denominator for the countdown slider and as the base for
    /// the price discount.
    /// </summary>
    private TimeSpan m_PetHatchTime;
    /// <summary>
    /// Its priceInDiamond is the undiscounted skip price that UpdateCDCountDown lowers as time
    /// passes. Its priceInLess is passed to StartBuyItem when the diamond spend fails.
    /// </summary>
    private PayConfigItem m_OnekeyHatchPriceBackUp;
    /// <summary>
    /// Recomputed every frame during the countdown. OnClickOneKeyHatchFirst spends exactly this
    /// amount, so the price paid is the one on screen at the moment of the click.
    /// </summary>
    private int cur_OnekeyHatchPrice;

    private Animation m_PetAnimation;

    [Header("投喂动画")]
    public GameObject objLevelUpAnim;
    public Vector3 m_LevelUpStartPos;
    public Vector3 m_LevelUpEndPos;
    public GameObject objHatchAnim;
    public Vector3 m_HatchStartPos;
    public Vector3 m_HatchEndPos;
    /// <summary>
    /// Flight time of the feed icon. The slider tween of length m_SliderAnimTime starts only after
    /// this flight ends.
    /// </summary>
    public float m_PetFeedAnimTime = 0.5f;
    public float m_SliderAnimTime = 0.5f;

    [Header("IOS视频按钮"), HideInInspector]
    public GameObject objIosFreeVideoBtn;

    [Header("Android视频按钮"), HideInInspector]
    public GameObject objAndroidVideoBtn;

    [Header("Aandoird 广点通按钮")]
    public GameObject GMGVideoBtn;

    /// <summary>
    /// Listeners are added once here and removed in OnDestroy, so they stay registered while the
    /// panel is merely disabled.
    /// </summary>
    void Awake()
    {
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgrade);
        GameEventDispatcher.addListener("OnPetEquipChangeEvent", OnPetEquipChanged);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgrade);
        GameEventDispatcher.removeListener("OnPetEquipChangeEvent", OnPetEquipChanged);
    }

    /// <summary>
    /// Each time the panel is enabled, both feed-flight icons are reset to hidden.
    /// </summary>
    void OnEnable()
    {
        InitFeedAnim();
    }

    // 刷新宠物属性模块
    public void RefreshItem(int _petId, bool _isComingSoon = false, bool _isRefreshModel = false)
    {
        // 隐藏所有宠物信息提示框
        HideAll();
        // A coming-soon pet gets only the placeholder. No attributes are loaded, cur_PetAttr keeps
        // its previous pet, and the model area is swapped for the no-model object.
        if (_isComingSoon)
        {
            objPetInfo.SetActive(false);
            objComingSoon.SetActive(true);
            objDontGetModel.SetActive(true);
            m_UIModelHelp.m_modelParent.gameObject.SetActive(false);
            objBG.SetActive(false);
        }
        else
        {
            // 宠物ID从31 ~ 36
            objPetInfo.SetActive(true);
            objComingSoon.SetActive(false);
            objBG.SetActive(true);
            // Lower ids are shifted up by 31. For example, 3 becomes 34, while 31 and above pass
            // through unchanged.
            if (_petId < 31)
            {
                _petId += 31;
            }
            // Every later branch, and every click handler, reads this cached attribute object.
            cur_PetAttr = PetManager.instance.GetPetAttribute(_petId); 

            // 刷新宠物名字
            textName.text = cur_PetAttr.Iitem.name; 
            // 刷新宠物等级
            textLevel.text = "等级" + cur_PetAttr.Iitem.Level;
            // 刷新宠物孵化状态
            cur_PetHatchState = PetManager.instance.GetPetHatchState(cur_PetAttr.itemId);
            // 隐藏各种按钮
            objIosFreeVideoBtn.SetActive(false);
            objAndroidVideoBtn.SetActive(false);
            GMGVideoBtn.SetActive(false);
            // 是否开始孵化计时
            Is_StartHatchFirstTimeCount = false;
            // 如果宠物未购买
            if (cur_PetAttr.Iitem.Count <= 0)
            {
                // 是否有针对此宠物的额外获得方式
                if (cur_PetAttr.achievementType == -1)
                {
                    objGetPetCondition.SetActive(false);
                }
                else
                {
                    objGetPetCondition.SetActive(true);
                    // 刷新进度条
                    int _curNum = AchievementManager.instance.GetPetProgress((AchievementType)cur_PetAttr.achievementType);
                    // Fraction of the achievement done. For example, 3 of 10 gives 0.3 on the
                    // slider and the text "3/10".
                    m_GetPetProgress.value = (float)_curNum / (float)cur_PetAttr.achievementValue;
                    textGetPetPropgress.text = _curNum + "/" + cur_PetAttr.achievementValue;
                    textGetPetCondition.text = cur_PetAttr.achievementDescribe;
                }
                // Ownership is judged by item count, not by hatch state, so a pet with count 0
                // lands here whatever state was saved.
                textDontGetAttr.text = GetPetAttrDescribe(cur_PetHatchState, cur_PetAttr.Iitem.Level);
                m_BuyPrice.SetPrice(cur_PetAttr.getPayConfigIDUnlock(), true);
                objDontGet.SetActive(true);
            }
            // 如果宠物属于未到孵化蛋升级状态
            else if (cur_PetHatchState != HatchState.未购买 && cur_PetHatchState != HatchState.确认孵化完成升级阶段)
            {
                // 如果宠物属于已拥有但未开始孵化状态
                if (cur_PetHatchState == HatchState.已购买未开始孵化)
                {
                    textHatchFirstTimeCount.gameObject.SetActive(false);
                    objOneKeyHatchFirstBtn.gameObject.SetActive(false);
                    textHatchSecondProgress.gameObject.SetActive(false);
                    objHatchSecondBtn.gameObject.SetActive(false);
                    objEndHatchBtn.SetActive(false);
                    m_HatchProgress.gameObject.SetActive(false);
                    objStartHatchBtn.SetActive(true);
                }
                // 如果宠物属于正在孵化阶段一
                else if (cur_PetHatchState == HatchState.正在孵化第一阶段)
                {
                    textHatchSecondProgress.gameObject.SetActive(false);
                    objHatchSecondBtn.gameObject.SetActive(false);
                    objStartHatchBtn.SetActive(false);
                    objEndHatchBtn.SetActive(false);
                    textHatchFirstTimeCount.gameObject.SetActive(true);


                    if (DataController.IsIos) //如果是Ios 平台，优先显示Ios 出售视频按钮
                    {
                        objIosFreeVideoBtn.SetActive(true);
                    }
                    else
                    {
                        // 显示Android 小米视频按钮，如果不显示则显示付费瞬间孵化按钮
                        if (AndroidFreeVideoManager.IsCanPlayVideo(0))
                        {
                            objAndroidVideoBtn.SetActive(true);
                        }
                        else
                        {
                            objOneKeyHatchFirstBtn.gameObject.SetActive(true);
                        }

                        // 显示Android 广点通按钮，如果不显示则显示付费瞬间孵化按钮
                        if (GMGSDKAssist.isAdsOpen(-8))
                        {
                            GMGVideoBtn.SetActive(true);
                            objOneKeyHatchFirstBtn.gameObject.SetActive(false);   
                        }
                        else
                        {
                            objOneKeyHatchFirstBtn.gameObject.SetActive(true);
                            GMGVideoBtn.SetActive(false);
                        }
                    }
                    m_HatchProgress.gameObject.SetActive(true);
                    // Captured once per refresh and then read every frame by UpdateCDCountDown to
                    // derive the discounted price.
                    m_OnekeyHatchPriceBackUp = PayConfigManager.getPayConfig(cur_PetAttr.onekeyHatchPayId);
                    Is_StartHatchFirstTimeCount = true;
                    m_PetStartHatchTime = PetManager.instance.GetPetStartHatchTime(cur_PetAttr.Iitem.itemId);
                    // TimeSpan(hours, minutes, seconds), so hatchTime is in minutes. For example,
                    // 90 becomes 1 h 30 min, and the saved start plus that is the moment the stage
                    // ends.
                    m_PetHatchTime = new TimeSpan(0, cur_PetAttr.hatchTime, 0);
                    m_PetStartHatchTime += m_PetHatchTime;
                }
                // 如果宠物属于阶段一未确认完成阶段一
                else if (cur_PetHatchState == HatchState.孵化第一阶段完成未确认 || cur_PetHatchState == HatchState.孵化第二阶段完成未确认)
                {
                    textHatchFirstTimeCount.gameObject.SetActive(false);
                    objOneKeyHatchFirstBtn.gameObject.SetActive(false);
                    textHatchSecondProgress.gameObject.SetActive(false);
                    objStartHatchBtn.gameObject.SetActive(false);
                    m_HatchProgress.gameObject.SetActive(false);
                    objHatchSecondBtn.gameObject.SetActive(false);
                    objEndHatchBtn.SetActive(true);
                }
                // 如果宠物属于正在孵化阶段二
                else if (cur_PetHatchState == HatchState.正在孵化第二阶段)
                {
                    textHatchFirstTimeCount.gameObject.SetActive(false);
                    objOneKeyHatchFirstBtn.gameObject.SetActive(false);
                    objStartHatchBtn.SetActive(false);
                    objEndHatchBtn.SetActive(false);
                    textHatchSecondProgress.gameObject.SetActive(true);
                    objHatchSecondBtn.gameObject.SetActive(true);
                    m_HatchProgress.gameObject.SetActive(true);
                    m_FeedPayCfg = PayConfigManager.getPayConfig(cur_PetAttr.hatchUpgradePayId);
                    m_FeedAllCount = m_FeedPayCfg.priceInFragment;
                    m_FeedCount = PetManager.instance.GetPetHatchHoneyNum(_petId);
                    textHatchSecondProgress.text = m_FeedCount + "/" + m_FeedAllCount;
                    // For example, 4 honey fed out of 10 gives 0.4. The hatch slider is reused
                    // here for feedings instead of time.
                    m_HatchProgress.value = (float)m_FeedCount / (float)m_FeedAllCount;
                }
                textHatchAttr.text = GetPetAttrDescribe(cur_PetHatchState, cur_PetAttr.Iitem.Level);
                objHatch.SetActive(true);
            }
            // 如果宠物已经可以确认孵化完成升级
            else if (cur_PetAttr.Iitem.Level < cur_PetAttr.maxLevel && cur_PetHatchState == HatchState.确认孵化完成升级阶段)
            {
                m_FeedPayCfg = PayConfigManager.getPayConfig(cur_PetAttr.upgradePayId);
                m_FeedAllCount = m_FeedPayCfg.priceInFragment;
                // Reads the apple count saved for this pet so the bar resumes where feeding last
                // stopped.
                m_FeedCount = PetManager.instance.GetPetUpgradeAppleNum(_petId);
                textUpgradeProgress.text = m_FeedCount + "/" + m_FeedAllCount;
                m_UpgradeProgress.value = (float)m_FeedCount / (float)m_FeedAllCount;
                m_OneKeyUpgradePrice.SetPrice(cur_PetAttr.onekeyUpgradePayId, true);
                textCurLevelAttr.text = GetPetAttrDescribe(cur_PetHatchState, cur_PetAttr.Iitem.Level);
                // The next level's text is built the same way with level + 1, so the player can
                // compare both levels.
                textNextLevelAttr.text = GetPetAttrDescribe(cur_PetHatchState, cur_PetAttr.Iitem.Level + 1);
                objUpgrade.SetActive(true);
                // The equip and unequip buttons mirror whether PetManager.cur_PetId is this pet.
                if (cur_PetAttr.itemId == PetManager.instance.cur_PetId)
                {
                    objDontEquipBtn.SetActive(true);
                    objEquipBtn.SetActive(false);
                }
                else
                {
                    objDontEquipBtn.SetActive(false);
                    objEquipBtn.SetActive(true);
                }
            }
            // 如果宠物已经满级
            else
            {
                textMaxLevelAttr.text = GetPetAttrDescribe(cur_PetHatchState, cur_PetAttr.Iitem.Level);
                objMaxLevel.SetActive(true);
                if (cur_PetAttr.itemId == PetManager.instance.cur_PetId)
                {
                    objDontEquipBtn.SetActive(true);
                    objEquipBtn.SetActive(false);
                }
                else
                {
                    objDontEquipBtn.SetActive(false);
                    objEquipBtn.SetActive(true);
                }
            }
            // Reloading the model is opt-in. Plain refreshes leave the current model and its
            // playing animation untouched, which PetShowAnim relies on when it refreshes right
            // after starting Show1.
            if (_isRefreshModel)
            {
                ReFreshModel();
            }
        }
    }
    // 有叠加的属性，所以需要先得到，再做叠加
    private string GetPetAttrDescribe(HatchState _state, int _level)
    {
        string _result = "";
        int _length = 0;
        // Before hatching is confirmed, every row of m_SkillIDList (skill id, unlock level) is
        // listed, and locked rows get a level prefix. After confirmation only
        // GetPetCanUseSkillIdList's skills are listed, with limit 0, so none shows as locked. In
        // both cases the bonus text for the level is appended.
        switch (_state)
        {
            case HatchState.未购买:
            case HatchState.已购买未开始孵化:
            case HatchState.正在孵化第一阶段:
            case HatchState.孵化第一阶段完成未确认:
            case HatchState.正在孵化第二阶段:
            case HatchState.孵化第二阶段完成未确认:
                if (cur_PetAttr.m_SkillIDList != null)
                {
                    // GetLength(0) is the row count of the two-column array, so each row gives one
                    // skill.
                    _length = cur_PetAttr.m_SkillIDList.GetLength(0);
                    for (int i = 0; i < _length; i++)
                    {
                        _result += GetSkillAttrDescribe(cur_PetAttr.m_SkillIDList[i, 0], _level, cur_PetAttr.m_SkillIDList[i, 1], true);
                    }
                }
                // Skill lines end in a newline, so the bonus text starts on its own line without a
                // separator here.
                _result += GetAdditionAttrDescirbe(cur_PetAttr.additionId, _level);
                break;
            case HatchState.确认孵化完成升级阶段:
                List<int> _list = cur_PetAttr.GetPetCanUseSkillIdList();
                if (_list != null && _list.Count > 0)
                {
                    _length = _list.Count;
                    for (int i = 0; i < _length; i++)
                    {
                        _result += GetSkillAttrDescribe(_list[i], _level, 0, false);
                    }
                }
                _result += GetAdditionAttrDescirbe(cur_PetAttr.additionId, _level);
                break;
        }
        return _result;
    }

    private string GetAdditionAttrDescirbe(int _additionId, int _petLevel)
    {
        string _result = "";
        AdditionAttr _attr = AdditionManager.instance.GetAdditionAttr(_additionId);
        // A bonus type other than these three leaves the result empty.
        switch ((AdditionType)_attr.type)
        {
            case AdditionType.积分:
                // GetAdditionValue is a fraction. FloorToInt truncates, so for example 0.155
                // becomes 15.5 and displays as "15%".
                _result = "积分加成:" + Mathf.FloorToInt(_attr.GetAdditionValue(_petLevel) * 100) + "%";
                break;
            case AdditionType.金币:
                _result = "金币加成:" + Mathf.FloorToInt(_attr.GetAdditionValue(_petLevel) * 100) + "%";
                break;
            case AdditionType.金币和积分:
                // The combined type prints the same level value for both the coin and score lines.
                _result = "金币加成:" + Mathf.FloorToInt(_attr.GetAdditionValue(_petLevel) * 100) + "%"  + "\n积分加成:" + Mathf.FloorToInt(_attr.GetAdditionValue(_petLevel) * 100) + "%";
                break;
        }
        return _result;
    }

    private string GetSkillAttrDescribe(int _skillId, int _petLevel, int _levelLimit, bool _isShowALL)
    {
        string _result = "";
        SkillAttr _attr = SkillManager.instance.GetSkillAttr(_skillId);
        // A skill whose unlock level is reached prints its plain description. For example, pet
        // level 2 with limit 5 prints "5级开放" plus the description only when _isShowALL is true,
        // and otherwise prints nothing.
        if (_petLevel >= _levelLimit)
        {
            _result = _attr.describe + "\n";
        }
        else if (_isShowALL)
        {
            _result = _levelLimit + "级开放" + _attr.describe + "\n";
        }
        return _result;
    }

    // 刷新宠物模型
    private void ReFreshModel()
    {
        // Re-reads the state instead of trusting the cache, because callers such as
        // PetHatchEndAnim have just saved a new state.
        cur_PetHatchState = PetManager.instance.GetPetHatchState(cur_PetAttr.itemId);
        switch (cur_PetHatchState)
        {
            case HatchState.未购买:
                objDontGetModel.SetActive(true);
                m_UIModelHelp.m_modelParent.gameObject.SetActive(false);
                break;
            case HatchState.已购买未开始孵化:
            case HatchState.正在孵化第一阶段:
            case HatchState.孵化第一阶段完成未确认:
                objDontGetModel.SetActive(false);
                // The current model is hidden before InitPet and shown again after, and each step
                // first checks that a model exists.
                if (m_UIModelHelp.m_model != null)
                {
                    m_UIModelHelp.m_model.SetActive(false);
                }
                m_UIModelHelp.InitPet(cur_PetAttr.itemId, EggState.Egg, isShake: false);
                m_UIModelHelp.m_modelParent.gameObject.SetActive(true);
                if (m_UIModelHelp.m_model != null)
                {
                    m_UIModelHelp.m_model.SetActive(true);
                }
                break;
            case HatchState.正在孵化第二阶段:
            case HatchState.孵化第二阶段完成未确认:
                objDontGetModel.SetActive(false);
                // Both stage-two states share the broken-egg model, so the model changes only when
                // a stage is confirmed, not when feeding completes.
                m_UIModelHelp.InitPet(cur_PetAttr.itemId, EggState.BrokenEgg, isShake: false);
                m_UIModelHelp.m_modelParent.gameObject.SetActive(true);
                break;
            case HatchState.确认孵化完成升级阶段:
                objDontGetModel.SetActive(false);
                m_UIModelHelp.InitPet(cur_PetAttr.itemId, EggState.Hatched, isShake: false);
                m_UIModelHelp.m_modelParent.gameObject.SetActive(true);

                if (cur_PetAttr.itemId == (int)Item.幻影节奏)
                {
                    m_UIModelHelp.m_model.transform.localScale = Vector3.one * 5f;
                }
                break;
        }
    }

    /// <summary>
    /// Only the four state groups and the equip pair are reset here. The hatch sub-controls and the
    /// coming-soon objects are set explicitly by each branch of RefreshItem.
    /// </summary>
    private void HideAll()
    {
        objDontGet.SetActive(false);
        objHatch.SetActive(false);
        objUpgrade.SetActive(false);
        objMaxLevel.SetActive(false);

        objDontEquipBtn.SetActive(false);
        objEquipBtn.SetActive(false);
    }

    void Update()
    {
        // Polled every frame. It does nothing unless the first-stage countdown flag is set.
        UpdateCDCountDown();
    }

    // 更新宠物CD计时
    private void UpdateCDCountDown()
    {
        if (Is_StartHatchFirstTimeCount)
        {
            // Remaining time is end minus now, and it turns negative once the stage is overdue.
            m_HatchFirstTimeCount = m_PetStartHatchTime - DateTime.Now;
            // Shows the Minutes component, Seconds, and hundredths. For example, 65.37 s remaining
            // displays as 01:05.37".
            textHatchFirstTimeCount.text = m_HatchFirstTimeCount.Minutes.ToString("D2") + ":" + m_HatchFirstTimeCount.Seconds.ToString("D2") + "." + (m_HatchFirstTimeCount.Milliseconds / 10).ToString("D2") + "\"";
            // Fraction of time still left. For example, 15 minutes left of 60 gives 0.25, so the
            // bar drains as the stage runs.
            m_HatchProgress.value = (float)(m_HatchFirstTimeCount.TotalSeconds / m_PetHatchTime.TotalSeconds);
            // One diamond comes off per 120 elapsed seconds. For example, a base price of 30 after
            // 600 s elapsed gives 30 − 5 = 25.
            cur_OnekeyHatchPrice = m_OnekeyHatchPriceBackUp.priceInDiamond - Mathf.FloorToInt(((float)(m_PetHatchTime.TotalSeconds - m_HatchFirstTimeCount.TotalSeconds)) / 120);
            // Clamps to zero so a long stage never shows a negative price.
            if (!(cur_OnekeyHatchPrice > 0))
            {
                cur_OnekeyHatchPrice = 0;
            }
            textOnekeyHatchPrice.text = cur_OnekeyHatchPrice.ToString();
            // 计时完成则保存宠物状态并刷新界面
            if (m_HatchFirstTimeCount.TotalSeconds <= 0)
            {
                Is_StartHatchFirstTimeCount = false;
                PetManager.instance.SavePetHatchState(cur_PetAttr.Iitem.itemId, HatchState.孵化第一阶段完成未确认);
                RefreshItem(cur_PetAttr.itemId);
            }
        }
    }

    public void OnClickBuyPetBtn()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // The panel is not refreshed here. OnItemCountChange redraws it when an item count event
        // for this pet arrives.
        GameHelper.dealPay(cur_PetAttr, DealReason.ItemPresent, PayPosCustom.ItemUnlockPay);
    }

    public void OnClickStartHatch()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // The start time is saved before the state, because the first-stage branch of RefreshItem
        // reads it back to compute the end time.
        PetManager.instance.SavePetStartHatchTime(cur_PetAttr.Iitem.itemId);
        PetManager.instance.SavePetHatchState(cur_PetAttr.Iitem.itemId, HatchState.正在孵化第一阶段);
        RefreshItem(cur_PetAttr.itemId);
    }

    public void OnClickOneKeyHatchFirst()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // On iOS with the no-charge flag set, a video replaces payment, and its success callback
        // performs the same transition as the timer ending.
        if (DataController.IsIos && DataController.instance.Is_NoCharge)
        {
            int typeid = -13;
            int referInt = 0;
            int limitCondition = 0; 
            IosFreeVideoManager.PlayVideo(typeid, referInt, limitCondition, delegate (bool result)
            {
                if (result)
                {
                    Is_StartHatchFirstTimeCount = false;
                    PetManager.instance.SavePetHatchState(cur_PetAttr.Iitem.itemId, HatchState.孵化第一阶段完成未确认);
                    RefreshItem(cur_PetAttr.itemId);
                }
            });
            return;
        }
        // Logged on every attempt, including the retry made after a purchase succeeds.
        LogSender.SaveIntentPayInfo(
                PayReason.恢复体力1, 1, 1, cur_OnekeyHatchPrice,
                PayPos.ItemUnlockPay_Pet, "");
        // Spends the discounted price computed by the last Update. If there are too few diamonds,
        // a purchase flow starts instead.
        if (ItemManager.instance.UseItem((int)Item.砖石, cur_OnekeyHatchPrice))
        {
            Is_StartHatchFirstTimeCount = false;
            PetManager.instance.SavePetHatchState(cur_PetAttr.Iitem.itemId, HatchState.孵化第一阶段完成未确认);
            RefreshItem(cur_PetAttr.itemId);
        }
        else
        {
            PaymentManager.instance.StartBuyItem(-1, (int)Item.砖石, m_OnekeyHatchPriceBackUp.priceInLess, OneKeyHatchFirstCallBack);
        }
    }

    /// <summary>
    /// A successful purchase re-runs the whole click, so the Is_CanClick gate and the spend are
    /// checked again with the newly bought diamonds.
    /// </summary>
    private void OneKeyHatchFirstCallBack(bool _result, int _param1, int _param2)
    {
        if (_result)
        {
            OnClickOneKeyHatchFirst();
        }
    }
    
    public void OnClickEndHatch()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // The stars effect is switched on before either state transition.
        objEffectStars.SetActive(true);
        if (cur_PetHatchState == HatchState.孵化第一阶段完成未确认)
            {
                PetManager.instance.SavePetHatchState(cur_PetAttr.itemId, HatchState.正在孵化第二阶段);
            // Confirming stage one starts the honey-feeding stage and reloads the model as a
            // broken egg.
            RefreshItem(cur_PetAttr.itemId, false, true);
        }
        else if(cur_PetHatchState == HatchState.孵化第二阶段完成未确认)
        {
            PetManager.instance.SavePetHatchState(cur_PetAttr.itemId, HatchState.确认孵化完成升级阶段);
            // Confirming stage two saves the final hatched state, then lets the animation
            // coroutine refresh the panel and model.
            PlayPetHatchEndAnim();
            objEffectInfoUpgrade.SetActive(true);
        }
    }

    public void OnClickHatchSecondBtn()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();

        // UseItem consumes one honey only if the player has it. Otherwise the food shop opens.
        if (ItemManager.instance.UseItem((int)Item.蜂蜜, 1))
        {
            objEffectFeed.SetActive(true);
            // The count is re-read from PetManager, incremented and saved, so it does not depend
            // on the cached m_FeedCount.
            m_FeedCount = PetManager.instance.GetPetHatchHoneyNum(cur_PetAttr.itemId) + 1;
            PetManager.instance.SavePetHatchHoneyNum(cur_PetAttr.itemId, m_FeedCount);
            m_FeedPayCfg = PayConfigManager.getPayConfig(cur_PetAttr.hatchUpgradePayId);
            m_FeedAllCount = m_FeedPayCfg.priceInFragment;
            // For example, 9 of 10 fed plus this one reaches 10, so the stage is marked complete
            // and the confirm button appears without an animation.
            if (m_FeedCount >= m_FeedAllCount)
            {
                PetManager.instance.SavePetHatchState(cur_PetAttr.itemId, HatchState.孵化第二阶段完成未确认);
                RefreshItem(cur_PetAttr.itemId);
            }
            else
            {
                textHatchSecondProgress.text = m_FeedCount + "/" + m_FeedAllCount;
                // The slider is tweened rather than set, and clicks stay blocked until the tween
                // completes.
                StartFeedAnim(PetFeedType.孵化, (float)m_FeedCount / m_FeedAllCount);
            }
        }
        else
        {
            PetFoodShopUI.Show();
        }
    }

    public void OnClickUpgradeBtn()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // Mirrors the honey flow with apples and the upgrade config.
        if (ItemManager.instance.UseItem((int)Item.苹果, 1))
        {
            objEffectFeed.SetActive(true);
            m_FeedCount = PetManager.instance.GetPetUpgradeAppleNum(cur_PetAttr.itemId) + 1;
            PetManager.instance.SavePetUpgradeAppleNum(cur_PetAttr.itemId, m_FeedCount);
            m_FeedPayCfg = PayConfigManager.getPayConfig(cur_PetAttr.upgradePayId);
            m_FeedAllCount = m_FeedPayCfg.priceInFragment;
            if (m_FeedCount >= m_FeedAllCount)
            {
                // At the target, the level-up goes through dealPay, and PlayPetShowAnim is passed
                // as its callback to replay the show animation.
                GameHelper.dealPay(cur_PetAttr, DealReason.ItemUpgrade, PayPosCustom.ItemUnlockPay, PlayPetShowAnim);
                objEffectInfoUpgrade.SetActive(true);
            }
            else
            {
                textUpgradeProgress.text = m_FeedCount + "/" + m_FeedAllCount;
                StartFeedAnim(PetFeedType.升级, (float)m_FeedCount / m_FeedAllCount);
            }
        }
        else
        {
            PetFoodShopUI.Show();
        }
    }

    public void OnClickOneKeyUpgradeBtn()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // The paid instant upgrade goes through dealPay with the same show-animation callback.
        GameHelper.dealPay(cur_PetAttr, DealReason.ItemOnekeyUpgrade, PayPosCustom.ItemUnlockPay, PlayPetShowAnim);
    }

    public void OnClickEquipBtn()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // Equipping requires at least PetManager.m_PetEquipLevel. Below that only a tip is shown
        // and nothing changes.
        if (cur_PetAttr.Iitem.Level >= PetManager.m_PetEquipLevel)
        {
            PetManager.instance.cur_PetId = cur_PetAttr.itemId;

            UIManager.instance.showAlertTip("召唤成功!");
            objEquipBtn.SetActive(false);
            objDontEquipBtn.SetActive(true);
        }
        else
        {
            UIManager.instance.showAlertTip("宠物达到"+ PetManager.m_PetEquipLevel +"级，才能召唤！");
        }
    }

    public void OnClickDontEquipBtn()
    {
        if (!PetUI.Is_CanClick)
        {
            UIManager.instance.showAlertTip("宠物准备中，请稍候！");
            return;
        }
        MusicManager.instance.PlayButtonClick();
        // Unequips only when this pet is the one equipped. Otherwise the click just plays the
        // sound.
        if (cur_PetAttr.itemId == PetManager.instance.cur_PetId)
        {
            PetManager.instance.cur_PetId = -1;
            objEquipBtn.SetActive(true);
            objDontEquipBtn.SetActive(false);
            UIManager.instance.showAlertTip("隐藏成功！");
        }
    }

    // 播放宠物展示动画
    private void PlayPetShowAnim()
    {
        StopCoroutine(PetShowAnim());
        StartCoroutine(PetShowAnim());
    }
    /// <summary>
    /// Blocks clicks, plays Show1 with Float queued after it, redraws the panel, and re-enables
    /// clicks 0.2 s after Show1's clip length. It requires m_model to carry an Animation with both
    /// clips.
    /// </summary>
    private IEnumerator PetShowAnim()
    {
        PetUI.Is_CanClick = false;
        m_PetAnimation = m_UIModelHelp.m_model.GetComponent<Animation>();
        m_PetAnimation.Play("Show1");
        m_PetAnimation.PlayQueued("Float");
        RefreshItem(cur_PetAttr.itemId);
        yield return new WaitForSeconds(m_PetAnimation.GetClip("Show1").length + 0.2f);
        PetUI.Is_CanClick = true;
    }

    // 播放宠物孵化动画
    private void PlayPetHatchEndAnim()
    {
        StopCoroutine(PetHatchEndAnim());
        StartCoroutine(PetHatchEndAnim());
    }
    /// <summary>
    /// JumpOut plays on the egg model before the refresh reloads the model for the hatched state.
    /// Clicks stay blocked through both clips.
    /// </summary>
    private IEnumerator PetHatchEndAnim()
    {
        PetUI.Is_CanClick = false;
        m_PetAnimation = m_UIModelHelp.m_model.GetComponent<Animation>();
        m_PetAnimation.Play("JumpOut");
        RefreshItem(cur_PetAttr.itemId, false, true);
        yield return new WaitForSeconds(m_PetAnimation.GetClip("JumpOut").length + 0.2f);
        // Yielding a plain value waits one more frame before the model's Animation is fetched.
        yield return 1;
        // Read again so Show1 plays on whatever m_model holds after the hatched-state InitPet.
        m_PetAnimation = m_UIModelHelp.m_model.GetComponent<Animation>();
        m_PetAnimation.Play("Show1");
        m_PetAnimation.PlayQueued("Float");
        yield return new WaitForSeconds(m_PetAnimation.GetClip("Show1").length + 0.2f);
        PetUI.Is_CanClick = true;
    }

    private void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent _evt = (ItemCountChangeEvent)evt;
        // Only events for the displayed pet matter. A count change redraws the panel with its
        // model and asks PetUI to show the egg-obtained view.
        if (cur_PetAttr != null && (int)_evt.itemId == cur_PetAttr.itemId)
        {
            RefreshItem(cur_PetAttr.itemId, false, true);
            PetUI.instance.ShowGetPetEgg(cur_PetAttr.itemId);
        }
    }

    private void OnItemUpgrade(object sender, GameEvent evt)
    {
        ItemUpgradeEvent _evt = (ItemUpgradeEvent)evt;
        if (cur_PetAttr != null && (int)_evt.itemId == cur_PetAttr.itemId)
        {
        }
    }

    private void OnPetEquipChanged(object sender, GameEvent evt)
    {
        OnPetEquipChangeEvent _evt = (OnPetEquipChangeEvent)evt;

        // When equipment moves away from this pet, its buttons switch back to the equip option.
        if (cur_PetAttr != null && _evt.prePetId == cur_PetAttr.itemId)
        {
            objEquipBtn.SetActive(true);
            objDontEquipBtn.SetActive(false);
        }
    }

    private void InitFeedAnim()
    {
        objHatchAnim.SetActive(false);
        objLevelUpAnim.SetActive(false);
    }
    /// <summary>
    /// Two phases: the icon flies from start to end over m_PetFeedAnimTime, then is hidden while
    /// the slider tweens to _sliderValue over m_SliderAnimTime. With the defaults, clicks are
    /// blocked for about 1 s.
    /// </summary>
    private void StartFeedAnim(PetFeedType _type, float _sliderValue)
    {
        PetUI.Is_CanClick = false;
        switch (_type)
        {
            case PetFeedType.孵化:
                objHatchAnim.transform.localPosition = m_HatchStartPos;
                objHatchAnim.SetActive(true);
                objHatchAnim.transform.DOLocalMove(m_HatchEndPos, m_PetFeedAnimTime).OnComplete(delegate ()
                {
                    InitFeedAnim();
                    // The getter and setter lambdas let DOTween tween slider.value from its
                    // current value to the target.
                    DOTween.To(() => m_HatchProgress.value, x => m_HatchProgress.value = x, _sliderValue, m_SliderAnimTime).OnComplete(OnPetFeedAnimCompelet);
                });
                break;
            case PetFeedType.升级:
                objLevelUpAnim.transform.localPosition = m_LevelUpStartPos;
                objLevelUpAnim.SetActive(true);
                objLevelUpAnim.transform.DOLocalMove(m_LevelUpEndPos, m_PetFeedAnimTime).OnComplete(delegate ()
                {
                    InitFeedAnim();
                    DOTween.To(() => m_UpgradeProgress.value, x => m_UpgradeProgress.value = x, _sliderValue, m_SliderAnimTime).OnComplete(OnPetFeedAnimCompelet);
                });
                break;
        }
    }
    private void OnPetFeedAnimCompelet()
    {
        PetUI.Is_CanClick = true;
    }

    /// <summary> IOS 免费视频加速领取宠物按钮 /// </summary>
    public void OnClickPlayVideoBtn()
    {
        // Logs the click, then plays the iOS video. A successful view performs the same transition
        // as the countdown expiring.
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "iOS视频按钮", "");

        int typeid = -8;
        int referInt = 0;
        int limitCondition = 0; 
        IosFreeVideoManager.PlayVideo(typeid, referInt, limitCondition, delegate (bool _result)
        {
            if (_result)
            {
                Is_StartHatchFirstTimeCount = false;
                PetManager.instance.SavePetHatchState(cur_PetAttr.Iitem.itemId, HatchState.孵化第一阶段完成未确认);
                RefreshItem(cur_PetAttr.itemId);
            }
        });
    }

    /// <summary> Android 免费视频加速领取宠物按钮 /// </summary>
    public void OnClickAndroidVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "小米视频按钮", "");

        // Uses video id 0, the same id RefreshItem checked with IsCanPlayVideo(0) before showing
        // this button.
        AndroidFreeVideoManager.PlayVideo(0, (result) =>
        {
            if (result)
            {
                Is_StartHatchFirstTimeCount = false;
                PetManager.instance.SavePetHatchState(cur_PetAttr.Iitem.itemId, HatchState.孵化第一阶段完成未确认);
                RefreshItem(cur_PetAttr.itemId);
            }
        });
    }

    public void OnclickGMGVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "GMG 视频按钮", "");
        // Uses -8, the same id RefreshItem passed to isAdsOpen before showing this button. Success
        // skips the first stage as the other video paths do.
        GMGSDKAssist.AndroidPlayVideo(-8, 0, 0, (_result) =>
        {
            if (_result)
            {
                Is_StartHatchFirstTimeCount = false;
                PetManager.instance.SavePetHatchState(cur_PetAttr.Iitem.itemId, HatchState.孵化第一阶段完成未确认);
                RefreshItem(cur_PetAttr.itemId);
            }
        });
    }
}
