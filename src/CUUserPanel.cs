using UnityEngine;

/// <summary>The carrier (China Unicom) user centre that the menu opens for a player with that card.</summary>
public class CUUserPanel : IptvPanel
{
    public static CUUserPanel instance;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/CUUserPanel", UIManager.instance.GetTopPanelZ() + 500);
    }

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/CUUserPanel", false);
    }
}
