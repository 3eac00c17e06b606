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
    public bool isCameraMove = true;
    public bool IsTowerTutorial;
    public bool IsTestPet;
    public bool HasQihuLogin;
    public bool EnterElectriyBuyUIFromGame;
    public bool IsCallUltraTutorial;
    public bool UIIsTaskFirst;
    public string SetNickName = "";

    GameState m_SavedState;

    /// <summary>The opening cutscene has been played once.</summary>
    public bool IsCgStartPlay { get { return PlayerUtils.GetInt("IsCgStartPlay", 0) == 1; } set { PlayerUtils.Save("IsCgStartPlay", value ? 1 : 0); } }
    public bool HasGaveRoleReward { get { return PlayerUtils.GetInt("HasGaveRoleReward", 0) == 1; } set { PlayerUtils.Save("HasGaveRoleReward", value ? 1 : 0); } }

    void Awake()
    {
        instance = this;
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
}
