using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's boot manager on the persistent UI root: switches from remote config, the state a run
/// and the menus share, saved counters, and the wiring of the game's sides at the start.
/// </summary>
public class DataController : MonoBehaviour
{
    public static DataController instance;

    /// <summary>This is the Android (TV-box) build.</summary>
    public static bool IsIos = false;
    public static bool Is_IOS = false;
    public static bool IsPromotion = false;
    public static bool isAlreadyRelive = false;
    public static bool Is_FaceBookLogin = false;
    public static bool Is_FBLogined = false;
    public static bool s_Is_LoginSuccess = false;
    /// <summary>The ad positions with a video ready.</summary>
    public static List<int> hasVideoPos = new List<int>();

    public Camera m_MainCamera { get; set; }
    public Camera m_UICamera { get; set; }

    public int singleSurvivalCount;
    public bool isShowNewResurrectionUI;
    public int newReeurrectionTimes;
    public bool hasJoinedFbGroup;

    public bool isOpenNewYearParty { get { return GameHelper.GetIntParam("isOpenNewYearParty", 0) == 1; } }
    public bool isOpenWinterParty { get { return GameHelper.GetIntParam("isOpenWinterParty", 0) == 1; } }
    public bool isOpenClickResurrection { get { return GameHelper.GetIntParam("isOpenClickResurrection", 0) == 1; } }
    public bool Is_NoCharge { get { return GameHelper.GetIntParam("isNoCharge", 0) == 1; } }
    public bool Show_Egg_Lottery_Red_Card { get { return GameHelper.GetIntParam("showEggLotteryRedCard", 0) == 1; } }
    public bool is_FaceBook { get { return GameHelper.GetIntParam("isFaceBook", 0) == 1; } }
    public bool Is_CanTrial { get { return GameHelper.GetIntParam("isCanTrial", 0) == 1; } }
    /// <summary>The level of item 37 from which the horse changes.</summary>
    public int horseChangeLevel { get { return GameHelper.GetIntParam("horseChangeLevel", 3); } }
    public string CoinSpriteName { get { return "coin"; } }
    public string DiamondSpriteName { get { return "diamond"; } }

    public int WorldCupPromotionLevel { get { return PlayerUtils.GetInt("WorldCupPromotionLevel", 0); } set { PlayerUtils.Save("WorldCupPromotionLevel", value); } }
    public int IsOnWorldCupGame { get { return PlayerUtils.GetInt("IsOnWorldCupGame", 0); } set { PlayerUtils.Save("IsOnWorldCupGame", value); } }
    public int IsFailureTeam { get { return PlayerUtils.GetInt("IsFailureTeam", 0); } set { PlayerUtils.Save("IsFailureTeam", value); } }
    public float TimeCountDown { get { return PlayerUtils.GetFloat("WorldCupTimeCountDown", 0); } set { PlayerUtils.Save("WorldCupTimeCountDown", value); } }
    public string PlayerList { get { return PlayerUtils.GetString("WorldCupPlayerList", ""); } set { PlayerUtils.Save("WorldCupPlayerList", value); } }
    public string SemiPlayerList { get { return PlayerUtils.GetString("WorldCupSemiPlayerList", ""); } set { PlayerUtils.Save("WorldCupSemiPlayerList", value); } }
    public string FinalPlayerList { get { return PlayerUtils.GetString("WorldCupFinalPlayerList", ""); } set { PlayerUtils.Save("WorldCupFinalPlayerList", value); } }

    void Awake()
    {
        instance = this;
        PriviVelManager.getInstance().initialize(new PriviVelInfimpl());
        ModelLevelUIController.ModelLevelImpl = new ModelLevelInfImpl();
    }

    /// <summary>After every boot manager has woken: the managers load their configs, then the loading screen opens.</summary>
    void Start()
    {
        VipManager.instance.Initialize();
        PetManager.instance.Initialize();
        PetManger.instance.Initialize();
        SkillManager.instance.Initialize();
        GiftManager.instance.Initialize();
        MonthGiftMgr.instance.Initialize();
        LotteryModuleManager.Instance.Initialize();
        AndroidFreeVideoManager.Initialize();
        LoginManager.instance.Initialize();
        ShoesManager.instance.Initialize();
        JewelManager.instance.Initialize(new JewelInterfaceImpl());
        FightValueManger.instance.Initialize();
        AchievementManager.instance.Initialize();
        // An old version's save is moved over once (the achievements' part was moved just above).
        DataConvert.instance.DoConvertData();
        if (DataConvert.instance.Is_NeedConvertNickName) DataConvert.instance.PlayerNickNameConvert();
        WorldCupManager.instance.Initialize();
        UIActivityManager.Instance.Initialize();
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/LoadingUI");
    }

