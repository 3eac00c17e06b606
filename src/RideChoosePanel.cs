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

    /// <summary>Back to role select: the camera turns from the ride back to the role.</summary>
    public void OnClose()
    {
        RolesUI.instance.BackFromeRide();
    }
}
