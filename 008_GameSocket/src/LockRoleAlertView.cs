using UnityEngine;

/// <summary>The alert that a role is locked, closed once the role is bought.</summary>
public class LockRoleAlertView : MonoBehaviour
{
    public const string Name = "LockRoleAlertView";
    public static LockRoleAlertView instance;

    void Awake()
    {
        instance = this;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
