using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pause screen of a run (GameUI.OnClickPause opens it with the game paused): the remote's confirm or back
/// key, or the continue button, resumes it.
/// </summary>
public class PauseUI : IptvPanel
{
    public static PauseUI instance;
    public Text textScore;
    public Text textCoin;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.PAUSEUI, UIManager.instance.GetTopPanelZ() + 500);
        instance.textScore.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()).ToString();
        instance.textCoin.text = BearUIManager.getInstance().mInf.GetPlayCoin().ToString();
    }

    public void OnClickContinue()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.PAUSEUI);
        GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.GAMEUI);
        Master.gameState = GameState.Running;
        MusicManager.self.ContinueBackMusic();
    }

    public override void Cancel()
    {
        OnClickContinue();
    }

    public override bool OnPressedConfirm()
    {
        OnClickContinue();
        return true;
    }
}
