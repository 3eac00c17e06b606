/*
 * Tracks player statistics and unlocks achievements and pets from them, saving every value through
 * PlayerUtils. Initialize runs the optional data conversion, then loads the achievement list,
 * rebuilds the statistics from saved totals and checks pets. During a game, useItem, defeatBoss
 * and kickAnimal raise per-round counters. onGameOver records the round's coins, distance and
 * score, then runs checkAchievement: it adds the round values to the totals, marks each
 * achievement whose value is reached, checks pets, saves and queues tips. Item count events tagged
 * role or pet trigger a role recount or a pet check, and GetReward pays out tier rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 成就系统管理类，包含成就配置文件的读写，成就数据读写，成就提示触发等
/// </summary>
public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// The same name is used to load the config, to write it from CreateXml and to match the load
    /// callback in OnLoadConfig.
    /// </summary>
    private const string ACHIEVEMENTCONFIGNAME = "AchievementConfig";
    /// <summary>
    /// Only the first Awake sets this, so a later manager leaves it pointing at the first one; the
    /// UI classes reach the manager through it.
    /// </summary>
    public static AchievementManager instance;

    public List<AchievementAttr> m_AchievementAttrList = new List<AchievementAttr>();       //成就属性类链表
    public AchievementData m_AchievementData;                                    //成就数据结构
    /// <summary>
    /// Index i is one reward tier: it pairs with m_RewardStr[i] and with the saved
    /// "achievement_gotReward"+i flag, so both arrays must keep the same length and order.
    /// </summary>
    public int[] m_RewardNeedScore = { 50,150,250,500,800,1000 };               //成就点领取奖励所需成就点数
    /// <summary>
    /// Each entry is a comma-separated list of "itemId_count" pairs read by GetReward; for example
    /// "2_3000,3_5" gives 3000 of item 2 and 5 of item 3.
    /// </summary>
    public string[] m_RewardStr = { "2_3000,3_5", "2_5000,3_5,20_5", "2_8000,3_5,20_5,8_5", "2_10000,1_50", "2_10000,1_80", "107_1" };           //成就点领取奖励详细数据实际道具id_数量
    /// <summary>
    /// Filled during one checkAchievement pass with the achievements completed in that pass, then
    /// handed to AchievementTipsUI; it is cleared at the start of each pass.
    /// </summary>
    private List<AchievementAttr> m_CompleteList = new List<AchievementAttr>();                //成就完成列表

    /// <summary>
    /// Set from the loaded list size in LoadConfig; AchievementUI uses it as its row count, so it
    /// stays 0 until a config with entries has loaded.
    /// </summary>
    private int _AchievementCount;
    public int AchievementCount
    {
        get { return _AchievementCount; }
    }

    void Awake()
    {
        // Every instance registers the item listener below, even one that does not become the
        // singleton; OnDestroy removes it so a destroyed object gets no more events.
        if (instance == null)
        {
            instance = this;
        }

        // 事件监听在AchievementManager 里面监听和移除
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    /// <summary>
    /// The order matters: the list must load before anything indexes it, and InitAchievementData
    /// must create m_AchievementData before CheckPetIsGet, whose GetPetProgress reads it.
    /// </summary>
    public void Initialize()
    {
        // The conversion runs before LoadConfig and InitAchievementData read any saved values.
        if (DataConvert.instance.Is_NeedConvert)
        {
            Debug.LogError("do DataConvert");
            DataConvert.instance.AchievementDataConvert();
        }
        LoadConfig();
        InitAchievementData();
        CheckPetIsGet();
    }

    /// <summary>
    /// 从文件中读取成就信息
    /// </summary>
    public void LoadConfig()
    {
        // Clearing first makes a reload through OnLoadConfig replace the list instead of appending
        // a second copy.
        m_AchievementAttrList.Clear();
        List<AchievementAttr> _achievementAttrList = new List<AchievementAttr>();
        // FileUtil fills the local list; OnLoadConfig is passed as the callback and calls
        // LoadConfig again when it gets this config's name.
        FileUtil.loadConfig<List<AchievementAttr>>(ACHIEVEMENTCONFIGNAME, ref _achievementAttrList, OnLoadConfig, false);
        if (_achievementAttrList != null && _achievementAttrList.Count > 0)
        {
            int _Count = _achievementAttrList.Count;
            _AchievementCount = _Count;
            for (int i = 0; i < _Count; i++)
            {
                // The completion flag is restored from "achievement_complete"+i, keyed by list
                // position rather than by the entry's id, so reordering config entries changes
                // which ones count as complete.
                _achievementAttrList[i].isComplete = GetIsComplete(i);
                m_AchievementAttrList.Add(_achievementAttrList[i]);
            }
        }
        else
        {
            // On a null or empty result the list stays empty and AchievementCount keeps its
            // previous value.
            Debug.LogError("Wrong");
        }
    }

    public void OnLoadConfig(string _name)
    {
        if (_name.CompareTo(ACHIEVEMENTCONFIGNAME) == 0)
        {
            LoadConfig();
        }
    }

    public AchievementAttr GetAchievementAttr(int _id)
    {
        // _id is a list position; a value outside 0..Count-1 throws.
        return m_AchievementAttrList[_id];
    }

    /// <summary>
    /// 初始化成就数据
    /// </summary>
    private void InitAchievementData()
    {
        m_AchievementData = new AchievementData();
        // Only totals are loaded; the per-round "cur" fields keep whatever a new AchievementData
        // starts with, so rebuilding here also discards round counters.
        m_AchievementData.totalCollectCoin = PlayerUtils.GetInt("achievement_totalCollecetCoin");
        m_AchievementData.totalDistance = PlayerUtils.GetInt("achievement_totalDistance");
        m_AchievementData.petEggTotalDistance = PlayerUtils.GetInt("achievement_petEggTotalDistance");
        m_AchievementData.totalKickCount = PlayerUtils.GetInt("achievement_totalKickCount");
        m_AchievementData.totalKillBossCount = PlayerUtils.GetInt("achievement_totalKillBossCount");
        int _count = 0;
        // Role items use ids 100 to 100+RoleCount-1. For example, with RoleCount 3 and items 100
        // and 102 owned, the count is 2. The saved totalOwnRoleCount is never read back; it is
        // always recounted.
        for (int i = 0; i < RoleManager.instance.RoleCount; i++)
        {
            Item _item = ItemManager.instance.GetItem(100 + i);
            if (_item.Count > 0)
            {
                _count++;
            }
        }
        m_AchievementData.totalOwnRoleCount = _count;
        m_AchievementData.totalPlayGameCount = PlayerUtils.GetInt("achievement_totalPlayGameCount");
        m_AchievementData.totalScore = PlayerUtils.GetInt("achievement_totalScore");
        m_AchievementData.totalUseItemCount = PlayerUtils.GetInt("achievement_totalUseItemCount");
        m_AchievementData.achievementScore = PlayerUtils.GetInt("achievement_achievementPoint");
        m_AchievementData.totalSinglePkCount = PlayerUtils.GetInt("achievement_totalSinglePkCount");
    }

    /// <summary>
    /// 当成就解锁后，及时读写数据
    /// </summary>
    public void saveAchieveData()
    {
        PlayerUtils.Save("achievement_totalCollecetCoin", m_AchievementData.totalCollectCoin);
        PlayerUtils.Save("achievement_totalDistance", m_AchievementData.totalDistance);
        PlayerUtils.Save("achievement_petEggTotalDistance", m_AchievementData.petEggTotalDistance);
        PlayerUtils.Save("achievement_totalKickCount", m_AchievementData.totalKickCount);
        PlayerUtils.Save("achievement_totalKillBossCount", m_AchievementData.totalKillBossCount);
        PlayerUtils.Save("achievement_totalOwnRoleCount", m_AchievementData.totalOwnRoleCount);
        PlayerUtils.Save("achievement_totalPlayGameCount", m_AchievementData.totalPlayGameCount);
        PlayerUtils.Save("achievement_totalScore", m_AchievementData.totalScore);
        PlayerUtils.Save("achievement_totalUseItemCount", m_AchievementData.totalUseItemCount);
        PlayerUtils.Save("achievement_achievementPoint", m_AchievementData.achievementScore);
        PlayerUtils.Save("achievement_totalSinglePkCount", m_AchievementData.totalSinglePkCount);
    }

    /// <summary>
    /// 刷新拥有角色数据接口
    /// </summary>
    public void unlockRole()
    {
        // Recounts owned roles with the same loop as InitAchievementData, then re-evaluates
        // achievements. checkAchievement also adds the current round counters into the totals on
        // each call.
        int _count = 0;
        for (int i = 0; i < RoleManager.instance.RoleCount; i++)
        {
            Item _item = ItemManager.instance.GetItem(100 + i);
            if (_item.Count > 0)
            {
                _count++;
            }
        }
        m_AchievementData.totalOwnRoleCount = _count;
        checkAchievement();
    }

    /// <summary>
    /// 刷新成就的事件处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="evt"></param>
    private void OnItemCountChange(object sender, GameEvent evt)
    {
        // The cast assumes this event name is dispatched only with ItemCountChangeEvent; any other
        // GameEvent type throws here.
        ItemCountChangeEvent _evt = (ItemCountChangeEvent)evt;
        Item _item = ItemManager.instance.GetItem(_evt.itemId);
        // The item's tag picks the work: role items recount roles and check achievements, pet
        // items check pet unlocks, and any other tag does nothing.
        if (_item.tag.CompareTo("role") == 0)
        {
            unlockRole();
        }
        else if (_item.tag.CompareTo("pet") == 0)
        {
            CheckPetIsGet();
        }
    }

    /// <summary>
    /// 刷新使用道具个数
    /// </summary>
    public void useItem()
    {
        // Round counters like this one are added to the matching total by freshAchieveData during
        // the next checkAchievement.
        m_AchievementData.curUseItemCount++;
    }

    /// <summary>
    /// 刷新击败boss个数
    /// </summary>
    public void defeatBoss()
    {
        m_AchievementData.curKillBossCount++;
    }

    /// <summary>
    /// 刷新踢动物个数
    /// </summary>
    public void kickAnimal()
    {
        m_AchievementData.curKickCount++;
    }

    /// <summary>
    /// 游戏结束刷新当局游戏信息
    /// </summary>
    public void onGameOver()
    {
        // Round values are captured first so checkAchievement can add them to the totals.
        // InitAchievementData then rebuilds the data from the totals that were just saved, which
        // resets the round counters for the next game.
        m_AchievementData.curCollectCoin = AdditionManager.instance.CoinTotalCalculation();
        m_AchievementData.curDistance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
        m_AchievementData.curScore = AdditionManager.instance.ScoreTotalCalculation();
        m_AchievementData.totalPlayGameCount++;
        // Single PK games add to their own total on top of the general play count.
        if(ChallengeManager.instance.IsSinglePK())
            m_AchievementData.totalSinglePkCount++;
        checkAchievement();
        InitAchievementData();
    }

    /// <summary>
    /// 刷新成就个人累计数据
    /// </summary>
    public void freshAchieveData()
    {
        // Distance goes into both the overall distance and the pet egg distance, so one round
        // advances both by the same amount.
        m_AchievementData.totalCollectCoin += m_AchievementData.curCollectCoin;
        m_AchievementData.totalDistance += m_AchievementData.curDistance;
        m_AchievementData.petEggTotalDistance += m_AchievementData.curDistance;
        m_AchievementData.totalKickCount += m_AchievementData.curKickCount;
        m_AchievementData.totalKillBossCount += m_AchievementData.curKillBossCount;
        m_AchievementData.totalScore += m_AchievementData.curScore;
        m_AchievementData.totalUseItemCount += m_AchievementData.curUseItemCount;
    }

    /// <summary>
    /// 检测成就是否达成
    /// </summary>
    public void checkAchievement()
    {
        // The pass runs in this order: clear the tip list, add round values to totals, test each
        // incomplete achievement, check pets, save all totals, then show tips for anything
        // completed.
        m_CompleteList.Clear();
        freshAchieveData();
        int _completeValue = 0;                                                         //用来保存单个成就达成条件数
        int m_achievementCount = m_AchievementAttrList.Count;                            //成就系统最大成就个数
        for (int i = 0; i < m_achievementCount; i++)
        {
            AchievementAttr _achievementAttr = m_AchievementAttrList[i];                    //获取单个成就属性
            // Skipping completed entries ensures an achievement awards its points and tip only
            // once.
            if(_achievementAttr.isComplete)
                continue;
            switch (_achievementAttr.type)                                              //rule成就条件检测判断
            {
                case (int)AchievementType.单局达到积分:
                    // An isTotal of exactly 1 compares the lifetime total; any other value
                    // compares the current round. For example, with requireCount 1000 and isTotal
                    // 0, a curScore of 1200 completes it, but a curScore of 800 does not, whatever
                    // the total.
                    if (_achievementAttr.isTotal == 1)
                    {
                        _completeValue = m_AchievementData.totalScore;
                    }
                    else
                    { 
                        _completeValue = m_AchievementData.curScore;
                    }
                    break;
                case (int)AchievementType.单局收集金币:
                    if (_achievementAttr.isTotal == 1)
                    {
                        _completeValue = m_AchievementData.totalCollectCoin;
                    }
                    else
                    {
                        _completeValue = m_AchievementData.curCollectCoin;
                    }
                    break;
                case (int)AchievementType.单局奔跑距离:
                    if (_achievementAttr.isTotal == 1)
                    {
                        _completeValue = m_AchievementData.totalDistance;
                    }
                    else
                    {
                        _completeValue = m_AchievementData.curDistance;
                    }
                    break;
                case (int)AchievementType.进行游戏次数:
                    if (_achievementAttr.isTotal == 1)
                    {
                        _completeValue = m_AchievementData.totalPlayGameCount;
                    }
                    else
                    {
                        _completeValue = m_AchievementData.curPlayGameCount;
                    }
                    break;
                case (int)AchievementType.拥有角色个数:
                    if (_achievementAttr.isTotal == 1)
                    {
                        _completeValue = m_AchievementData.totalOwnRoleCount;
                    }
                    else
                    {
                        _completeValue = m_AchievementData.curOwnRoleCount;
                    }
                    break;
                case (int)AchievementType.累计撞到小动物:
                    if (_achievementAttr.isTotal == 1)
                    {
                        _completeValue = m_AchievementData.totalKickCount;
                    }
                    else
                    {
                        _completeValue = m_AchievementData.curKickCount;
                    }
                    break;
                case (int)AchievementType.累计使用道具:
                    if (_achievementAttr.isTotal == 1)
                    {
                        _completeValue = m_AchievementData.totalUseItemCount;
                    }
                    else
                    {
                        _completeValue = m_AchievementData.curUseItemCount;
                    }
                    break;
                case (int)AchievementType.累计击败光头强:
                    if (_achievementAttr.isTotal == 1)
                    {
                        _completeValue = m_AchievementData.totalKillBossCount;
                    }
                    else
                    {
                        _completeValue = m_AchievementData.curKillBossCount;
                    }
                    break;
            }
            //rule成就条件完成事件处理
            if (_completeValue >= _achievementAttr.requireCount)
            {
                // missionComplete receives the list position i, the same index used for the saved
                // completion flag.
                missionComplete(i);
            }
        }
        // Pets are checked after the totals are updated, so distance and play-count unlocks see
        // this round's values.
        CheckPetIsGet();

        // All totals are written on every pass, including unchanged ones, before the tips appear.
        saveAchieveData();
        if(m_CompleteList.Count > 0)
        {
            AchievementTipsUI.instance.ShowTips(m_CompleteList);
        }
    }

    /// <summary>
    /// 成就解锁时相关属性处理
    /// </summary>
    /// <param name="id"></param>
    private void missionComplete(int id)
    {
        // Marks the entry, adds its points to achievementScore, queues it for the tip banner and
        // saves its flag by list position.
        m_AchievementAttrList[id].isComplete = true;
        m_AchievementData.achievementScore += m_AchievementAttrList[id].achievementScore;
        m_CompleteList.Add(m_AchievementAttrList[id]);
        SaveComplete(id);
    }

    /// <summary>
    /// 得到当前成就完成状态
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool GetIsComplete(int _id)
    {
        // Only a stored value of exactly 1 counts as complete.
        return PlayerUtils.GetInt("achievement_complete" + _id) == 1;
    }

    public void SaveComplete(int _id)
    {
        PlayerUtils.Save("achievement_complete" + _id, 1);
    }

    /// <summary>
    /// 是否已经领取过相应积分的奖励
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsGotReward(int id)
    {
        // Uses the same pattern as the completion flags, keyed by reward tier index.
        return PlayerUtils.GetInt("achievement_gotReward" + id) == 1;
    }

    /// <summary>
    /// 保存已获得该档积分奖励
    /// </summary>
    /// <param name="id"></param>
    public void SaveGetReward(int id)
    {
        PlayerUtils.Save("achievement_gotReward" + id, 1);
    }

    /// <summary>
    /// 得到成就进度
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public int GetAchievementProgress(AchievementType _type)
    {
        // Progress exists only for cumulative types and is always the lifetime total; every other
        // type returns 0.
        switch (_type)
        {
            case AchievementType.进行游戏次数:
                return m_AchievementData.totalPlayGameCount;
            case AchievementType.累计击败光头强:
                return m_AchievementData.totalKillBossCount;
            case AchievementType.累计使用道具:
                return m_AchievementData.totalUseItemCount;
            case AchievementType.累计撞到小动物:
                return m_AchievementData.totalKickCount;
            case AchievementType.拥有角色个数:
                return m_AchievementData.totalOwnRoleCount;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 成就点是否达到领取奖励的要求
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public bool IsScoreCanGetReward(int _id)
    {
        // Tiers compare against the whole achievementScore. For example, a score of 200 unlocks
        // tier 0 (50) and tier 1 (150) but not tier 2 (250). An _id outside the six thresholds
        // throws.
        if (m_AchievementData.achievementScore < m_RewardNeedScore[_id])
            return false;
        return true;
    }

    /// <summary>
    /// 根据奖励id获得响应奖励
    /// </summary>
    /// <param name="_id"></param>
    public void GetReward(int _id)
    {
        // "2_3000,3_5" splits into "2_3000" and "3_5"; each then splits on '_' into an item id and
        // a count, parsed with int.Parse.
        string[] _itemsStrArray = m_RewardStr[_id].Split(',');
        string[] onceItem;
        int itemId = 0;
        int count = 0;
        int _len = _itemsStrArray.Length;
        for (int i = 0; i < _len; i++)
        {
            onceItem = _itemsStrArray[i].Split('_');

            itemId = int.Parse(onceItem[0]);
            count = int.Parse(onceItem[1]);
            // A role id sets the role item's count to exactly 1 by adding 1 - Count (0 gives +1, 1
            // gives +0) and ignores the parsed count. Other ids add the parsed count.
            if (itemId >= 100 && itemId <= 100 + RoleManager.instance.RoleCount)
            {
                Item _item = ItemManager.instance.GetItem(itemId);
                ItemManager.instance.AddItem(_item.itemId, (1 - _item.Count));
            }
            else
            {
                ItemManager.instance.AddItem(itemId, count);
            }
        }
        // This test uses the id from the last parsed pair only: the picture tip of the raw reward
        // string shows when that last item is not a role id. For "107_1" with RoleCount of at
        // least 7, no tip is shown.
        if (itemId < 100 || itemId > 100 + RoleManager.instance.RoleCount)
        {
            UIMangerExtendsion.ShowAlertPicTip(UIManager.instance, m_RewardStr[_id]);
        }
        // The claimed flag is saved without checking eligibility here;
        // AchievementRewardUI.OnClickGetReward checks the score and the flag before calling.
        SaveGetReward(_id);
    }

    /// <summary>
    /// 得到宠物进度
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public int GetPetProgress(AchievementType _type)
    {
        // CheckPetIsGet compares this value with each pet's achievementValue.
        switch (_type)
        {
            case AchievementType.进行游戏次数:
                return m_AchievementData.totalPlayGameCount;
            case AchievementType.累计登陆天数:
                return LoginManager.instance.m_LogInDay+1;                       //登陆天数从0算起
            case AchievementType.拥有宠物个数:
                int _count = 0;
                // Pet items use ids 31 to 31+PetCount-1, the same ids CheckPetIsGet reads.
                for (int i = 0; i < PetManager.instance.PetCount; i++)
                {
                    Item _item = ItemManager.instance.GetItem(31 + i);
                    if (_item.Count > 0)
                    {
                        _count++;
                    }
                }
                return _count;
            case AchievementType.单局奔跑距离:
                // This is the current round's distance, which InitAchievementData resets after
                // each game over.
                return m_AchievementData.curDistance;
            case AchievementType.累计奔跑距离:
                return m_AchievementData.totalDistance;
            case AchievementType.累计参加单挑赛:
                return m_AchievementData.totalSinglePkCount;
            case AchievementType.累计完成每日挑战:
                // Daily challenge progress is always 0 here.
                return 0;
            default:
                // Unknown types return a large negative number, which fails the comparison for any
                // achievementValue above it.
                return -10000000;
        }
    }



    /// <summary>
    /// 检查是否有宠物解锁
    /// </summary>
    public void CheckPetIsGet()
    {
        // Pets already owned (item count above 0) are skipped; each unowned pet whose progress
        // reaches its achievementValue starts GivePet.
        for (int i = 0; i < PetManager.instance.PetCount; i++)
        {
            PetAttr _petAttr = PetManager.instance.GetPetAttribute(31 + i);
            if (_petAttr.Iitem.Count > 0)
            {
                continue;
            }
            else
            {
                if (GetPetProgress((AchievementType)_petAttr.achievementType) >= _petAttr.achievementValue)
                {
                    StartCoroutine("GivePet", _petAttr);
                }
            }
        }
    }

    IEnumerator GivePet(PetAttr _petAttr)
    {
        yield return new WaitForSeconds(1f); //等弹出升级界面或者其他
        UIManager.instance.showAlertTip("成就达成，恭喜获得宠物" + _petAttr.Iitem.name);
        // The pet is granted only after the delay, so its item count stays 0 until then.
        _petAttr.dealSuccess(DealReason.EggUIReward, 1);
    }

    /// <summary>
    /// An editor context-menu action that writes a two-entry sample list under the same config name
    /// that LoadConfig reads, replacing that file's contents.
    /// </summary>
    [ContextMenu("创建成就XML")]
    public void CreateXml()
    {
        List<AchievementAttr> _achievementAttrList = new List<AchievementAttr>();
        AchievementAttr _first = new AchievementAttr(); _first.id = 0; _first.type = 1; _first.requireCount = 1000; _first.achievementScore = 10; _first.isTotal = 0;
        AchievementAttr _second = new AchievementAttr(); _second.id = 1; _second.type = 2; _second.requireCount = 20; _second.achievementScore = 10; _second.isTotal = 0;
        _achievementAttrList.Add(_first);
        _achievementAttrList.Add(_second);
        FileUtil.writeConfigToFile<List<AchievementAttr>>(ACHIEVEMENTCONFIGNAME, _achievementAttrList, false);
    }

}
