using UnityEngine;

/// <summary>The upgrade screen of a role.</summary>
public class UpgradeUI : MonoBehaviour
{
    public const string Name = "UpgradeUIPanel";
    public static UpgradeUI instance;
    public int itemId;
    public EnterUpgradeUIReason reason;
    void Awake()
    {
        instance = this;
    }

    public static void Show(int itemId, EnterUpgradeUIReason reason)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.itemId = itemId;
        instance.reason = reason;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
