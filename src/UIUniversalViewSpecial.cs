using UnityEngine;

/// <summary>The special variant of the universal pay view; its callers only close it.</summary>
public class UIUniversalViewSpecial : MonoBehaviour
{
    public const string c_name = "UIUniversalViewSpecial";

    public static void Hide()
    {
        UIManager.instance.HidePanel(c_name, false);
    }
}
