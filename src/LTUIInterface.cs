using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The bridge the NGUI-era panels use to the game: the chosen mode and difficulty, the first-entry
/// and intro flags, pausing, resuming and going back to the menu.
/// </summary>
public class LTUIInterface : MonoBehaviour
{
    public static LTUIInterface instance;

    public GameModel gameModel = GameModel.NormalType;
    public EndlessType CurEndlessType;
    public int UIGameDifficulty = 1;
    public bool HasChooseDifficult;
    /// <summary>This session has not yet passed the first entry into the game.</summary>
    public bool IsFirstEnterGame = true;
    public bool IsMute;
    /// <summary>
    /// Off: role select builds the chosen role's model on the stage's boat (StartSceneCtrl.CreateRoles), which
    /// its replay of the select pose after a role is bought or upgraded needs; on, no model is built.
    /// </summary>
    public bool isCameraMove = false;
    public bool IsTowerTutorial;
    public bool IsTestPet;
    public bool HasQihuLogin;
    public bool EnterElectriyBuyUIFromGame;
    public bool IsCallUltraTutorial;
    public bool UIIsTaskFirst;
    public string SetNickName = "";

    GameState m_SavedState;

    /// <summary>The run side of the NGUI-era panels; set by the run that implements it.</summary>
    public UIInterface mInf;
    /// <summary>The page last reported open (1 role select, 2 weapons, 3 equipment, 7 menu ...).</summary>
    public int CurPageId;

    /// <summary>The opening cutscene has been played once.</summary>
    public bool IsCgStartPlay { get { return PlayerUtils.GetInt("IsCgStartPlay", 0) == 1; } set { PlayerUtils.Save("IsCgStartPlay", value ? 1 : 0); } }
    public bool HasGaveRoleReward { get { return PlayerUtils.GetInt("HasGaveRoleReward", 0) == 1; } set { PlayerUtils.Save("HasGaveRoleReward", value ? 1 : 0); } }

    void Awake()
    {
        instance = this;
        mInf = new UIInterfaceImpl();
        IsMute = !MusicManager.instance.IsMusicOn;
    }

    public bool IsGameRunState()
    {
        return Master.gameState == GameState.Running;
    }

    /// <summary>Pauses a running game; false when nothing was running.</summary>
    public bool PauseGame()
    {
        if (!IsGameRunState()) return false;
        Master.preGameState = Master.gameState;
        Master.gameState = GameState.Pause;
        Time.timeScale = 0f;
        return true;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
        Master.gameState = GameState.Running;
    }

    /// <summary>
    /// Tries the diamond revive again after a diamond-buy tip closes: through the open revive
    /// panel (revive, or its paid dialog), else straight from the diamonds.
    /// </summary>
    public void PayPlayerResurrection()
    {
        if (ResurrectionUI.instance != null && ResurrectionUI.instance.gameObject.activeInHierarchy)
        {
            ResurrectionUI.instance.OnClickContinue();
        }
        else if (ItemManager.instance.UseItem(1, 10))
        {
            BearUIManager.getInstance().mInf.SurrectionPlayer();
        }
    }

    public void SaveGameStateAndPause()
    {
        m_SavedState = Master.gameState;
        Master.gameState = GameState.Pause;
        Time.timeScale = 0f;
    }

    public void ReverseGameState()
    {
        Master.gameState = m_SavedState;
        Time.timeScale = 1f;
    }

    /// <summary>Chooses the role to play, by item id (100 and up) or by index.</summary>
    public void SelectRole(int roleId)
    {
        RoleManager.instance.cur_RoleId = roleId < 100 ? roleId + 100 : roleId;
    }

    public int GetSelectedRoleId()
    {
        return RoleManager.instance.cur_RoleId;
    }

    public void MoveToLeft()
    {
        BearUIManager.getInstance().mInf.PlayerMove(Gesture.left);
    }

