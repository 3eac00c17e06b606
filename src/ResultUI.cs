using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of an endless run: the run's score, coins and distance. The coins (with their bonuses) go
/// into the inventory, the winter party's pickups are handed on and a new best score is kept; a level's run is
/// judged against the level's target (ModelLevelManager). Its button leads back to the menu.
/// </summary>
public class ResultUI : IptvPanel
{
    public static ResultUI instance;
    /// <summary>The run won the pet egg on the road (GameUI): the result tells so.</summary>
    public static bool is_ShowRunGetPetEgg = false;

    public Text textScore;
    public Text textCoin;
    public Text textDistance;
    public Text textBestScore;
    public GameObject objNewBest;
    public GameObject objPetEgg;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.GAMEUI);
        GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.RESULTUI, UIManager.instance.GetTopPanelZ() + 500);
        instance.Refresh();
    }

    private void Refresh()
    {
        int score = AdditionManager.instance.ScoreTotalCalculation();
        int coin = AdditionManager.instance.CoinTotalCalculation();
        int distance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
        textScore.text = score.ToString();
        textCoin.text = coin.ToString();
        textDistance.text = distance + "m";
        SendGameOverLog(score, coin, distance);
        AchievementManager.instance.onGameOver();

        ItemManager.instance.AddItem((int)ItemID.Coin, coin);
        if (LTUIInterface.instance.gameModel == GameModel.LevelModel)
            ModelLevelManager.instance.OnLevelEnd(distance, coin);
        WinterPartyManager.instance.OnRunEnd();
        int best = PlayerUtils.GetInt("HighScore", 0);
        objNewBest.SetActive(score > best);
        if (score > best)
        {
            best = score;
            PlayerUtils.Save("HighScore", best);
        }
        textBestScore.text = best.ToString();
        if (LocalRankManager.instance != null)
        {
            LocalRankManager.instance.saveDistance();
            LocalRankManager.instance.AddRankData(RoleManager.instance.cur_RoleId.ToString(), PetManager.instance.cur_PetId.ToString(), score);
        }
        objPetEgg.SetActive(is_ShowRunGetPetEgg);
        is_ShowRunGetPetEgg = false;
    }

    /// <summary>The game-over play log (a code other than -100; not positive: the run was not won).</summary>
    public static void SendGameOverLog(int score, int coin, int distance)
    {
        AldeniaManager.instance.logSender.sendPlayLog("", score, 0, coin, distance, 0, DataController.instance.singleSurvivalCount,
            "", 0, 0, "", Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetRunTime()), 0);
    }

    /// <summary>Back to the menu: the run's road and runner go, the menu stage comes back.</summary>
    public void OnClickBack()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.RESULTUI);
        BackToMenu();
    }

    public static void BackToMenu()
    {
        if (DataController.instance.m_MainCamera != null)
            DataController.instance.m_MainCamera.gameObject.SetActive(false);
        BearUIManager.getInstance().mInf.OnMenu();
        DataController.instance.BackTOUI();
        PriviVelManager.getInstance().mInf.ShowMainUI();
        MusicManager.self.PlayBackgroundMusic();
    }

    public override void Cancel()
    {
        OnClickBack();
    }

    public override bool OnPressedConfirm()
    {
        OnClickBack();
        return true;
    }
}
