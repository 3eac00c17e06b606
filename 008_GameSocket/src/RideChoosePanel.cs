using UnityEngine;

/// <summary>The mount choice that role select opens while the camera looks at the ride.</summary>
public class RideChoosePanel : MonoBehaviour
{
    public const string Name = "RideChoosePanel";
    public static RideChoosePanel instance;

    void Awake()
    {
        instance = this;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
