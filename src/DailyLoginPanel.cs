using UnityEngine;

/// <summary>The daily login panel that opens when the device has no network.</summary>
public class DailyLoginPanel : MonoBehaviour
{
    public const string Name = "DailyLoginPanel";
    public static DailyLoginPanel instance;

    void Awake()
    {
        instance = this;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
