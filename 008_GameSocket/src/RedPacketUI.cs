using UnityEngine;

/// <summary>The red-packet reward page that role select's red-packet button opens.</summary>
public class RedPacketUI : IptvPanel
{
    public const string Name = "currentUI/RedPacketUI";
    public static RedPacketUI instance;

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
