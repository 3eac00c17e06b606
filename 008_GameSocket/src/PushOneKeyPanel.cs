using UnityEngine;

/// <summary>The one-key offer for a role: buy it and raise it to the top level at once.</summary>
public class PushOneKeyPanel : MonoBehaviour
{
    public const string Name = "PushOneKeyPanel";
    public static PushOneKeyPanel instance;
    public int itemId;
    void Awake()
    {
        instance = this;
    }

    public static void Show(int itemId)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.itemId = itemId;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
