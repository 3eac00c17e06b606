using UnityEngine;

/// <summary>The all-roles gift pack that role select offers while some role is still locked.</summary>
public class GiftRoleUI : IptvPanel
{
    public const string Name = "currentUI/GiftRoleUI";
    public static GiftRoleUI instance;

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
