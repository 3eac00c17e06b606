/// <summary>Opens the publisher's privacy policy and terms of service, each shown as its page panel.</summary>
public static class UserJumpAPI
{
    public const string PrivacyPage = "UserPrivacyPage";
    public const string ServerPage = "UserServerPage";

    public static void jumpUserprivacyPage()
    {
        UIManager.instance.ShowPanel(PrivacyPage, UIManager.instance.GetTopPanelZ() + 500);
    }

    public static void jumpUserServerPage()
    {
        UIManager.instance.ShowPanel(ServerPage, UIManager.instance.GetTopPanelZ() + 500);
    }
}
