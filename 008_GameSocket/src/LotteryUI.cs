using UnityEngine;

/// <summary>The lucky wheel that role select's lottery button opens.</summary>
public class LotteryUI : IptvPanel
{
    public const string Name = "currentUI/LotteryUI";
    public static LotteryUI instance;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, Name, UIManager.instance.GetTopPanelZ() + 500);
    }

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, Name, false);
    }
}
