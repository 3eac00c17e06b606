using UnityEngine;

/// <summary>The all-shoes gift pack that the shoes screen offers while some shoe is still locked.</summary>
public class GiftShoesUI : IptvPanel
{
    public const string Name = "currentUI/GiftShoesUI";
    public static GiftShoesUI instance;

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

    public override void Cancel()
    {
        OnClose();
    }
}
