using UnityEngine;

/// <summary>Tells that the chosen role is locked, from the entry that tried to start with it.</summary>
public class LockRoleViewUI : MonoBehaviour
{
    public const string Name = "LockRoleViewPanel";
    public static LockRoleViewUI instance;
    public int itemId;
    public EnterLockRoleRrom from;
    void Awake()
    {
        instance = this;
    }

    public static void Show(int itemId, EnterLockRoleRrom from)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.itemId = itemId;
        instance.from = from;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
