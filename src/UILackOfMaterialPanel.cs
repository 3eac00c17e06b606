using UnityEngine;

/// <summary>Tells the player the home rebuild lacks materials, even with the all-purpose material.</summary>
public class UILackOfMaterialPanel : MonoBehaviour
{
    public const string Name = "UILackOfMaterialPanel";
    static UILackOfMaterialPanel instance;

    public UILabel TipsLbl;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.TipsLbl.text = "重建材料不足，参加无尽模式可获得更多材料";
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
    }
}