    public void MoveToRight()
    {
        BearUIManager.getInstance().mInf.PlayerMove(Gesture.right);
    }

    /// <summary>Ends a run and goes back to the menu, then calls back.</summary>
    public void GotoMenuScene(Action onLoaded)
    {
        Time.timeScale = 1f;
        if (BearUIManager.getInstance().mInf != null)
            BearUIManager.getInstance().mInf.OnMenu();
        Master.gameState = GameState.Pause;
        StartCoroutine(CallNextFrame(onLoaded));
    }

    IEnumerator CallNextFrame(Action onLoaded)
    {
        yield return null;
        if (onLoaded != null) onLoaded();
    }

    /// <summary>What the run in progress has collected of a currency (its coins; nothing else is counted).</summary>
    public int GetPlayerSingleRoundCurrency(ItemID id)
    {
        BearUIInf run = BearUIManager.getInstance().mInf;
        return run != null && id == ItemID.Coin ? run.GetPlayCoin() : 0;
    }

    /// <summary>The round's currency with its armour/boss additions (RoundGoldWithArmour_Boss) when the run recorded them.</summary>
    public int GetPlayerSingleRoundCurrencyWithAdd(ItemID id)
    {
        int added = id == ItemID.Coin ? GameDataManager.getVali(G_DataType.RoundGoldWithArmour_Boss, false) : 0;
        return Mathf.Max(added, GetPlayerSingleRoundCurrency(id));
    }

    /// <summary>Gives the role if it is not owned; with select it also becomes the chosen role.</summary>
    public void UnlockRole(int roleId, bool select)
    {
        if (ItemManager.instance.GetItem(roleId).Count < 1)
            ItemManager.instance.AddItem(roleId, 1);
        if (select)
            SelectRole(roleId);
    }

    /// <summary>Reports the page that opened to the publisher's page log.</summary>
    public void UIOpenPageId(int pageId)
    {
        CurPageId = pageId;
        AldeniaManager.instance.logSender.SendPageLog(false, "页面", pageId.ToString());
    }

    /// <summary>Only the Qihoo channel has a discount page; it opens at the given entry.</summary>
    public void OpenQhDiscountPage(int pos)
    {
        if (GameDataManager.getCurrentChannel() == GameChannel.Qihoo)
            SDKManager.instance.sdkInstance.ShowChargePage();
    }

    public void GotoEndlessScene(EndlessType type = EndlessType.BossMode)
    {
        CurEndlessType = type;
        gameModel = GameModel.无尽模式;
        GotoGameScene();
    }

    public void GotoTowerEndlessScene()
    {
        gameModel = GameModel.无尽塔防模式;
        GotoGameScene();
    }

    /// <summary>
    /// Starts a run of the chosen mode with the role its start saved (SelRoleID): the game scene here
    /// is the run that the role select of the current UI (RoleUI) starts, with its intro, HUD, revive and result.
    /// </summary>
    public void GotoGameScene()
    {
        Time.timeScale = 1f;
        IsFirstEnterGame = false;
        RolesUI.Hide();
        // The one-key offer that role select pushes (RoleUpgradeUI) goes with it.
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RoleUpgradeUI", true);
        int roleId = GameDataManager.getCurrentRoleId();
        RoleUI.Show(roleId < 100 ? -1 : roleId);
        RoleUI.instance.OnClickStartEndlessGame();
    }

    /// <summary>The PK activity's banners (UIActivityManager.bannerPaths); nothing is downloaded, so a banner is the picture of that name in Resources.</summary>
    public Texture[] pkActivityLogos = new Texture[3];

    public void InitPKLogo()
    {
        string[] paths = UIActivityManager.Instance.bannerPaths;
        for (int i = 0; i < paths.Length && i < pkActivityLogos.Length; i++)
        {
            pkActivityLogos[i] = string.IsNullOrEmpty(paths[i]) ? null : Resources.Load<Texture>(System.IO.Path.GetFileNameWithoutExtension(paths[i]));
        }
    }

