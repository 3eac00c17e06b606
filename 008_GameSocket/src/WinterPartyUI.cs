using UnityEngine;

/// <summary>The winter party event page that role select's party button opens.</summary>
public class WinterPartyUI : IptvPanel
{
    public const string Name = "currentUI/WinterPartyUI";
    public static WinterPartyUI instance;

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
