using UnityEngine;

/// <summary>The VIP privileges page that the menu's VIP button and the start-up advert open.</summary>
public class UI_VIPShowPanel : MonoBehaviour
{
    public const string Name = "UI_VIPShowPanel";

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
    }
}