    float m_levelLoadProgress;

    /// <summary>How far the PK run's setup has got (0..1), for the PK loading screen.</summary>
    public float GetLevelLoadProgress() { return m_levelLoadProgress; }

    /// <summary>Starts a PK run: the PK loading screen shows while the run is set up, then closes on the run's panel.</summary>
    public void GoToPKGame()
    {
        Time.timeScale = 1f;
        IsFirstEnterGame = false;
        m_levelLoadProgress = 0f;
        PKLoadingPanel.Show();
        StartCoroutine(LoadPKGame());
    }

    IEnumerator LoadPKGame()
    {
        yield return null;
        BearUIManager.getInstance().mInf.StartGame1(GAME_TYPE.EndLess);
        m_levelLoadProgress = 1f;
        yield return new WaitForSeconds(1f);
        PKLoadingPanel.LoadFinish();
        GameHelper.ShowPanelPoor(UIManager.instance, "PKGameRunPanel");
    }

    /// <summary>Back from a PK run to the menu, where the PK main screen opens again.</summary>
    public void GoToMenuScenePKMainPanel()
    {
        GotoMenuScene(() => PKGameMainPanel.Show(true, ChallengeManager.SelectRoleIndex));
    }

    /// <summary>The PK attack button (or the remote's confirm) during a PK run.</summary>
    public void ReleaseAttackSkill()
    {
        if (mInf != null) mInf.roleReleaseSpecialAttack();
    }

    /// <summary>The 3-D preview stage of the upgrade screens: one model (role, weapon or pet) at a time.</summary>
    GameObject m_previewScenes;
    GameObject PreviewScenes
    {
        get
        {
            if (m_previewScenes == null) { m_previewScenes = new GameObject("PreviewScenes"); m_previewScenes.SetActive(false); }
            return m_previewScenes;
        }
    }

    public void PreviewScenes_Show(bool show) { PreviewScenes.SetActive(show); }

    public void PreviewScenes_SetLoop(bool loop)
    {
        foreach (Animation anim in PreviewScenes.GetComponentsInChildren<Animation>(true))
            anim.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
    }

    GameObject PreviewModel(string name, string clip)
    {
        foreach (Transform child in PreviewScenes.transform) Destroy(child.gameObject);
        GameObject model = new GameObject(name);
        model.transform.SetParent(PreviewScenes.transform, false);
        Animation anim = model.AddComponent<Animation>();
        anim.Play(clip);
        return model;
    }

    public void PreviewScenes_initRole(int index, int weaponStep, bool showWeapon, int cameraSkillID, bool goldenSkin)
    {
        PreviewModel("role_" + index + (goldenSkin ? "_gold" : "") + (showWeapon ? "_weapon" + weaponStep : ""), cameraSkillID > 0 ? "skill" + cameraSkillID : "idle");
    }

    public void PreviewScenes_initRoleSkill(int index, int weaponLv, bool showWeapon, int skillID, bool goldenSkin)
    {
        PreviewModel("role_" + index + (goldenSkin ? "_gold" : "") + (showWeapon ? "_weapon" + weaponLv : ""), "skill" + skillID);
    }

    public void PreviewScenes_initWeapon(int index, int weaponStep, bool showRole, bool goldenSkin)
    {
        PreviewModel("weapon_" + index + "_" + weaponStep + (showRole ? (goldenSkin ? "_role_gold" : "_role") : ""), "idle");
    }

    public void PreviewScenes_initPet(int index, int skillID)
    {
        PreviewModel("pet_" + index, "skill" + skillID);
    }

    /// <summary>The new-player gift has been taken.</summary>
    public void SetNewPlayerGift()
    {
        PlayerUtils.Save("NewPlayerGift", 1);
    }

    /// <summary>Back at role select after a game: the gift push of that page.</summary>
    public void ShowPushXPanel()
    {
        ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.选人界面);
    }
}