    public bool UseValidateUI() { return GameHelper.GetIntParam("useValidateUI", 0) == 1; }
    public bool IsSpecialControl() { return GameHelper.GetIntParam("isSpecialControl", 0) == 1; }
    public bool IsRandomRole() { return GameHelper.GetIntParam("isRandomRole", 0) == 1; }
    public bool IsShowCodeBtn() { return GameHelper.GetIntParam("isShowCodeBtn", 1) == 1; }
    public bool IsMapCollectionOpen() { return GameHelper.GetIntParam("isMapCollectionOpen", 0) == 1; }
    public bool IsIOSVideoGetRole() { return IsIos && GameHelper.GetIntParam("isIOSVideoGetRole", 0) == 1; }
    /// <summary>The role that the iOS videos light piece by piece, and how many pieces unlock it.</summary>
    public int GetIOSVideoCurrentRoleID() { return GameHelper.GetIntParam("iOSVideoRoleID", 102); }
    public int GetIOSVideoCurrentRoleCount() { return GameHelper.GetIntParam("iOSVideoRoleCount", 9); }
    public int GetAndroidADPush() { return GameHelper.GetIntParam("androidADPush", 0); }
    /// <summary>The ids of the levels after which a push is shown, comma separated.</summary>
    public string GameEndPush() { return GameHelper.GetStringParamNet("gameEndPush", ""); }
    /// <summary>The competition's entry condition, "type_value".</summary>
    public string GetCompetitionCondition() { return GameHelper.GetStringParamNet("competitionCondition", "1_0"); }
    /// <summary>1: the competition's go button, 2: its reward button.</summary>
    public int IsShowCompeteBtn() { return GameHelper.GetIntParam("isShowCompeteBtn", 1); }
    /// <summary>The gift box of the new resurrection screen shows while it has been used fewer times than allowed.</summary>
    public bool IsShowDeadGiftBox(int times) { return times < GameHelper.GetIntParam("deadGiftBoxTimes", 1); }

    /// <summary>The price note of a pay config: money, else diamonds, else coins.</summary>
    public string GetAnnotateText(PayConfigItem config)
    {
        if (config == null) return "";
        if (config.priceInMoney > 0) return config.priceInMoney + "元";
        if (config.priceInDiamond > 0) return config.priceInDiamond + "钻石";
        return config.priceInCoin + "金币";
    }

    /// <summary>A power value with its additions.</summary>
    public int CalculatePowerAddition(int addition, int value, int extra)
    {
        return addition + value + extra;
    }

    /// <summary>Keeps the current role (when given) and writes the saved values out.</summary>
    public void SaveGameData(int roleId)
    {
        PlayerUtils.Save("CurRoleId", roleId);
        PlayerPrefs.Save();
    }

    public void SaveGameData(bool flush = true)
    {
        if (flush) PlayerPrefs.Save();
    }

    public void SaveEnterGameCount()
    {
        PlayerUtils.Save("EnterGameCount", PlayerUtils.GetInt("EnterGameCount", 0) + 1);
    }

    public void SetPreferenceGiftIsBuy(bool isBuy)
    {
        PlayerUtils.Save("PreferenceGiftIsBuy", isBuy ? 1 : 0);
    }

    /// <summary>Hides the push (promotion) buttons where the channel shows none.</summary>
    public void HidePushButtons(params GameObject[] buttons)
    {
        if (GameHelper.GetIntParam("isShowPushButtons", 1) == 1) return;
        foreach (GameObject b in buttons) if (b != null) b.SetActive(false);
    }

    public void IsShowIOSPaymentLoading(bool isShow)
    {
        if (!IsIos) return;
        if (isShow) GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/LoadWaitUI", UIManager.instance.GetTopPanelZ() + 1000);
        else GameHelper.HidePanelCustom(UIManager.instance, "currentUI/LoadWaitUI");
    }

    // The items upgraded or evolved by a paid quick upgrade, by reason, so that an order can be restored.
    static string UpgradeKey(string reason) { return "UpgradeItemId_" + reason; }

    void AddUpgradeItem(string reason, int itemId)
    {
        List<int> ids = GetUpgradeItemId(reason, 0, 0);
        if (ids.Contains(itemId)) return;
        ids.Add(itemId);
        PlayerUtils.Save(UpgradeKey(reason), string.Join(",", ids));
    }

    public void SaveUpgradeItemId(DealReason reason, int itemId, int toLevel = 0)
    {
        AddUpgradeItem(reason.ToString().ToUpper(), itemId);
    }

    public void SaveUpgradeItemId(int itemId, int toLevel)
    {
        AddUpgradeItem("QUICKUPGRADE", itemId);
    }

    public void SaveEvolutionItemId(int itemId, int toLevel)
    {
        AddUpgradeItem("QUICKUPGRADE", itemId);
    }

    public void SaveEnchantItemId(int itemId, int toLevel)
    {
        AddUpgradeItem("QUICKENCHANT", itemId);
    }

    public List<int> GetUpgradeItemId(string reason, int value, int level)
    {
        List<int> ids = new List<int>();
        foreach (string s in PlayerUtils.GetString(UpgradeKey(reason), "").Split(','))
            if (s.Length > 0) ids.Add(int.Parse(s));
        return ids;
    }

    /// <summary>
    /// From a finished run back to the menus: the run's HUD goes (the next run's opens anew, with that run's
    /// mode and counts) and the run stops, as in the menu at the start.
    /// </summary>
    public void BackTOUI()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GameUI", true);
        Time.timeScale = 1f;
        Master.gameState = GameState.Pause;
    }
}
