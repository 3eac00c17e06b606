using UnityEngine;

/// <summary>The menu's about page: the text comes from the payment SDK, as the help page's does.</summary>
public class AboutUI : MonoBehaviour
{
    public const string Name = "AboutPanel";

    public UILabel about;

    void OnEnable()
    {
        about.text = PaymentManager.instance.paymentSdk.getAbout();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }
}
