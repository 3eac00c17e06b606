/*
 * Show hides the game panel and opens this one above the top panel. It totals the run's score,
 * keeps the larger of that score and the stored competition best, fills both labels, and sends a
 * game-over log with coins and distance. Leaving by the button or by Cancel hides the panel and
 * returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a competition run: its score, kept as the competition's best, then back to the menu.
/// </summary>
public class CompetitionResultUI : IptvPanel
{
    public static CompetitionResultUI instance;
    public Text textScore;
    public Text textBestScore;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.GAMEUI);
        GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.COMPETITIONRESULTUI, UIManager.instance.GetTopPanelZ() + 500);
        int score = AdditionManager.instance.ScoreTotalCalculation();
        // Example: a score of 120 against a stored 150 keeps 150, while a score of 200 saves 200.
        // The save runs every time, even when the best is unchanged.
        int best = Mathf.Max(score, PlayerUtils.GetInt("CompetitionHighScore", 0));
        PlayerUtils.Save("CompetitionHighScore", best);
        instance.textScore.text = score.ToString();
        instance.textBestScore.text = best.ToString();
        // Distance is floored to whole units before logging, so 87.9 is logged as 87.
        ResultUI.SendGameOverLog(score, BearUIManager.getInstance().mInf.GetPlayCoin(), Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()));
    }

    public void OnClickBack()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.COMPETITIONRESULTUI);
        ResultUI.BackToMenu();
    }

    public override void Cancel()
    {
        OnClickBack();
    }
}
